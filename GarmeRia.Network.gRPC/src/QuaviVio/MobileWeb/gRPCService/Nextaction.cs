#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class Nextaction : pb::IMessage<Nextaction>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<Nextaction> _parser = new pb::MessageParser<Nextaction>(() => new Nextaction());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Nextaction> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[7]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Nextaction() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Nextaction(Nextaction other) : this() {
      intervalMin_ = other.intervalMin_;
      maxCompletes_ = other.maxCompletes_;
      userDemographicField_ = other.userDemographicField_;
      useMatchedValue_ = other.useMatchedValue_;
      isUnlimited_ = other.isUnlimited_;
      nextActionType_ = other.nextActionType_;
      tempId_ = other.tempId_;
      pollQuestionInstanceId_ = other.pollQuestionInstanceId_;
      message_ = other.message_;
      langMessages_ = other.langMessages_.Clone();
      loopActionOptions_ = other.loopActionOptions_.Clone();
      userPollInstanceState_ = other.userPollInstanceState_;
      resendMessages_ = other.resendMessages_.Clone();
      multiMatchMessages_ = other.multiMatchMessages_.Clone();
      exceedMaxMessages_ = other.exceedMaxMessages_.Clone();
      exceedMinMessages_ = other.exceedMinMessages_.Clone();
      nextActions_ = other.nextActions_.Clone();
      carrierTopups_ = other.carrierTopups_.Clone();
      successAction_ = other.successAction_ != null ? other.successAction_.Clone() : null;
      failAction_ = other.failAction_ != null ? other.failAction_.Clone() : null;
      topupAmount_ = other.topupAmount_;
      currency_ = other.currency_;
      culture_ = other.culture_;
      url_ = other.url_;
      isEndPollMessage_ = other.isEndPollMessage_;
      oneReachTriggerFields_ = other.oneReachTriggerFields_.Clone();
      oneReachApiUrl_ = other.oneReachApiUrl_;
      accountId_ = other.accountId_;
      apiKey_ = other.apiKey_;
      optin_ = other.optin_;
      initiateUserPollIds_ = other.initiateUserPollIds_.Clone();
      initiateUserPollIntervalMins_ = other.initiateUserPollIntervalMins_.Clone();
      questionName_ = other.questionName_;
      maxLoops_ = other.maxLoops_;
      randomize_ = other.randomize_;
      id_ = other.id_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Nextaction Clone() {
      return new Nextaction(this);
    }

    /// <summary>Field number for the "IntervalMin" field.</summary>
    public const int IntervalMinFieldNumber = 1;
    private long intervalMin_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long IntervalMin {
      get { return intervalMin_; }
      set {
        intervalMin_ = value;
      }
    }

    /// <summary>Field number for the "MaxCompletes" field.</summary>
    public const int MaxCompletesFieldNumber = 2;
    private long maxCompletes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long MaxCompletes {
      get { return maxCompletes_; }
      set {
        maxCompletes_ = value;
      }
    }

    /// <summary>Field number for the "UserDemographicField" field.</summary>
    public const int UserDemographicFieldFieldNumber = 3;
    private string userDemographicField_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string UserDemographicField {
      get { return userDemographicField_; }
      set {
        userDemographicField_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "UseMatchedValue" field.</summary>
    public const int UseMatchedValueFieldNumber = 4;
    private bool useMatchedValue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool UseMatchedValue {
      get { return useMatchedValue_; }
      set {
        useMatchedValue_ = value;
      }
    }

    /// <summary>Field number for the "IsUnlimited" field.</summary>
    public const int IsUnlimitedFieldNumber = 5;
    private bool isUnlimited_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsUnlimited {
      get { return isUnlimited_; }
      set {
        isUnlimited_ = value;
      }
    }

    /// <summary>Field number for the "NextActionType" field.</summary>
    public const int NextActionTypeFieldNumber = 6;
    private string nextActionType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string NextActionType {
      get { return nextActionType_; }
      set {
        nextActionType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TempId" field.</summary>
    public const int TempIdFieldNumber = 7;
    private string tempId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string TempId {
      get { return tempId_; }
      set {
        tempId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PollQuestionInstanceId" field.</summary>
    public const int PollQuestionInstanceIdFieldNumber = 8;
    private ulong pollQuestionInstanceId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong PollQuestionInstanceId {
      get { return pollQuestionInstanceId_; }
      set {
        pollQuestionInstanceId_ = value;
      }
    }

    /// <summary>Field number for the "Message" field.</summary>
    public const int MessageFieldNumber = 9;
    private string message_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Message {
      get { return message_; }
      set {
        message_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LangMessages" field.</summary>
    public const int LangMessagesFieldNumber = 10;
    private static readonly pbc::MapField<string, string>.Codec _map_langMessages_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 82);
    private readonly pbc::MapField<string, string> langMessages_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> LangMessages {
      get { return langMessages_; }
    }

    /// <summary>Field number for the "LoopActionOptions" field.</summary>
    public const int LoopActionOptionsFieldNumber = 11;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions> _repeated_loopActionOptions_codec
        = pb::FieldCodec.ForMessage(90, global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions> loopActionOptions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions> LoopActionOptions {
      get { return loopActionOptions_; }
    }

    /// <summary>Field number for the "UserPollInstanceState" field.</summary>
    public const int UserPollInstanceStateFieldNumber = 12;
    private string userPollInstanceState_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string UserPollInstanceState {
      get { return userPollInstanceState_; }
      set {
        userPollInstanceState_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ResendMessages" field.</summary>
    public const int ResendMessagesFieldNumber = 13;
    private static readonly pbc::MapField<uint, string>.Codec _map_resendMessages_codec
        = new pbc::MapField<uint, string>.Codec(pb::FieldCodec.ForUInt32(8, 0), pb::FieldCodec.ForString(18, ""), 106);
    private readonly pbc::MapField<uint, string> resendMessages_ = new pbc::MapField<uint, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<uint, string> ResendMessages {
      get { return resendMessages_; }
    }

    /// <summary>Field number for the "MultiMatchMessages" field.</summary>
    public const int MultiMatchMessagesFieldNumber = 14;
    private static readonly pbc::MapField<uint, string>.Codec _map_multiMatchMessages_codec
        = new pbc::MapField<uint, string>.Codec(pb::FieldCodec.ForUInt32(8, 0), pb::FieldCodec.ForString(18, ""), 114);
    private readonly pbc::MapField<uint, string> multiMatchMessages_ = new pbc::MapField<uint, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<uint, string> MultiMatchMessages {
      get { return multiMatchMessages_; }
    }

    /// <summary>Field number for the "ExceedMaxMessages" field.</summary>
    public const int ExceedMaxMessagesFieldNumber = 15;
    private static readonly pbc::MapField<uint, string>.Codec _map_exceedMaxMessages_codec
        = new pbc::MapField<uint, string>.Codec(pb::FieldCodec.ForUInt32(8, 0), pb::FieldCodec.ForString(18, ""), 122);
    private readonly pbc::MapField<uint, string> exceedMaxMessages_ = new pbc::MapField<uint, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<uint, string> ExceedMaxMessages {
      get { return exceedMaxMessages_; }
    }

    /// <summary>Field number for the "ExceedMinMessages" field.</summary>
    public const int ExceedMinMessagesFieldNumber = 16;
    private static readonly pbc::MapField<uint, string>.Codec _map_exceedMinMessages_codec
        = new pbc::MapField<uint, string>.Codec(pb::FieldCodec.ForUInt32(8, 0), pb::FieldCodec.ForString(18, ""), 130);
    private readonly pbc::MapField<uint, string> exceedMinMessages_ = new pbc::MapField<uint, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<uint, string> ExceedMinMessages {
      get { return exceedMinMessages_; }
    }

    /// <summary>Field number for the "NextActions" field.</summary>
    public const int NextActionsFieldNumber = 17;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Nextaction> _repeated_nextActions_codec
        = pb::FieldCodec.ForMessage(138, global::QuaviVio.MobileWeb.gRPCService.Nextaction.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> nextActions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> NextActions {
      get { return nextActions_; }
    }

    /// <summary>Field number for the "CarrierTopups" field.</summary>
    public const int CarrierTopupsFieldNumber = 18;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Carriertopups> _repeated_carrierTopups_codec
        = pb::FieldCodec.ForMessage(146, global::QuaviVio.MobileWeb.gRPCService.Carriertopups.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Carriertopups> carrierTopups_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Carriertopups>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Carriertopups> CarrierTopups {
      get { return carrierTopups_; }
    }

    /// <summary>Field number for the "SuccessAction" field.</summary>
    public const int SuccessActionFieldNumber = 19;
    private global::QuaviVio.MobileWeb.gRPCService.Nextaction successAction_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::QuaviVio.MobileWeb.gRPCService.Nextaction SuccessAction {
      get { return successAction_; }
      set {
        successAction_ = value;
      }
    }

    /// <summary>Field number for the "FailAction" field.</summary>
    public const int FailActionFieldNumber = 20;
    private global::QuaviVio.MobileWeb.gRPCService.Nextaction failAction_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::QuaviVio.MobileWeb.gRPCService.Nextaction FailAction {
      get { return failAction_; }
      set {
        failAction_ = value;
      }
    }

    /// <summary>Field number for the "TopupAmount" field.</summary>
    public const int TopupAmountFieldNumber = 21;
    private double topupAmount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public double TopupAmount {
      get { return topupAmount_; }
      set {
        topupAmount_ = value;
      }
    }

    /// <summary>Field number for the "Currency" field.</summary>
    public const int CurrencyFieldNumber = 22;
    private string currency_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Currency {
      get { return currency_; }
      set {
        currency_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Culture" field.</summary>
    public const int CultureFieldNumber = 23;
    private string culture_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Culture {
      get { return culture_; }
      set {
        culture_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Url" field.</summary>
    public const int UrlFieldNumber = 24;
    private string url_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Url {
      get { return url_; }
      set {
        url_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsEndPollMessage" field.</summary>
    public const int IsEndPollMessageFieldNumber = 25;
    private bool isEndPollMessage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsEndPollMessage {
      get { return isEndPollMessage_; }
      set {
        isEndPollMessage_ = value;
      }
    }

    /// <summary>Field number for the "OneReachTriggerFields" field.</summary>
    public const int OneReachTriggerFieldsFieldNumber = 26;
    private static readonly pbc::MapField<string, string>.Codec _map_oneReachTriggerFields_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 210);
    private readonly pbc::MapField<string, string> oneReachTriggerFields_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> OneReachTriggerFields {
      get { return oneReachTriggerFields_; }
    }

    /// <summary>Field number for the "OneReachApiUrl" field.</summary>
    public const int OneReachApiUrlFieldNumber = 27;
    private string oneReachApiUrl_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string OneReachApiUrl {
      get { return oneReachApiUrl_; }
      set {
        oneReachApiUrl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AccountId" field.</summary>
    public const int AccountIdFieldNumber = 28;
    private string accountId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string AccountId {
      get { return accountId_; }
      set {
        accountId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ApiKey" field.</summary>
    public const int ApiKeyFieldNumber = 29;
    private string apiKey_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ApiKey {
      get { return apiKey_; }
      set {
        apiKey_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Optin" field.</summary>
    public const int OptinFieldNumber = 30;
    private bool optin_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Optin {
      get { return optin_; }
      set {
        optin_ = value;
      }
    }

    /// <summary>Field number for the "InitiateUserPollIds" field.</summary>
    public const int InitiateUserPollIdsFieldNumber = 31;
    private static readonly pb::FieldCodec<ulong> _repeated_initiateUserPollIds_codec
        = pb::FieldCodec.ForUInt64(250);
    private readonly pbc::RepeatedField<ulong> initiateUserPollIds_ = new pbc::RepeatedField<ulong>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<ulong> InitiateUserPollIds {
      get { return initiateUserPollIds_; }
    }

    /// <summary>Field number for the "InitiateUserPollIntervalMins" field.</summary>
    public const int InitiateUserPollIntervalMinsFieldNumber = 32;
    private static readonly pb::FieldCodec<ulong> _repeated_initiateUserPollIntervalMins_codec
        = pb::FieldCodec.ForUInt64(258);
    private readonly pbc::RepeatedField<ulong> initiateUserPollIntervalMins_ = new pbc::RepeatedField<ulong>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<ulong> InitiateUserPollIntervalMins {
      get { return initiateUserPollIntervalMins_; }
    }

    /// <summary>Field number for the "QuestionName" field.</summary>
    public const int QuestionNameFieldNumber = 33;
    private string questionName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string QuestionName {
      get { return questionName_; }
      set {
        questionName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MaxLoops" field.</summary>
    public const int MaxLoopsFieldNumber = 34;
    private long maxLoops_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long MaxLoops {
      get { return maxLoops_; }
      set {
        maxLoops_ = value;
      }
    }

    /// <summary>Field number for the "Randomize" field.</summary>
    public const int RandomizeFieldNumber = 35;
    private bool randomize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Randomize {
      get { return randomize_; }
      set {
        randomize_ = value;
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as Nextaction);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Nextaction other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (IntervalMin != other.IntervalMin) return false;
      if (MaxCompletes != other.MaxCompletes) return false;
      if (UserDemographicField != other.UserDemographicField) return false;
      if (UseMatchedValue != other.UseMatchedValue) return false;
      if (IsUnlimited != other.IsUnlimited) return false;
      if (NextActionType != other.NextActionType) return false;
      if (TempId != other.TempId) return false;
      if (PollQuestionInstanceId != other.PollQuestionInstanceId) return false;
      if (Message != other.Message) return false;
      if (!LangMessages.Equals(other.LangMessages)) return false;
      if(!loopActionOptions_.Equals(other.loopActionOptions_)) return false;
      if (UserPollInstanceState != other.UserPollInstanceState) return false;
      if (!ResendMessages.Equals(other.ResendMessages)) return false;
      if (!MultiMatchMessages.Equals(other.MultiMatchMessages)) return false;
      if (!ExceedMaxMessages.Equals(other.ExceedMaxMessages)) return false;
      if (!ExceedMinMessages.Equals(other.ExceedMinMessages)) return false;
      if(!nextActions_.Equals(other.nextActions_)) return false;
      if(!carrierTopups_.Equals(other.carrierTopups_)) return false;
      if (!object.Equals(SuccessAction, other.SuccessAction)) return false;
      if (!object.Equals(FailAction, other.FailAction)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(TopupAmount, other.TopupAmount)) return false;
      if (Currency != other.Currency) return false;
      if (Culture != other.Culture) return false;
      if (Url != other.Url) return false;
      if (IsEndPollMessage != other.IsEndPollMessage) return false;
      if (!OneReachTriggerFields.Equals(other.OneReachTriggerFields)) return false;
      if (OneReachApiUrl != other.OneReachApiUrl) return false;
      if (AccountId != other.AccountId) return false;
      if (ApiKey != other.ApiKey) return false;
      if (Optin != other.Optin) return false;
      if(!initiateUserPollIds_.Equals(other.initiateUserPollIds_)) return false;
      if(!initiateUserPollIntervalMins_.Equals(other.initiateUserPollIntervalMins_)) return false;
      if (QuestionName != other.QuestionName) return false;
      if (MaxLoops != other.MaxLoops) return false;
      if (Randomize != other.Randomize) return false;
      if (Id != other.Id) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (IntervalMin != 0L) hash ^= IntervalMin.GetHashCode();
      if (MaxCompletes != 0L) hash ^= MaxCompletes.GetHashCode();
      if (UserDemographicField.Length != 0) hash ^= UserDemographicField.GetHashCode();
      if (UseMatchedValue != false) hash ^= UseMatchedValue.GetHashCode();
      if (IsUnlimited != false) hash ^= IsUnlimited.GetHashCode();
      if (NextActionType.Length != 0) hash ^= NextActionType.GetHashCode();
      if (TempId.Length != 0) hash ^= TempId.GetHashCode();
      if (PollQuestionInstanceId != 0UL) hash ^= PollQuestionInstanceId.GetHashCode();
      if (Message.Length != 0) hash ^= Message.GetHashCode();
      hash ^= LangMessages.GetHashCode();
      hash ^= loopActionOptions_.GetHashCode();
      if (UserPollInstanceState.Length != 0) hash ^= UserPollInstanceState.GetHashCode();
      hash ^= ResendMessages.GetHashCode();
      hash ^= MultiMatchMessages.GetHashCode();
      hash ^= ExceedMaxMessages.GetHashCode();
      hash ^= ExceedMinMessages.GetHashCode();
      hash ^= nextActions_.GetHashCode();
      hash ^= carrierTopups_.GetHashCode();
      if (successAction_ != null) hash ^= SuccessAction.GetHashCode();
      if (failAction_ != null) hash ^= FailAction.GetHashCode();
      if (TopupAmount != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(TopupAmount);
      if (Currency.Length != 0) hash ^= Currency.GetHashCode();
      if (Culture.Length != 0) hash ^= Culture.GetHashCode();
      if (Url.Length != 0) hash ^= Url.GetHashCode();
      if (IsEndPollMessage != false) hash ^= IsEndPollMessage.GetHashCode();
      hash ^= OneReachTriggerFields.GetHashCode();
      if (OneReachApiUrl.Length != 0) hash ^= OneReachApiUrl.GetHashCode();
      if (AccountId.Length != 0) hash ^= AccountId.GetHashCode();
      if (ApiKey.Length != 0) hash ^= ApiKey.GetHashCode();
      if (Optin != false) hash ^= Optin.GetHashCode();
      hash ^= initiateUserPollIds_.GetHashCode();
      hash ^= initiateUserPollIntervalMins_.GetHashCode();
      if (QuestionName.Length != 0) hash ^= QuestionName.GetHashCode();
      if (MaxLoops != 0L) hash ^= MaxLoops.GetHashCode();
      if (Randomize != false) hash ^= Randomize.GetHashCode();
      if (Id != 0UL) hash ^= Id.GetHashCode();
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
      if (IntervalMin != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(IntervalMin);
      }
      if (MaxCompletes != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(MaxCompletes);
      }
      if (UserDemographicField.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(UserDemographicField);
      }
      if (UseMatchedValue != false) {
        output.WriteRawTag(32);
        output.WriteBool(UseMatchedValue);
      }
      if (IsUnlimited != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsUnlimited);
      }
      if (NextActionType.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(NextActionType);
      }
      if (TempId.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(TempId);
      }
      if (PollQuestionInstanceId != 0UL) {
        output.WriteRawTag(64);
        output.WriteUInt64(PollQuestionInstanceId);
      }
      if (Message.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Message);
      }
      langMessages_.WriteTo(output, _map_langMessages_codec);
      loopActionOptions_.WriteTo(output, _repeated_loopActionOptions_codec);
      if (UserPollInstanceState.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(UserPollInstanceState);
      }
      resendMessages_.WriteTo(output, _map_resendMessages_codec);
      multiMatchMessages_.WriteTo(output, _map_multiMatchMessages_codec);
      exceedMaxMessages_.WriteTo(output, _map_exceedMaxMessages_codec);
      exceedMinMessages_.WriteTo(output, _map_exceedMinMessages_codec);
      nextActions_.WriteTo(output, _repeated_nextActions_codec);
      carrierTopups_.WriteTo(output, _repeated_carrierTopups_codec);
      if (successAction_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(SuccessAction);
      }
      if (failAction_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(FailAction);
      }
      if (TopupAmount != 0D) {
        output.WriteRawTag(169, 1);
        output.WriteDouble(TopupAmount);
      }
      if (Currency.Length != 0) {
        output.WriteRawTag(178, 1);
        output.WriteString(Currency);
      }
      if (Culture.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(Culture);
      }
      if (Url.Length != 0) {
        output.WriteRawTag(194, 1);
        output.WriteString(Url);
      }
      if (IsEndPollMessage != false) {
        output.WriteRawTag(200, 1);
        output.WriteBool(IsEndPollMessage);
      }
      oneReachTriggerFields_.WriteTo(output, _map_oneReachTriggerFields_codec);
      if (OneReachApiUrl.Length != 0) {
        output.WriteRawTag(218, 1);
        output.WriteString(OneReachApiUrl);
      }
      if (AccountId.Length != 0) {
        output.WriteRawTag(226, 1);
        output.WriteString(AccountId);
      }
      if (ApiKey.Length != 0) {
        output.WriteRawTag(234, 1);
        output.WriteString(ApiKey);
      }
      if (Optin != false) {
        output.WriteRawTag(240, 1);
        output.WriteBool(Optin);
      }
      initiateUserPollIds_.WriteTo(output, _repeated_initiateUserPollIds_codec);
      initiateUserPollIntervalMins_.WriteTo(output, _repeated_initiateUserPollIntervalMins_codec);
      if (QuestionName.Length != 0) {
        output.WriteRawTag(138, 2);
        output.WriteString(QuestionName);
      }
      if (MaxLoops != 0L) {
        output.WriteRawTag(144, 2);
        output.WriteInt64(MaxLoops);
      }
      if (Randomize != false) {
        output.WriteRawTag(152, 2);
        output.WriteBool(Randomize);
      }
      if (Id != 0UL) {
        output.WriteRawTag(160, 2);
        output.WriteUInt64(Id);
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
      if (IntervalMin != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(IntervalMin);
      }
      if (MaxCompletes != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(MaxCompletes);
      }
      if (UserDemographicField.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(UserDemographicField);
      }
      if (UseMatchedValue != false) {
        output.WriteRawTag(32);
        output.WriteBool(UseMatchedValue);
      }
      if (IsUnlimited != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsUnlimited);
      }
      if (NextActionType.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(NextActionType);
      }
      if (TempId.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(TempId);
      }
      if (PollQuestionInstanceId != 0UL) {
        output.WriteRawTag(64);
        output.WriteUInt64(PollQuestionInstanceId);
      }
      if (Message.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Message);
      }
      langMessages_.WriteTo(ref output, _map_langMessages_codec);
      loopActionOptions_.WriteTo(ref output, _repeated_loopActionOptions_codec);
      if (UserPollInstanceState.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(UserPollInstanceState);
      }
      resendMessages_.WriteTo(ref output, _map_resendMessages_codec);
      multiMatchMessages_.WriteTo(ref output, _map_multiMatchMessages_codec);
      exceedMaxMessages_.WriteTo(ref output, _map_exceedMaxMessages_codec);
      exceedMinMessages_.WriteTo(ref output, _map_exceedMinMessages_codec);
      nextActions_.WriteTo(ref output, _repeated_nextActions_codec);
      carrierTopups_.WriteTo(ref output, _repeated_carrierTopups_codec);
      if (successAction_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(SuccessAction);
      }
      if (failAction_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(FailAction);
      }
      if (TopupAmount != 0D) {
        output.WriteRawTag(169, 1);
        output.WriteDouble(TopupAmount);
      }
      if (Currency.Length != 0) {
        output.WriteRawTag(178, 1);
        output.WriteString(Currency);
      }
      if (Culture.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(Culture);
      }
      if (Url.Length != 0) {
        output.WriteRawTag(194, 1);
        output.WriteString(Url);
      }
      if (IsEndPollMessage != false) {
        output.WriteRawTag(200, 1);
        output.WriteBool(IsEndPollMessage);
      }
      oneReachTriggerFields_.WriteTo(ref output, _map_oneReachTriggerFields_codec);
      if (OneReachApiUrl.Length != 0) {
        output.WriteRawTag(218, 1);
        output.WriteString(OneReachApiUrl);
      }
      if (AccountId.Length != 0) {
        output.WriteRawTag(226, 1);
        output.WriteString(AccountId);
      }
      if (ApiKey.Length != 0) {
        output.WriteRawTag(234, 1);
        output.WriteString(ApiKey);
      }
      if (Optin != false) {
        output.WriteRawTag(240, 1);
        output.WriteBool(Optin);
      }
      initiateUserPollIds_.WriteTo(ref output, _repeated_initiateUserPollIds_codec);
      initiateUserPollIntervalMins_.WriteTo(ref output, _repeated_initiateUserPollIntervalMins_codec);
      if (QuestionName.Length != 0) {
        output.WriteRawTag(138, 2);
        output.WriteString(QuestionName);
      }
      if (MaxLoops != 0L) {
        output.WriteRawTag(144, 2);
        output.WriteInt64(MaxLoops);
      }
      if (Randomize != false) {
        output.WriteRawTag(152, 2);
        output.WriteBool(Randomize);
      }
      if (Id != 0UL) {
        output.WriteRawTag(160, 2);
        output.WriteUInt64(Id);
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
      if (IntervalMin != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(IntervalMin);
      }
      if (MaxCompletes != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(MaxCompletes);
      }
      if (UserDemographicField.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UserDemographicField);
      }
      if (UseMatchedValue != false) {
        size += 1 + 1;
      }
      if (IsUnlimited != false) {
        size += 1 + 1;
      }
      if (NextActionType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NextActionType);
      }
      if (TempId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TempId);
      }
      if (PollQuestionInstanceId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(PollQuestionInstanceId);
      }
      if (Message.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Message);
      }
      size += langMessages_.CalculateSize(_map_langMessages_codec);
      size += loopActionOptions_.CalculateSize(_repeated_loopActionOptions_codec);
      if (UserPollInstanceState.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UserPollInstanceState);
      }
      size += resendMessages_.CalculateSize(_map_resendMessages_codec);
      size += multiMatchMessages_.CalculateSize(_map_multiMatchMessages_codec);
      size += exceedMaxMessages_.CalculateSize(_map_exceedMaxMessages_codec);
      size += exceedMinMessages_.CalculateSize(_map_exceedMinMessages_codec);
      size += nextActions_.CalculateSize(_repeated_nextActions_codec);
      size += carrierTopups_.CalculateSize(_repeated_carrierTopups_codec);
      if (successAction_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SuccessAction);
      }
      if (failAction_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(FailAction);
      }
      if (TopupAmount != 0D) {
        size += 2 + 8;
      }
      if (Currency.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Currency);
      }
      if (Culture.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Culture);
      }
      if (Url.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Url);
      }
      if (IsEndPollMessage != false) {
        size += 2 + 1;
      }
      size += oneReachTriggerFields_.CalculateSize(_map_oneReachTriggerFields_codec);
      if (OneReachApiUrl.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(OneReachApiUrl);
      }
      if (AccountId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(AccountId);
      }
      if (ApiKey.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ApiKey);
      }
      if (Optin != false) {
        size += 2 + 1;
      }
      size += initiateUserPollIds_.CalculateSize(_repeated_initiateUserPollIds_codec);
      size += initiateUserPollIntervalMins_.CalculateSize(_repeated_initiateUserPollIntervalMins_codec);
      if (QuestionName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(QuestionName);
      }
      if (MaxLoops != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(MaxLoops);
      }
      if (Randomize != false) {
        size += 2 + 1;
      }
      if (Id != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(Id);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Nextaction other) {
      if (other == null) {
        return;
      }
      if (other.IntervalMin != 0L) {
        IntervalMin = other.IntervalMin;
      }
      if (other.MaxCompletes != 0L) {
        MaxCompletes = other.MaxCompletes;
      }
      if (other.UserDemographicField.Length != 0) {
        UserDemographicField = other.UserDemographicField;
      }
      if (other.UseMatchedValue != false) {
        UseMatchedValue = other.UseMatchedValue;
      }
      if (other.IsUnlimited != false) {
        IsUnlimited = other.IsUnlimited;
      }
      if (other.NextActionType.Length != 0) {
        NextActionType = other.NextActionType;
      }
      if (other.TempId.Length != 0) {
        TempId = other.TempId;
      }
      if (other.PollQuestionInstanceId != 0UL) {
        PollQuestionInstanceId = other.PollQuestionInstanceId;
      }
      if (other.Message.Length != 0) {
        Message = other.Message;
      }
      langMessages_.MergeFrom(other.langMessages_);
      loopActionOptions_.Add(other.loopActionOptions_);
      if (other.UserPollInstanceState.Length != 0) {
        UserPollInstanceState = other.UserPollInstanceState;
      }
      resendMessages_.MergeFrom(other.resendMessages_);
      multiMatchMessages_.MergeFrom(other.multiMatchMessages_);
      exceedMaxMessages_.MergeFrom(other.exceedMaxMessages_);
      exceedMinMessages_.MergeFrom(other.exceedMinMessages_);
      nextActions_.Add(other.nextActions_);
      carrierTopups_.Add(other.carrierTopups_);
      if (other.successAction_ != null) {
        if (successAction_ == null) {
          SuccessAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
        }
        SuccessAction.MergeFrom(other.SuccessAction);
      }
      if (other.failAction_ != null) {
        if (failAction_ == null) {
          FailAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
        }
        FailAction.MergeFrom(other.FailAction);
      }
      if (other.TopupAmount != 0D) {
        TopupAmount = other.TopupAmount;
      }
      if (other.Currency.Length != 0) {
        Currency = other.Currency;
      }
      if (other.Culture.Length != 0) {
        Culture = other.Culture;
      }
      if (other.Url.Length != 0) {
        Url = other.Url;
      }
      if (other.IsEndPollMessage != false) {
        IsEndPollMessage = other.IsEndPollMessage;
      }
      oneReachTriggerFields_.MergeFrom(other.oneReachTriggerFields_);
      if (other.OneReachApiUrl.Length != 0) {
        OneReachApiUrl = other.OneReachApiUrl;
      }
      if (other.AccountId.Length != 0) {
        AccountId = other.AccountId;
      }
      if (other.ApiKey.Length != 0) {
        ApiKey = other.ApiKey;
      }
      if (other.Optin != false) {
        Optin = other.Optin;
      }
      initiateUserPollIds_.Add(other.initiateUserPollIds_);
      initiateUserPollIntervalMins_.Add(other.initiateUserPollIntervalMins_);
      if (other.QuestionName.Length != 0) {
        QuestionName = other.QuestionName;
      }
      if (other.MaxLoops != 0L) {
        MaxLoops = other.MaxLoops;
      }
      if (other.Randomize != false) {
        Randomize = other.Randomize;
      }
      if (other.Id != 0UL) {
        Id = other.Id;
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
            IntervalMin = input.ReadInt64();
            break;
          }
          case 16: {
            MaxCompletes = input.ReadInt64();
            break;
          }
          case 26: {
            UserDemographicField = input.ReadString();
            break;
          }
          case 32: {
            UseMatchedValue = input.ReadBool();
            break;
          }
          case 40: {
            IsUnlimited = input.ReadBool();
            break;
          }
          case 50: {
            NextActionType = input.ReadString();
            break;
          }
          case 58: {
            TempId = input.ReadString();
            break;
          }
          case 64: {
            PollQuestionInstanceId = input.ReadUInt64();
            break;
          }
          case 74: {
            Message = input.ReadString();
            break;
          }
          case 82: {
            langMessages_.AddEntriesFrom(input, _map_langMessages_codec);
            break;
          }
          case 90: {
            loopActionOptions_.AddEntriesFrom(input, _repeated_loopActionOptions_codec);
            break;
          }
          case 98: {
            UserPollInstanceState = input.ReadString();
            break;
          }
          case 106: {
            resendMessages_.AddEntriesFrom(input, _map_resendMessages_codec);
            break;
          }
          case 114: {
            multiMatchMessages_.AddEntriesFrom(input, _map_multiMatchMessages_codec);
            break;
          }
          case 122: {
            exceedMaxMessages_.AddEntriesFrom(input, _map_exceedMaxMessages_codec);
            break;
          }
          case 130: {
            exceedMinMessages_.AddEntriesFrom(input, _map_exceedMinMessages_codec);
            break;
          }
          case 138: {
            nextActions_.AddEntriesFrom(input, _repeated_nextActions_codec);
            break;
          }
          case 146: {
            carrierTopups_.AddEntriesFrom(input, _repeated_carrierTopups_codec);
            break;
          }
          case 154: {
            if (successAction_ == null) {
              SuccessAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
            }
            input.ReadMessage(SuccessAction);
            break;
          }
          case 162: {
            if (failAction_ == null) {
              FailAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
            }
            input.ReadMessage(FailAction);
            break;
          }
          case 169: {
            TopupAmount = input.ReadDouble();
            break;
          }
          case 178: {
            Currency = input.ReadString();
            break;
          }
          case 186: {
            Culture = input.ReadString();
            break;
          }
          case 194: {
            Url = input.ReadString();
            break;
          }
          case 200: {
            IsEndPollMessage = input.ReadBool();
            break;
          }
          case 210: {
            oneReachTriggerFields_.AddEntriesFrom(input, _map_oneReachTriggerFields_codec);
            break;
          }
          case 218: {
            OneReachApiUrl = input.ReadString();
            break;
          }
          case 226: {
            AccountId = input.ReadString();
            break;
          }
          case 234: {
            ApiKey = input.ReadString();
            break;
          }
          case 240: {
            Optin = input.ReadBool();
            break;
          }
          case 250:
          case 248: {
            initiateUserPollIds_.AddEntriesFrom(input, _repeated_initiateUserPollIds_codec);
            break;
          }
          case 258:
          case 256: {
            initiateUserPollIntervalMins_.AddEntriesFrom(input, _repeated_initiateUserPollIntervalMins_codec);
            break;
          }
          case 266: {
            QuestionName = input.ReadString();
            break;
          }
          case 272: {
            MaxLoops = input.ReadInt64();
            break;
          }
          case 280: {
            Randomize = input.ReadBool();
            break;
          }
          case 288: {
            Id = input.ReadUInt64();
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
            IntervalMin = input.ReadInt64();
            break;
          }
          case 16: {
            MaxCompletes = input.ReadInt64();
            break;
          }
          case 26: {
            UserDemographicField = input.ReadString();
            break;
          }
          case 32: {
            UseMatchedValue = input.ReadBool();
            break;
          }
          case 40: {
            IsUnlimited = input.ReadBool();
            break;
          }
          case 50: {
            NextActionType = input.ReadString();
            break;
          }
          case 58: {
            TempId = input.ReadString();
            break;
          }
          case 64: {
            PollQuestionInstanceId = input.ReadUInt64();
            break;
          }
          case 74: {
            Message = input.ReadString();
            break;
          }
          case 82: {
            langMessages_.AddEntriesFrom(ref input, _map_langMessages_codec);
            break;
          }
          case 90: {
            loopActionOptions_.AddEntriesFrom(ref input, _repeated_loopActionOptions_codec);
            break;
          }
          case 98: {
            UserPollInstanceState = input.ReadString();
            break;
          }
          case 106: {
            resendMessages_.AddEntriesFrom(ref input, _map_resendMessages_codec);
            break;
          }
          case 114: {
            multiMatchMessages_.AddEntriesFrom(ref input, _map_multiMatchMessages_codec);
            break;
          }
          case 122: {
            exceedMaxMessages_.AddEntriesFrom(ref input, _map_exceedMaxMessages_codec);
            break;
          }
          case 130: {
            exceedMinMessages_.AddEntriesFrom(ref input, _map_exceedMinMessages_codec);
            break;
          }
          case 138: {
            nextActions_.AddEntriesFrom(ref input, _repeated_nextActions_codec);
            break;
          }
          case 146: {
            carrierTopups_.AddEntriesFrom(ref input, _repeated_carrierTopups_codec);
            break;
          }
          case 154: {
            if (successAction_ == null) {
              SuccessAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
            }
            input.ReadMessage(SuccessAction);
            break;
          }
          case 162: {
            if (failAction_ == null) {
              FailAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
            }
            input.ReadMessage(FailAction);
            break;
          }
          case 169: {
            TopupAmount = input.ReadDouble();
            break;
          }
          case 178: {
            Currency = input.ReadString();
            break;
          }
          case 186: {
            Culture = input.ReadString();
            break;
          }
          case 194: {
            Url = input.ReadString();
            break;
          }
          case 200: {
            IsEndPollMessage = input.ReadBool();
            break;
          }
          case 210: {
            oneReachTriggerFields_.AddEntriesFrom(ref input, _map_oneReachTriggerFields_codec);
            break;
          }
          case 218: {
            OneReachApiUrl = input.ReadString();
            break;
          }
          case 226: {
            AccountId = input.ReadString();
            break;
          }
          case 234: {
            ApiKey = input.ReadString();
            break;
          }
          case 240: {
            Optin = input.ReadBool();
            break;
          }
          case 250:
          case 248: {
            initiateUserPollIds_.AddEntriesFrom(ref input, _repeated_initiateUserPollIds_codec);
            break;
          }
          case 258:
          case 256: {
            initiateUserPollIntervalMins_.AddEntriesFrom(ref input, _repeated_initiateUserPollIntervalMins_codec);
            break;
          }
          case 266: {
            QuestionName = input.ReadString();
            break;
          }
          case 272: {
            MaxLoops = input.ReadInt64();
            break;
          }
          case 280: {
            Randomize = input.ReadBool();
            break;
          }
          case 288: {
            Id = input.ReadUInt64();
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
