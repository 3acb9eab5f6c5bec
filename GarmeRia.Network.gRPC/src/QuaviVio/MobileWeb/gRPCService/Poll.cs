#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class Poll : pb::IMessage<Poll>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<Poll> _parser = new pb::MessageParser<Poll>(() => new Poll());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Poll> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Poll() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Poll(Poll other) : this() {
      version_ = other.version_;
      createdDate_ = other.createdDate_;
      title_ = other.title_;
      publicName_ = other.publicName_;
      inventoryId_ = other.inventoryId_;
      salesforceId_ = other.salesforceId_;
      isTopupPoll_ = other.isTopupPoll_;
      allowAnonymous_ = other.allowAnonymous_;
      isRandomQuestions_ = other.isRandomQuestions_;
      isReminderEnabled_ = other.isReminderEnabled_;
      isTemplate_ = other.isTemplate_;
      isOpenQuota_ = other.isOpenQuota_;
      isClosePollMessageEnabled_ = other.isClosePollMessageEnabled_;
      accountId_ = other.accountId_;
      financialOptionId_ = other.financialOptionId_;
      industryId_ = other.industryId_;
      pollMethod_ = other.pollMethod_;
      startDate_ = other.startDate_;
      defaultLanguage_ = other.defaultLanguage_;
      pollLanguages_ = other.pollLanguages_.Clone();
      state_ = other.state_;
      pollMessages_ = other.pollMessages_.Clone();
      pollMetadata_ = other.pollMetadata_.Clone();
      topUpAmount_ = other.topUpAmount_;
      topUpCurrency_ = other.topUpCurrency_;
      shortCode_ = other.shortCode_;
      country_ = other.country_;
      expireDate_ = other.expireDate_;
      drlTargetLimit_ = other.drlTargetLimit_;
      displayTopupText_ = other.displayTopupText_;
      taskType_ = other.taskType_;
      pollVisualizationIds_ = other.pollVisualizationIds_.Clone();
      countries_ = other.countries_.Clone();
      featured_ = other.featured_;
      hasPollQuota_ = other.hasPollQuota_;
      id_ = other.id_;
      questionsVersion_ = other.questionsVersion_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Poll Clone() {
      return new Poll(this);
    }

    /// <summary>Field number for the "Version" field.</summary>
    public const int VersionFieldNumber = 1;
    private ulong version_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong Version {
      get { return version_; }
      set {
        version_ = value;
      }
    }

    /// <summary>Field number for the "CreatedDate" field.</summary>
    public const int CreatedDateFieldNumber = 2;
    private string createdDate_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string CreatedDate {
      get { return createdDate_; }
      set {
        createdDate_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Title" field.</summary>
    public const int TitleFieldNumber = 3;
    private string title_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Title {
      get { return title_; }
      set {
        title_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PublicName" field.</summary>
    public const int PublicNameFieldNumber = 4;
    private string publicName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PublicName {
      get { return publicName_; }
      set {
        publicName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "InventoryId" field.</summary>
    public const int InventoryIdFieldNumber = 5;
    private string inventoryId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string InventoryId {
      get { return inventoryId_; }
      set {
        inventoryId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SalesforceId" field.</summary>
    public const int SalesforceIdFieldNumber = 6;
    private string salesforceId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string SalesforceId {
      get { return salesforceId_; }
      set {
        salesforceId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsTopupPoll" field.</summary>
    public const int IsTopupPollFieldNumber = 7;
    private bool isTopupPoll_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsTopupPoll {
      get { return isTopupPoll_; }
      set {
        isTopupPoll_ = value;
      }
    }

    /// <summary>Field number for the "AllowAnonymous" field.</summary>
    public const int AllowAnonymousFieldNumber = 8;
    private bool allowAnonymous_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool AllowAnonymous {
      get { return allowAnonymous_; }
      set {
        allowAnonymous_ = value;
      }
    }

    /// <summary>Field number for the "IsRandomQuestions" field.</summary>
    public const int IsRandomQuestionsFieldNumber = 9;
    private bool isRandomQuestions_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsRandomQuestions {
      get { return isRandomQuestions_; }
      set {
        isRandomQuestions_ = value;
      }
    }

    /// <summary>Field number for the "IsReminderEnabled" field.</summary>
    public const int IsReminderEnabledFieldNumber = 10;
    private bool isReminderEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsReminderEnabled {
      get { return isReminderEnabled_; }
      set {
        isReminderEnabled_ = value;
      }
    }

    /// <summary>Field number for the "IsTemplate" field.</summary>
    public const int IsTemplateFieldNumber = 11;
    private bool isTemplate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsTemplate {
      get { return isTemplate_; }
      set {
        isTemplate_ = value;
      }
    }

    /// <summary>Field number for the "IsOpenQuota" field.</summary>
    public const int IsOpenQuotaFieldNumber = 12;
    private bool isOpenQuota_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsOpenQuota {
      get { return isOpenQuota_; }
      set {
        isOpenQuota_ = value;
      }
    }

    /// <summary>Field number for the "IsClosePollMessageEnabled" field.</summary>
    public const int IsClosePollMessageEnabledFieldNumber = 13;
    private bool isClosePollMessageEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsClosePollMessageEnabled {
      get { return isClosePollMessageEnabled_; }
      set {
        isClosePollMessageEnabled_ = value;
      }
    }

    /// <summary>Field number for the "AccountId" field.</summary>
    public const int AccountIdFieldNumber = 14;
    private ulong accountId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong AccountId {
      get { return accountId_; }
      set {
        accountId_ = value;
      }
    }

    /// <summary>Field number for the "FinancialOptionId" field.</summary>
    public const int FinancialOptionIdFieldNumber = 15;
    private ulong financialOptionId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong FinancialOptionId {
      get { return financialOptionId_; }
      set {
        financialOptionId_ = value;
      }
    }

    /// <summary>Field number for the "IndustryId" field.</summary>
    public const int IndustryIdFieldNumber = 16;
    private ulong industryId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong IndustryId {
      get { return industryId_; }
      set {
        industryId_ = value;
      }
    }

    /// <summary>Field number for the "PollMethod" field.</summary>
    public const int PollMethodFieldNumber = 17;
    private string pollMethod_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PollMethod {
      get { return pollMethod_; }
      set {
        pollMethod_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "StartDate" field.</summary>
    public const int StartDateFieldNumber = 18;
    private string startDate_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string StartDate {
      get { return startDate_; }
      set {
        startDate_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DefaultLanguage" field.</summary>
    public const int DefaultLanguageFieldNumber = 19;
    private string defaultLanguage_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string DefaultLanguage {
      get { return defaultLanguage_; }
      set {
        defaultLanguage_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PollLanguages" field.</summary>
    public const int PollLanguagesFieldNumber = 20;
    private static readonly pb::FieldCodec<string> _repeated_pollLanguages_codec
        = pb::FieldCodec.ForString(162);
    private readonly pbc::RepeatedField<string> pollLanguages_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> PollLanguages {
      get { return pollLanguages_; }
    }

    /// <summary>Field number for the "State" field.</summary>
    public const int StateFieldNumber = 21;
    private string state_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string State {
      get { return state_; }
      set {
        state_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PollMessages" field.</summary>
    public const int PollMessagesFieldNumber = 22;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Pollmessages> _repeated_pollMessages_codec
        = pb::FieldCodec.ForMessage(178, global::QuaviVio.MobileWeb.gRPCService.Pollmessages.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Pollmessages> pollMessages_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Pollmessages>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Pollmessages> PollMessages {
      get { return pollMessages_; }
    }

    /// <summary>Field number for the "PollMetadata" field.</summary>
    public const int PollMetadataFieldNumber = 23;
    private static readonly pbc::MapField<string, string>.Codec _map_pollMetadata_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 186);
    private readonly pbc::MapField<string, string> pollMetadata_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> PollMetadata {
      get { return pollMetadata_; }
    }

    /// <summary>Field number for the "TopUpAmount" field.</summary>
    public const int TopUpAmountFieldNumber = 24;
    private double topUpAmount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public double TopUpAmount {
      get { return topUpAmount_; }
      set {
        topUpAmount_ = value;
      }
    }

    /// <summary>Field number for the "TopUpCurrency" field.</summary>
    public const int TopUpCurrencyFieldNumber = 25;
    private string topUpCurrency_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string TopUpCurrency {
      get { return topUpCurrency_; }
      set {
        topUpCurrency_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ShortCode" field.</summary>
    public const int ShortCodeFieldNumber = 26;
    private string shortCode_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ShortCode {
      get { return shortCode_; }
      set {
        shortCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Country" field.</summary>
    public const int CountryFieldNumber = 27;
    private string country_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Country {
      get { return country_; }
      set {
        country_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ExpireDate" field.</summary>
    public const int ExpireDateFieldNumber = 28;
    private string expireDate_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ExpireDate {
      get { return expireDate_; }
      set {
        expireDate_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DrlTargetLimit" field.</summary>
    public const int DrlTargetLimitFieldNumber = 29;
    private long drlTargetLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long DrlTargetLimit {
      get { return drlTargetLimit_; }
      set {
        drlTargetLimit_ = value;
      }
    }

    /// <summary>Field number for the "DisplayTopupText" field.</summary>
    public const int DisplayTopupTextFieldNumber = 30;
    private string displayTopupText_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string DisplayTopupText {
      get { return displayTopupText_; }
      set {
        displayTopupText_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TaskType" field.</summary>
    public const int TaskTypeFieldNumber = 31;
    private string taskType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string TaskType {
      get { return taskType_; }
      set {
        taskType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PollVisualizationIds" field.</summary>
    public const int PollVisualizationIdsFieldNumber = 32;
    private static readonly pb::FieldCodec<ulong> _repeated_pollVisualizationIds_codec
        = pb::FieldCodec.ForUInt64(258);
    private readonly pbc::RepeatedField<ulong> pollVisualizationIds_ = new pbc::RepeatedField<ulong>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<ulong> PollVisualizationIds {
      get { return pollVisualizationIds_; }
    }

    /// <summary>Field number for the "Countries" field.</summary>
    public const int CountriesFieldNumber = 33;
    private static readonly pb::FieldCodec<string> _repeated_countries_codec
        = pb::FieldCodec.ForString(266);
    private readonly pbc::RepeatedField<string> countries_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> Countries {
      get { return countries_; }
    }

    /// <summary>Field number for the "Featured" field.</summary>
    public const int FeaturedFieldNumber = 34;
    private bool featured_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Featured {
      get { return featured_; }
      set {
        featured_ = value;
      }
    }

    /// <summary>Field number for the "HasPollQuota" field.</summary>
    public const int HasPollQuotaFieldNumber = 35;
    private bool hasPollQuota_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasPollQuota {
      get { return hasPollQuota_; }
      set {
        hasPollQuota_ = value;
      }
    }

    /// <summary>Field number for the "Id" field.</summary>
    public const int IdFieldNumber = 36;
    private ulong id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "QuestionsVersion" field.</summary>
    public const int QuestionsVersionFieldNumber = 37;
    private ulong questionsVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong QuestionsVersion {
      get { return questionsVersion_; }
      set {
        questionsVersion_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as Poll);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Poll other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Version != other.Version) return false;
      if (CreatedDate != other.CreatedDate) return false;
      if (Title != other.Title) return false;
      if (PublicName != other.PublicName) return false;
      if (InventoryId != other.InventoryId) return false;
      if (SalesforceId != other.SalesforceId) return false;
      if (IsTopupPoll != other.IsTopupPoll) return false;
      if (AllowAnonymous != other.AllowAnonymous) return false;
      if (IsRandomQuestions != other.IsRandomQuestions) return false;
      if (IsReminderEnabled != other.IsReminderEnabled) return false;
      if (IsTemplate != other.IsTemplate) return false;
      if (IsOpenQuota != other.IsOpenQuota) return false;
      if (IsClosePollMessageEnabled != other.IsClosePollMessageEnabled) return false;
      if (AccountId != other.AccountId) return false;
      if (FinancialOptionId != other.FinancialOptionId) return false;
      if (IndustryId != other.IndustryId) return false;
      if (PollMethod != other.PollMethod) return false;
      if (StartDate != other.StartDate) return false;
      if (DefaultLanguage != other.DefaultLanguage) return false;
      if(!pollLanguages_.Equals(other.pollLanguages_)) return false;
      if (State != other.State) return false;
      if(!pollMessages_.Equals(other.pollMessages_)) return false;
      if (!PollMetadata.Equals(other.PollMetadata)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(TopUpAmount, other.TopUpAmount)) return false;
      if (TopUpCurrency != other.TopUpCurrency) return false;
      if (ShortCode != other.ShortCode) return false;
      if (Country != other.Country) return false;
      if (ExpireDate != other.ExpireDate) return false;
      if (DrlTargetLimit != other.DrlTargetLimit) return false;
      if (DisplayTopupText != other.DisplayTopupText) return false;
      if (TaskType != other.TaskType) return false;
      if(!pollVisualizationIds_.Equals(other.pollVisualizationIds_)) return false;
      if(!countries_.Equals(other.countries_)) return false;
      if (Featured != other.Featured) return false;
      if (HasPollQuota != other.HasPollQuota) return false;
      if (Id != other.Id) return false;
      if (QuestionsVersion != other.QuestionsVersion) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (Version != 0UL) hash ^= Version.GetHashCode();
      if (CreatedDate.Length != 0) hash ^= CreatedDate.GetHashCode();
      if (Title.Length != 0) hash ^= Title.GetHashCode();
      if (PublicName.Length != 0) hash ^= PublicName.GetHashCode();
      if (InventoryId.Length != 0) hash ^= InventoryId.GetHashCode();
      if (SalesforceId.Length != 0) hash ^= SalesforceId.GetHashCode();
      if (IsTopupPoll != false) hash ^= IsTopupPoll.GetHashCode();
      if (AllowAnonymous != false) hash ^= AllowAnonymous.GetHashCode();
      if (IsRandomQuestions != false) hash ^= IsRandomQuestions.GetHashCode();
      if (IsReminderEnabled != false) hash ^= IsReminderEnabled.GetHashCode();
      if (IsTemplate != false) hash ^= IsTemplate.GetHashCode();
      if (IsOpenQuota != false) hash ^= IsOpenQuota.GetHashCode();
      if (IsClosePollMessageEnabled != false) hash ^= IsClosePollMessageEnabled.GetHashCode();
      if (AccountId != 0UL) hash ^= AccountId.GetHashCode();
      if (FinancialOptionId != 0UL) hash ^= FinancialOptionId.GetHashCode();
      if (IndustryId != 0UL) hash ^= IndustryId.GetHashCode();
      if (PollMethod.Length != 0) hash ^= PollMethod.GetHashCode();
      if (StartDate.Length != 0) hash ^= StartDate.GetHashCode();
      if (DefaultLanguage.Length != 0) hash ^= DefaultLanguage.GetHashCode();
      hash ^= pollLanguages_.GetHashCode();
      if (State.Length != 0) hash ^= State.GetHashCode();
      hash ^= pollMessages_.GetHashCode();
      hash ^= PollMetadata.GetHashCode();
      if (TopUpAmount != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(TopUpAmount);
      if (TopUpCurrency.Length != 0) hash ^= TopUpCurrency.GetHashCode();
      if (ShortCode.Length != 0) hash ^= ShortCode.GetHashCode();
      if (Country.Length != 0) hash ^= Country.GetHashCode();
      if (ExpireDate.Length != 0) hash ^= ExpireDate.GetHashCode();
      if (DrlTargetLimit != 0L) hash ^= DrlTargetLimit.GetHashCode();
      if (DisplayTopupText.Length != 0) hash ^= DisplayTopupText.GetHashCode();
      if (TaskType.Length != 0) hash ^= TaskType.GetHashCode();
      hash ^= pollVisualizationIds_.GetHashCode();
      hash ^= countries_.GetHashCode();
      if (Featured != false) hash ^= Featured.GetHashCode();
      if (HasPollQuota != false) hash ^= HasPollQuota.GetHashCode();
      if (Id != 0UL) hash ^= Id.GetHashCode();
      if (QuestionsVersion != 0UL) hash ^= QuestionsVersion.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
    #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      output.WriteRawMessage(this);
    #else
      if (Version != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(Version);
      }
      if (CreatedDate.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(CreatedDate);
      }
      if (Title.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Title);
      }
      if (PublicName.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(PublicName);
      }
      if (InventoryId.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(InventoryId);
      }
      if (SalesforceId.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(SalesforceId);
      }
      if (IsTopupPoll != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsTopupPoll);
      }
      if (AllowAnonymous != false) {
        output.WriteRawTag(64);
        output.WriteBool(AllowAnonymous);
      }
      if (IsRandomQuestions != false) {
        output.WriteRawTag(72);
        output.WriteBool(IsRandomQuestions);
      }
      if (IsReminderEnabled != false) {
        output.WriteRawTag(80);
        output.WriteBool(IsReminderEnabled);
      }
      if (IsTemplate != false) {
        output.WriteRawTag(88);
        output.WriteBool(IsTemplate);
      }
      if (IsOpenQuota != false) {
        output.WriteRawTag(96);
        output.WriteBool(IsOpenQuota);
      }
      if (IsClosePollMessageEnabled != false) {
        output.WriteRawTag(104);
        output.WriteBool(IsClosePollMessageEnabled);
      }
      if (AccountId != 0UL) {
        output.WriteRawTag(112);
        output.WriteUInt64(AccountId);
      }
      if (FinancialOptionId != 0UL) {
        output.WriteRawTag(120);
        output.WriteUInt64(FinancialOptionId);
      }
      if (IndustryId != 0UL) {
        output.WriteRawTag(128, 1);
        output.WriteUInt64(IndustryId);
      }
      if (PollMethod.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(PollMethod);
      }
      if (StartDate.Length != 0) {
        output.WriteRawTag(146, 1);
        output.WriteString(StartDate);
      }
      if (DefaultLanguage.Length != 0) {
        output.WriteRawTag(154, 1);
        output.WriteString(DefaultLanguage);
      }
      pollLanguages_.WriteTo(output, _repeated_pollLanguages_codec);
      if (State.Length != 0) {
        output.WriteRawTag(170, 1);
        output.WriteString(State);
      }
      pollMessages_.WriteTo(output, _repeated_pollMessages_codec);
      pollMetadata_.WriteTo(output, _map_pollMetadata_codec);
      if (TopUpAmount != 0D) {
        output.WriteRawTag(193, 1);
        output.WriteDouble(TopUpAmount);
      }
      if (TopUpCurrency.Length != 0) {
        output.WriteRawTag(202, 1);
        output.WriteString(TopUpCurrency);
      }
      if (ShortCode.Length != 0) {
        output.WriteRawTag(210, 1);
        output.WriteString(ShortCode);
      }
      if (Country.Length != 0) {
        output.WriteRawTag(218, 1);
        output.WriteString(Country);
      }
      if (ExpireDate.Length != 0) {
        output.WriteRawTag(226, 1);
        output.WriteString(ExpireDate);
      }
      if (DrlTargetLimit != 0L) {
        output.WriteRawTag(232, 1);
        output.WriteInt64(DrlTargetLimit);
      }
      if (DisplayTopupText.Length != 0) {
        output.WriteRawTag(242, 1);
        output.WriteString(DisplayTopupText);
      }
      if (TaskType.Length != 0) {
        output.WriteRawTag(250, 1);
        output.WriteString(TaskType);
      }
      pollVisualizationIds_.WriteTo(output, _repeated_pollVisualizationIds_codec);
      countries_.WriteTo(output, _repeated_countries_codec);
      if (Featured != false) {
        output.WriteRawTag(144, 2);
        output.WriteBool(Featured);
      }
      if (HasPollQuota != false) {
        output.WriteRawTag(152, 2);
        output.WriteBool(HasPollQuota);
      }
      if (Id != 0UL) {
        output.WriteRawTag(160, 2);
        output.WriteUInt64(Id);
      }
      if (QuestionsVersion != 0UL) {
        output.WriteRawTag(168, 2);
        output.WriteUInt64(QuestionsVersion);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    #endif
    }

    #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (Version != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(Version);
      }
      if (CreatedDate.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(CreatedDate);
      }
      if (Title.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Title);
      }
      if (PublicName.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(PublicName);
      }
      if (InventoryId.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(InventoryId);
      }
      if (SalesforceId.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(SalesforceId);
      }
      if (IsTopupPoll != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsTopupPoll);
      }
      if (AllowAnonymous != false) {
        output.WriteRawTag(64);
        output.WriteBool(AllowAnonymous);
      }
      if (IsRandomQuestions != false) {
        output.WriteRawTag(72);
        output.WriteBool(IsRandomQuestions);
      }
      if (IsReminderEnabled != false) {
        output.WriteRawTag(80);
        output.WriteBool(IsReminderEnabled);
      }
      if (IsTemplate != false) {
        output.WriteRawTag(88);
        output.WriteBool(IsTemplate);
      }
      if (IsOpenQuota != false) {
        output.WriteRawTag(96);
        output.WriteBool(IsOpenQuota);
      }
      if (IsClosePollMessageEnabled != false) {
        output.WriteRawTag(104);
        output.WriteBool(IsClosePollMessageEnabled);
      }
      if (AccountId != 0UL) {
        output.WriteRawTag(112);
        output.WriteUInt64(AccountId);
      }
      if (FinancialOptionId != 0UL) {
        output.WriteRawTag(120);
        output.WriteUInt64(FinancialOptionId);
      }
      if (IndustryId != 0UL) {
        output.WriteRawTag(128, 1);
        output.WriteUInt64(IndustryId);
      }
      if (PollMethod.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(PollMethod);
      }
      if (StartDate.Length != 0) {
        output.WriteRawTag(146, 1);
        output.WriteString(StartDate);
      }
      if (DefaultLanguage.Length != 0) {
        output.WriteRawTag(154, 1);
        output.WriteString(DefaultLanguage);
      }
      pollLanguages_.WriteTo(ref output, _repeated_pollLanguages_codec);
      if (State.Length != 0) {
        output.WriteRawTag(170, 1);
        output.WriteString(State);
      }
      pollMessages_.WriteTo(ref output, _repeated_pollMessages_codec);
      pollMetadata_.WriteTo(ref output, _map_pollMetadata_codec);
      if (TopUpAmount != 0D) {
        output.WriteRawTag(193, 1);
        output.WriteDouble(TopUpAmount);
      }
      if (TopUpCurrency.Length != 0) {
        output.WriteRawTag(202, 1);
        output.WriteString(TopUpCurrency);
      }
      if (ShortCode.Length != 0) {
        output.WriteRawTag(210, 1);
        output.WriteString(ShortCode);
      }
      if (Country.Length != 0) {
        output.WriteRawTag(218, 1);
        output.WriteString(Country);
      }
      if (ExpireDate.Length != 0) {
        output.WriteRawTag(226, 1);
        output.WriteString(ExpireDate);
      }
      if (DrlTargetLimit != 0L) {
        output.WriteRawTag(232, 1);
        output.WriteInt64(DrlTargetLimit);
      }
      if (DisplayTopupText.Length != 0) {
        output.WriteRawTag(242, 1);
        output.WriteString(DisplayTopupText);
      }
      if (TaskType.Length != 0) {
        output.WriteRawTag(250, 1);
        output.WriteString(TaskType);
      }
      pollVisualizationIds_.WriteTo(ref output, _repeated_pollVisualizationIds_codec);
      countries_.WriteTo(ref output, _repeated_countries_codec);
      if (Featured != false) {
        output.WriteRawTag(144, 2);
        output.WriteBool(Featured);
      }
      if (HasPollQuota != false) {
        output.WriteRawTag(152, 2);
        output.WriteBool(HasPollQuota);
      }
      if (Id != 0UL) {
        output.WriteRawTag(160, 2);
        output.WriteUInt64(Id);
      }
      if (QuestionsVersion != 0UL) {
        output.WriteRawTag(168, 2);
        output.WriteUInt64(QuestionsVersion);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }
    #endif

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Version != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Version);
      }
      if (CreatedDate.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CreatedDate);
      }
      if (Title.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Title);
      }
      if (PublicName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PublicName);
      }
      if (InventoryId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InventoryId);
      }
      if (SalesforceId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SalesforceId);
      }
      if (IsTopupPoll != false) {
        size += 1 + 1;
      }
      if (AllowAnonymous != false) {
        size += 1 + 1;
      }
      if (IsRandomQuestions != false) {
        size += 1 + 1;
      }
      if (IsReminderEnabled != false) {
        size += 1 + 1;
      }
      if (IsTemplate != false) {
        size += 1 + 1;
      }
      if (IsOpenQuota != false) {
        size += 1 + 1;
      }
      if (IsClosePollMessageEnabled != false) {
        size += 1 + 1;
      }
      if (AccountId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(AccountId);
      }
      if (FinancialOptionId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FinancialOptionId);
      }
      if (IndustryId != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(IndustryId);
      }
      if (PollMethod.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(PollMethod);
      }
      if (StartDate.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(StartDate);
      }
      if (DefaultLanguage.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DefaultLanguage);
      }
      size += pollLanguages_.CalculateSize(_repeated_pollLanguages_codec);
      if (State.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(State);
      }
      size += pollMessages_.CalculateSize(_repeated_pollMessages_codec);
      size += pollMetadata_.CalculateSize(_map_pollMetadata_codec);
      if (TopUpAmount != 0D) {
        size += 2 + 8;
      }
      if (TopUpCurrency.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TopUpCurrency);
      }
      if (ShortCode.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ShortCode);
      }
      if (Country.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Country);
      }
      if (ExpireDate.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ExpireDate);
      }
      if (DrlTargetLimit != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(DrlTargetLimit);
      }
      if (DisplayTopupText.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DisplayTopupText);
      }
      if (TaskType.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TaskType);
      }
      size += pollVisualizationIds_.CalculateSize(_repeated_pollVisualizationIds_codec);
      size += countries_.CalculateSize(_repeated_countries_codec);
      if (Featured != false) {
        size += 2 + 1;
      }
      if (HasPollQuota != false) {
        size += 2 + 1;
      }
      if (Id != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(Id);
      }
      if (QuestionsVersion != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(QuestionsVersion);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Poll other) {
      if (other == null) {
        return;
      }
      if (other.Version != 0UL) {
        Version = other.Version;
      }
      if (other.CreatedDate.Length != 0) {
        CreatedDate = other.CreatedDate;
      }
      if (other.Title.Length != 0) {
        Title = other.Title;
      }
      if (other.PublicName.Length != 0) {
        PublicName = other.PublicName;
      }
      if (other.InventoryId.Length != 0) {
        InventoryId = other.InventoryId;
      }
      if (other.SalesforceId.Length != 0) {
        SalesforceId = other.SalesforceId;
      }
      if (other.IsTopupPoll != false) {
        IsTopupPoll = other.IsTopupPoll;
      }
      if (other.AllowAnonymous != false) {
        AllowAnonymous = other.AllowAnonymous;
      }
      if (other.IsRandomQuestions != false) {
        IsRandomQuestions = other.IsRandomQuestions;
      }
      if (other.IsReminderEnabled != false) {
        IsReminderEnabled = other.IsReminderEnabled;
      }
      if (other.IsTemplate != false) {
        IsTemplate = other.IsTemplate;
      }
      if (other.IsOpenQuota != false) {
        IsOpenQuota = other.IsOpenQuota;
      }
      if (other.IsClosePollMessageEnabled != false) {
        IsClosePollMessageEnabled = other.IsClosePollMessageEnabled;
      }
      if (other.AccountId != 0UL) {
        AccountId = other.AccountId;
      }
      if (other.FinancialOptionId != 0UL) {
        FinancialOptionId = other.FinancialOptionId;
      }
      if (other.IndustryId != 0UL) {
        IndustryId = other.IndustryId;
      }
      if (other.PollMethod.Length != 0) {
        PollMethod = other.PollMethod;
      }
      if (other.StartDate.Length != 0) {
        StartDate = other.StartDate;
      }
      if (other.DefaultLanguage.Length != 0) {
        DefaultLanguage = other.DefaultLanguage;
      }
      pollLanguages_.Add(other.pollLanguages_);
      if (other.State.Length != 0) {
        State = other.State;
      }
      pollMessages_.Add(other.pollMessages_);
      pollMetadata_.MergeFrom(other.pollMetadata_);
      if (other.TopUpAmount != 0D) {
        TopUpAmount = other.TopUpAmount;
      }
      if (other.TopUpCurrency.Length != 0) {
        TopUpCurrency = other.TopUpCurrency;
      }
      if (other.ShortCode.Length != 0) {
        ShortCode = other.ShortCode;
      }
      if (other.Country.Length != 0) {
        Country = other.Country;
      }
      if (other.ExpireDate.Length != 0) {
        ExpireDate = other.ExpireDate;
      }
      if (other.DrlTargetLimit != 0L) {
        DrlTargetLimit = other.DrlTargetLimit;
      }
      if (other.DisplayTopupText.Length != 0) {
        DisplayTopupText = other.DisplayTopupText;
      }
      if (other.TaskType.Length != 0) {
        TaskType = other.TaskType;
      }
      pollVisualizationIds_.Add(other.pollVisualizationIds_);
      countries_.Add(other.countries_);
      if (other.Featured != false) {
        Featured = other.Featured;
      }
      if (other.HasPollQuota != false) {
        HasPollQuota = other.HasPollQuota;
      }
      if (other.Id != 0UL) {
        Id = other.Id;
      }
      if (other.QuestionsVersion != 0UL) {
        QuestionsVersion = other.QuestionsVersion;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
    #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      input.ReadRawMessage(this);
    #else
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            Version = input.ReadUInt64();
            break;
          }
          case 18: {
            CreatedDate = input.ReadString();
            break;
          }
          case 26: {
            Title = input.ReadString();
            break;
          }
          case 34: {
            PublicName = input.ReadString();
            break;
          }
          case 42: {
            InventoryId = input.ReadString();
            break;
          }
          case 50: {
            SalesforceId = input.ReadString();
            break;
          }
          case 56: {
            IsTopupPoll = input.ReadBool();
            break;
          }
          case 64: {
            AllowAnonymous = input.ReadBool();
            break;
          }
          case 72: {
            IsRandomQuestions = input.ReadBool();
            break;
          }
          case 80: {
            IsReminderEnabled = input.ReadBool();
            break;
          }
          case 88: {
            IsTemplate = input.ReadBool();
            break;
          }
          case 96: {
            IsOpenQuota = input.ReadBool();
            break;
          }
          case 104: {
            IsClosePollMessageEnabled = input.ReadBool();
            break;
          }
          case 112: {
            AccountId = input.ReadUInt64();
            break;
          }
          case 120: {
            FinancialOptionId = input.ReadUInt64();
            break;
          }
          case 128: {
            IndustryId = input.ReadUInt64();
            break;
          }
          case 138: {
            PollMethod = input.ReadString();
            break;
          }
          case 146: {
            StartDate = input.ReadString();
            break;
          }
          case 154: {
            DefaultLanguage = input.ReadString();
            break;
          }
          case 162: {
            pollLanguages_.AddEntriesFrom(input, _repeated_pollLanguages_codec);
            break;
          }
          case 170: {
            State = input.ReadString();
            break;
          }
          case 178: {
            pollMessages_.AddEntriesFrom(input, _repeated_pollMessages_codec);
            break;
          }
          case 186: {
            pollMetadata_.AddEntriesFrom(input, _map_pollMetadata_codec);
            break;
          }
          case 193: {
            TopUpAmount = input.ReadDouble();
            break;
          }
          case 202: {
            TopUpCurrency = input.ReadString();
            break;
          }
          case 210: {
            ShortCode = input.ReadString();
            break;
          }
          case 218: {
            Country = input.ReadString();
            break;
          }
          case 226: {
            ExpireDate = input.ReadString();
            break;
          }
          case 232: {
            DrlTargetLimit = input.ReadInt64();
            break;
          }
          case 242: {
            DisplayTopupText = input.ReadString();
            break;
          }
          case 250: {
            TaskType = input.ReadString();
            break;
          }
          case 258:
          case 256: {
            pollVisualizationIds_.AddEntriesFrom(input, _repeated_pollVisualizationIds_codec);
            break;
          }
          case 266: {
            countries_.AddEntriesFrom(input, _repeated_countries_codec);
            break;
          }
          case 272: {
            Featured = input.ReadBool();
            break;
          }
          case 280: {
            HasPollQuota = input.ReadBool();
            break;
          }
          case 288: {
            Id = input.ReadUInt64();
            break;
          }
          case 296: {
            QuestionsVersion = input.ReadUInt64();
            break;
          }
        }
      }
    #endif
    }

    #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            Version = input.ReadUInt64();
            break;
          }
          case 18: {
            CreatedDate = input.ReadString();
            break;
          }
          case 26: {
            Title = input.ReadString();
            break;
          }
          case 34: {
            PublicName = input.ReadString();
            break;
          }
          case 42: {
            InventoryId = input.ReadString();
            break;
          }
          case 50: {
            SalesforceId = input.ReadString();
            break;
          }
          case 56: {
            IsTopupPoll = input.ReadBool();
            break;
          }
          case 64: {
            AllowAnonymous = input.ReadBool();
            break;
          }
          case 72: {
            IsRandomQuestions = input.ReadBool();
            break;
          }
          case 80: {
            IsReminderEnabled = input.ReadBool();
            break;
          }
          case 88: {
            IsTemplate = input.ReadBool();
            break;
          }
          case 96: {
            IsOpenQuota = input.ReadBool();
            break;
          }
          case 104: {
            IsClosePollMessageEnabled = input.ReadBool();
            break;
          }
          case 112: {
            AccountId = input.ReadUInt64();
            break;
          }
          case 120: {
            FinancialOptionId = input.ReadUInt64();
            break;
          }
          case 128: {
            IndustryId = input.ReadUInt64();
            break;
          }
          case 138: {
            PollMethod = input.ReadString();
            break;
          }
          case 146: {
            StartDate = input.ReadString();
            break;
          }
          case 154: {
            DefaultLanguage = input.ReadString();
            break;
          }
          case 162: {
            pollLanguages_.AddEntriesFrom(ref input, _repeated_pollLanguages_codec);
            break;
          }
          case 170: {
            State = input.ReadString();
            break;
          }
          case 178: {
            pollMessages_.AddEntriesFrom(ref input, _repeated_pollMessages_codec);
            break;
          }
          case 186: {
            pollMetadata_.AddEntriesFrom(ref input, _map_pollMetadata_codec);
            break;
          }
          case 193: {
            TopUpAmount = input.ReadDouble();
            break;
          }
          case 202: {
            TopUpCurrency = input.ReadString();
            break;
          }
          case 210: {
            ShortCode = input.ReadString();
            break;
          }
          case 218: {
            Country = input.ReadString();
            break;
          }
          case 226: {
            ExpireDate = input.ReadString();
            break;
          }
          case 232: {
            DrlTargetLimit = input.ReadInt64();
            break;
          }
          case 242: {
            DisplayTopupText = input.ReadString();
            break;
          }
          case 250: {
            TaskType = input.ReadString();
            break;
          }
          case 258:
          case 256: {
            pollVisualizationIds_.AddEntriesFrom(ref input, _repeated_pollVisualizationIds_codec);
            break;
          }
          case 266: {
            countries_.AddEntriesFrom(ref input, _repeated_countries_codec);
            break;
          }
          case 272: {
            Featured = input.ReadBool();
            break;
          }
          case 280: {
            HasPollQuota = input.ReadBool();
            break;
          }
          case 288: {
            Id = input.ReadUInt64();
            break;
          }
          case 296: {
            QuestionsVersion = input.ReadUInt64();
            break;
          }
        }
      }
    }
    #endif

  }

  #endregion

}

#endregion Designer generated code
