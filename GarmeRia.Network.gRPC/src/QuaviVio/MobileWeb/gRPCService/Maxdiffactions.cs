#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class Maxdiffactions : pb::IMessage<Maxdiffactions>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<Maxdiffactions> _parser = new pb::MessageParser<Maxdiffactions>(() => new Maxdiffactions());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Maxdiffactions> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[16]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Maxdiffactions() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Maxdiffactions(Maxdiffactions other) : this() {
      attributes_ = other.attributes_.Clone();
      labelTexts_ = other.labelTexts_.Clone();
      style_ = other.style_;
      noOfAttributes_ = other.noOfAttributes_;
      noofCombinations_ = other.noofCombinations_;
      noOfItemsPerSet_ = other.noOfItemsPerSet_;
      noOfSetsPerRespondent_ = other.noOfSetsPerRespondent_;
      isOwnCombination_ = other.isOwnCombination_;
      ensureNoUserContradiction_ = other.ensureNoUserContradiction_;
      defaultAnswerLoops_ = other.defaultAnswerLoops_.Clone();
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
    public Maxdiffactions Clone() {
      return new Maxdiffactions(this);
    }

    /// <summary>Field number for the "Attributes" field.</summary>
    public const int AttributesFieldNumber = 1;
    private static readonly pb::FieldCodec<string> _repeated_attributes_codec
        = pb::FieldCodec.ForString(10);
    private readonly pbc::RepeatedField<string> attributes_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> Attributes {
      get { return attributes_; }
    }

    /// <summary>Field number for the "LabelTexts" field.</summary>
    public const int LabelTextsFieldNumber = 2;
    private static readonly pbc::MapField<string, string>.Codec _map_labelTexts_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 18);
    private readonly pbc::MapField<string, string> labelTexts_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> LabelTexts {
      get { return labelTexts_; }
    }

    /// <summary>Field number for the "Style" field.</summary>
    public const int StyleFieldNumber = 3;
    private string style_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Style {
      get { return style_; }
      set {
        style_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "NoOfAttributes" field.</summary>
    public const int NoOfAttributesFieldNumber = 4;
    private long noOfAttributes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long NoOfAttributes {
      get { return noOfAttributes_; }
      set {
        noOfAttributes_ = value;
      }
    }

    /// <summary>Field number for the "NoofCombinations" field.</summary>
    public const int NoofCombinationsFieldNumber = 5;
    private long noofCombinations_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long NoofCombinations {
      get { return noofCombinations_; }
      set {
        noofCombinations_ = value;
      }
    }

    /// <summary>Field number for the "NoOfItemsPerSet" field.</summary>
    public const int NoOfItemsPerSetFieldNumber = 6;
    private long noOfItemsPerSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long NoOfItemsPerSet {
      get { return noOfItemsPerSet_; }
      set {
        noOfItemsPerSet_ = value;
      }
    }

    /// <summary>Field number for the "NoOfSetsPerRespondent" field.</summary>
    public const int NoOfSetsPerRespondentFieldNumber = 7;
    private long noOfSetsPerRespondent_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long NoOfSetsPerRespondent {
      get { return noOfSetsPerRespondent_; }
      set {
        noOfSetsPerRespondent_ = value;
      }
    }

    /// <summary>Field number for the "IsOwnCombination" field.</summary>
    public const int IsOwnCombinationFieldNumber = 8;
    private bool isOwnCombination_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsOwnCombination {
      get { return isOwnCombination_; }
      set {
        isOwnCombination_ = value;
      }
    }

    /// <summary>Field number for the "EnsureNoUserContradiction" field.</summary>
    public const int EnsureNoUserContradictionFieldNumber = 9;
    private bool ensureNoUserContradiction_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool EnsureNoUserContradiction {
      get { return ensureNoUserContradiction_; }
      set {
        ensureNoUserContradiction_ = value;
      }
    }

    /// <summary>Field number for the "DefaultAnswerLoops" field.</summary>
    public const int DefaultAnswerLoopsFieldNumber = 10;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Defaultanswerloops> _repeated_defaultAnswerLoops_codec
        = pb::FieldCodec.ForMessage(82, global::QuaviVio.MobileWeb.gRPCService.Defaultanswerloops.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Defaultanswerloops> defaultAnswerLoops_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Defaultanswerloops>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Defaultanswerloops> DefaultAnswerLoops {
      get { return defaultAnswerLoops_; }
    }

    /// <summary>Field number for the "IntervalMin" field.</summary>
    public const int IntervalMinFieldNumber = 11;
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
    public const int MaxCompletesFieldNumber = 12;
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
    public const int UserDemographicFieldFieldNumber = 13;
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
    public const int UseMatchedValueFieldNumber = 14;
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
    public const int IsUnlimitedFieldNumber = 15;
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
    public const int NextActionTypeFieldNumber = 16;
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
    public const int TempIdFieldNumber = 17;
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
    public const int PollQuestionInstanceIdFieldNumber = 18;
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
    public const int MessageFieldNumber = 19;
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
    public const int LangMessagesFieldNumber = 20;
    private static readonly pbc::MapField<string, string>.Codec _map_langMessages_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 162);
    private readonly pbc::MapField<string, string> langMessages_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> LangMessages {
      get { return langMessages_; }
    }

    /// <summary>Field number for the "LoopActionOptions" field.</summary>
    public const int LoopActionOptionsFieldNumber = 21;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions> _repeated_loopActionOptions_codec
        = pb::FieldCodec.ForMessage(170, global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions> loopActionOptions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Loopactionoptions> LoopActionOptions {
      get { return loopActionOptions_; }
    }

    /// <summary>Field number for the "UserPollInstanceState" field.</summary>
    public const int UserPollInstanceStateFieldNumber = 22;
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
    public const int ResendMessagesFieldNumber = 23;
    private static readonly pbc::MapField<uint, string>.Codec _map_resendMessages_codec
        = new pbc::MapField<uint, string>.Codec(pb::FieldCodec.ForUInt32(8, 0), pb::FieldCodec.ForString(18, ""), 186);
    private readonly pbc::MapField<uint, string> resendMessages_ = new pbc::MapField<uint, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<uint, string> ResendMessages {
      get { return resendMessages_; }
    }

    /// <summary>Field number for the "MultiMatchMessages" field.</summary>
    public const int MultiMatchMessagesFieldNumber = 24;
    private static readonly pbc::MapField<uint, string>.Codec _map_multiMatchMessages_codec
        = new pbc::MapField<uint, string>.Codec(pb::FieldCodec.ForUInt32(8, 0), pb::FieldCodec.ForString(18, ""), 194);
    private readonly pbc::MapField<uint, string> multiMatchMessages_ = new pbc::MapField<uint, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<uint, string> MultiMatchMessages {
      get { return multiMatchMessages_; }
    }

    /// <summary>Field number for the "ExceedMaxMessages" field.</summary>
    public const int ExceedMaxMessagesFieldNumber = 25;
    private static readonly pbc::MapField<uint, string>.Codec _map_exceedMaxMessages_codec
        = new pbc::MapField<uint, string>.Codec(pb::FieldCodec.ForUInt32(8, 0), pb::FieldCodec.ForString(18, ""), 202);
    private readonly pbc::MapField<uint, string> exceedMaxMessages_ = new pbc::MapField<uint, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<uint, string> ExceedMaxMessages {
      get { return exceedMaxMessages_; }
    }

    /// <summary>Field number for the "ExceedMinMessages" field.</summary>
    public const int ExceedMinMessagesFieldNumber = 26;
    private static readonly pbc::MapField<uint, string>.Codec _map_exceedMinMessages_codec
        = new pbc::MapField<uint, string>.Codec(pb::FieldCodec.ForUInt32(8, 0), pb::FieldCodec.ForString(18, ""), 210);
    private readonly pbc::MapField<uint, string> exceedMinMessages_ = new pbc::MapField<uint, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<uint, string> ExceedMinMessages {
      get { return exceedMinMessages_; }
    }

    /// <summary>Field number for the "NextActions" field.</summary>
    public const int NextActionsFieldNumber = 27;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Nextaction> _repeated_nextActions_codec
        = pb::FieldCodec.ForMessage(218, global::QuaviVio.MobileWeb.gRPCService.Nextaction.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> nextActions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> NextActions {
      get { return nextActions_; }
    }

    /// <summary>Field number for the "CarrierTopups" field.</summary>
    public const int CarrierTopupsFieldNumber = 28;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Carriertopups> _repeated_carrierTopups_codec
        = pb::FieldCodec.ForMessage(226, global::QuaviVio.MobileWeb.gRPCService.Carriertopups.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Carriertopups> carrierTopups_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Carriertopups>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Carriertopups> CarrierTopups {
      get { return carrierTopups_; }
    }

    /// <summary>Field number for the "SuccessAction" field.</summary>
    public const int SuccessActionFieldNumber = 29;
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
    public const int FailActionFieldNumber = 30;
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
    public const int TopupAmountFieldNumber = 31;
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
    public const int CurrencyFieldNumber = 32;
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
    public const int CultureFieldNumber = 33;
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
    public const int UrlFieldNumber = 34;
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
    public const int IsEndPollMessageFieldNumber = 35;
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
    public const int OneReachTriggerFieldsFieldNumber = 36;
    private static readonly pbc::MapField<string, string>.Codec _map_oneReachTriggerFields_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 290);
    private readonly pbc::MapField<string, string> oneReachTriggerFields_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> OneReachTriggerFields {
      get { return oneReachTriggerFields_; }
    }

    /// <summary>Field number for the "OneReachApiUrl" field.</summary>
    public const int OneReachApiUrlFieldNumber = 37;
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
    public const int AccountIdFieldNumber = 38;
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
    public const int ApiKeyFieldNumber = 39;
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
    public const int OptinFieldNumber = 40;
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
    public const int InitiateUserPollIdsFieldNumber = 41;
    private static readonly pb::FieldCodec<ulong> _repeated_initiateUserPollIds_codec
        = pb::FieldCodec.ForUInt64(330);
    private readonly pbc::RepeatedField<ulong> initiateUserPollIds_ = new pbc::RepeatedField<ulong>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<ulong> InitiateUserPollIds {
      get { return initiateUserPollIds_; }
    }

    /// <summary>Field number for the "InitiateUserPollIntervalMins" field.</summary>
    public const int InitiateUserPollIntervalMinsFieldNumber = 42;
    private static readonly pb::FieldCodec<ulong> _repeated_initiateUserPollIntervalMins_codec
        = pb::FieldCodec.ForUInt64(338);
    private readonly pbc::RepeatedField<ulong> initiateUserPollIntervalMins_ = new pbc::RepeatedField<ulong>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<ulong> InitiateUserPollIntervalMins {
      get { return initiateUserPollIntervalMins_; }
    }

    /// <summary>Field number for the "QuestionName" field.</summary>
    public const int QuestionNameFieldNumber = 43;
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
    public const int MaxLoopsFieldNumber = 44;
    private ulong maxLoops_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong MaxLoops {
      get { return maxLoops_; }
      set {
        maxLoops_ = value;
      }
    }

    /// <summary>Field number for the "Randomize" field.</summary>
    public const int RandomizeFieldNumber = 45;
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
    public const int IdFieldNumber = 46;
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
      return Equals(other as Maxdiffactions);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Maxdiffactions other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if(!attributes_.Equals(other.attributes_)) return false;
      if (!LabelTexts.Equals(other.LabelTexts)) return false;
      if (Style != other.Style) return false;
      if (NoOfAttributes != other.NoOfAttributes) return false;
      if (NoofCombinations != other.NoofCombinations) return false;
      if (NoOfItemsPerSet != other.NoOfItemsPerSet) return false;
      if (NoOfSetsPerRespondent != other.NoOfSetsPerRespondent) return false;
      if (IsOwnCombination != other.IsOwnCombination) return false;
      if (EnsureNoUserContradiction != other.EnsureNoUserContradiction) return false;
      if(!defaultAnswerLoops_.Equals(other.defaultAnswerLoops_)) return false;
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
      hash ^= attributes_.GetHashCode();
      hash ^= LabelTexts.GetHashCode();
      if (Style.Length != 0) hash ^= Style.GetHashCode();
      if (NoOfAttributes != 0L) hash ^= NoOfAttributes.GetHashCode();
      if (NoofCombinations != 0L) hash ^= NoofCombinations.GetHashCode();
      if (NoOfItemsPerSet != 0L) hash ^= NoOfItemsPerSet.GetHashCode();
      if (NoOfSetsPerRespondent != 0L) hash ^= NoOfSetsPerRespondent.GetHashCode();
      if (IsOwnCombination != false) hash ^= IsOwnCombination.GetHashCode();
      if (EnsureNoUserContradiction != false) hash ^= EnsureNoUserContradiction.GetHashCode();
      hash ^= defaultAnswerLoops_.GetHashCode();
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
      if (MaxLoops != 0UL) hash ^= MaxLoops.GetHashCode();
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
      attributes_.WriteTo(output, _repeated_attributes_codec);
      labelTexts_.WriteTo(output, _map_labelTexts_codec);
      if (Style.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Style);
      }
      if (NoOfAttributes != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(NoOfAttributes);
      }
      if (NoofCombinations != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(NoofCombinations);
      }
      if (NoOfItemsPerSet != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(NoOfItemsPerSet);
      }
      if (NoOfSetsPerRespondent != 0L) {
        output.WriteRawTag(56);
        output.WriteInt64(NoOfSetsPerRespondent);
      }
      if (IsOwnCombination != false) {
        output.WriteRawTag(64);
        output.WriteBool(IsOwnCombination);
      }
      if (EnsureNoUserContradiction != false) {
        output.WriteRawTag(72);
        output.WriteBool(EnsureNoUserContradiction);
      }
      defaultAnswerLoops_.WriteTo(output, _repeated_defaultAnswerLoops_codec);
      if (IntervalMin != 0L) {
        output.WriteRawTag(88);
        output.WriteInt64(IntervalMin);
      }
      if (MaxCompletes != 0L) {
        output.WriteRawTag(96);
        output.WriteInt64(MaxCompletes);
      }
      if (UserDemographicField.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(UserDemographicField);
      }
      if (UseMatchedValue != false) {
        output.WriteRawTag(112);
        output.WriteBool(UseMatchedValue);
      }
      if (IsUnlimited != false) {
        output.WriteRawTag(120);
        output.WriteBool(IsUnlimited);
      }
      if (NextActionType.Length != 0) {
        output.WriteRawTag(130, 1);
        output.WriteString(NextActionType);
      }
      if (TempId.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(TempId);
      }
      if (PollQuestionInstanceId != 0UL) {
        output.WriteRawTag(144, 1);
        output.WriteUInt64(PollQuestionInstanceId);
      }
      if (Message.Length != 0) {
        output.WriteRawTag(154, 1);
        output.WriteString(Message);
      }
      langMessages_.WriteTo(output, _map_langMessages_codec);
      loopActionOptions_.WriteTo(output, _repeated_loopActionOptions_codec);
      if (UserPollInstanceState.Length != 0) {
        output.WriteRawTag(178, 1);
        output.WriteString(UserPollInstanceState);
      }
      resendMessages_.WriteTo(output, _map_resendMessages_codec);
      multiMatchMessages_.WriteTo(output, _map_multiMatchMessages_codec);
      exceedMaxMessages_.WriteTo(output, _map_exceedMaxMessages_codec);
      exceedMinMessages_.WriteTo(output, _map_exceedMinMessages_codec);
      nextActions_.WriteTo(output, _repeated_nextActions_codec);
      carrierTopups_.WriteTo(output, _repeated_carrierTopups_codec);
      if (successAction_ != null) {
        output.WriteRawTag(234, 1);
        output.WriteMessage(SuccessAction);
      }
      if (failAction_ != null) {
        output.WriteRawTag(242, 1);
        output.WriteMessage(FailAction);
      }
      if (TopupAmount != 0D) {
        output.WriteRawTag(249, 1);
        output.WriteDouble(TopupAmount);
      }
      if (Currency.Length != 0) {
        output.WriteRawTag(130, 2);
        output.WriteString(Currency);
      }
      if (Culture.Length != 0) {
        output.WriteRawTag(138, 2);
        output.WriteString(Culture);
      }
      if (Url.Length != 0) {
        output.WriteRawTag(146, 2);
        output.WriteString(Url);
      }
      if (IsEndPollMessage != false) {
        output.WriteRawTag(152, 2);
        output.WriteBool(IsEndPollMessage);
      }
      oneReachTriggerFields_.WriteTo(output, _map_oneReachTriggerFields_codec);
      if (OneReachApiUrl.Length != 0) {
        output.WriteRawTag(170, 2);
        output.WriteString(OneReachApiUrl);
      }
      if (AccountId.Length != 0) {
        output.WriteRawTag(178, 2);
        output.WriteString(AccountId);
      }
      if (ApiKey.Length != 0) {
        output.WriteRawTag(186, 2);
        output.WriteString(ApiKey);
      }
      if (Optin != false) {
        output.WriteRawTag(192, 2);
        output.WriteBool(Optin);
      }
      initiateUserPollIds_.WriteTo(output, _repeated_initiateUserPollIds_codec);
      initiateUserPollIntervalMins_.WriteTo(output, _repeated_initiateUserPollIntervalMins_codec);
      if (QuestionName.Length != 0) {
        output.WriteRawTag(218, 2);
        output.WriteString(QuestionName);
      }
      if (MaxLoops != 0UL) {
        output.WriteRawTag(224, 2);
        output.WriteUInt64(MaxLoops);
      }
      if (Randomize != false) {
        output.WriteRawTag(232, 2);
        output.WriteBool(Randomize);
      }
      if (Id != 0UL) {
        output.WriteRawTag(240, 2);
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
      attributes_.WriteTo(ref output, _repeated_attributes_codec);
      labelTexts_.WriteTo(ref output, _map_labelTexts_codec);
      if (Style.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Style);
      }
      if (NoOfAttributes != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(NoOfAttributes);
      }
      if (NoofCombinations != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(NoofCombinations);
      }
      if (NoOfItemsPerSet != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(NoOfItemsPerSet);
      }
      if (NoOfSetsPerRespondent != 0L) {
        output.WriteRawTag(56);
        output.WriteInt64(NoOfSetsPerRespondent);
      }
      if (IsOwnCombination != false) {
        output.WriteRawTag(64);
        output.WriteBool(IsOwnCombination);
      }
      if (EnsureNoUserContradiction != false) {
        output.WriteRawTag(72);
        output.WriteBool(EnsureNoUserContradiction);
      }
      defaultAnswerLoops_.WriteTo(ref output, _repeated_defaultAnswerLoops_codec);
      if (IntervalMin != 0L) {
        output.WriteRawTag(88);
        output.WriteInt64(IntervalMin);
      }
      if (MaxCompletes != 0L) {
        output.WriteRawTag(96);
        output.WriteInt64(MaxCompletes);
      }
      if (UserDemographicField.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(UserDemographicField);
      }
      if (UseMatchedValue != false) {
        output.WriteRawTag(112);
        output.WriteBool(UseMatchedValue);
      }
      if (IsUnlimited != false) {
        output.WriteRawTag(120);
        output.WriteBool(IsUnlimited);
      }
      if (NextActionType.Length != 0) {
        output.WriteRawTag(130, 1);
        output.WriteString(NextActionType);
      }
      if (TempId.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(TempId);
      }
      if (PollQuestionInstanceId != 0UL) {
        output.WriteRawTag(144, 1);
        output.WriteUInt64(PollQuestionInstanceId);
      }
      if (Message.Length != 0) {
        output.WriteRawTag(154, 1);
        output.WriteString(Message);
      }
      langMessages_.WriteTo(ref output, _map_langMessages_codec);
      loopActionOptions_.WriteTo(ref output, _repeated_loopActionOptions_codec);
      if (UserPollInstanceState.Length != 0) {
        output.WriteRawTag(178, 1);
        output.WriteString(UserPollInstanceState);
      }
      resendMessages_.WriteTo(ref output, _map_resendMessages_codec);
      multiMatchMessages_.WriteTo(ref output, _map_multiMatchMessages_codec);
      exceedMaxMessages_.WriteTo(ref output, _map_exceedMaxMessages_codec);
      exceedMinMessages_.WriteTo(ref output, _map_exceedMinMessages_codec);
      nextActions_.WriteTo(ref output, _repeated_nextActions_codec);
      carrierTopups_.WriteTo(ref output, _repeated_carrierTopups_codec);
      if (successAction_ != null) {
        output.WriteRawTag(234, 1);
        output.WriteMessage(SuccessAction);
      }
      if (failAction_ != null) {
        output.WriteRawTag(242, 1);
        output.WriteMessage(FailAction);
      }
      if (TopupAmount != 0D) {
        output.WriteRawTag(249, 1);
        output.WriteDouble(TopupAmount);
      }
      if (Currency.Length != 0) {
        output.WriteRawTag(130, 2);
        output.WriteString(Currency);
      }
      if (Culture.Length != 0) {
        output.WriteRawTag(138, 2);
        output.WriteString(Culture);
      }
      if (Url.Length != 0) {
        output.WriteRawTag(146, 2);
        output.WriteString(Url);
      }
      if (IsEndPollMessage != false) {
        output.WriteRawTag(152, 2);
        output.WriteBool(IsEndPollMessage);
      }
      oneReachTriggerFields_.WriteTo(ref output, _map_oneReachTriggerFields_codec);
      if (OneReachApiUrl.Length != 0) {
        output.WriteRawTag(170, 2);
        output.WriteString(OneReachApiUrl);
      }
      if (AccountId.Length != 0) {
        output.WriteRawTag(178, 2);
        output.WriteString(AccountId);
      }
      if (ApiKey.Length != 0) {
        output.WriteRawTag(186, 2);
        output.WriteString(ApiKey);
      }
      if (Optin != false) {
        output.WriteRawTag(192, 2);
        output.WriteBool(Optin);
      }
      initiateUserPollIds_.WriteTo(ref output, _repeated_initiateUserPollIds_codec);
      initiateUserPollIntervalMins_.WriteTo(ref output, _repeated_initiateUserPollIntervalMins_codec);
      if (QuestionName.Length != 0) {
        output.WriteRawTag(218, 2);
        output.WriteString(QuestionName);
      }
      if (MaxLoops != 0UL) {
        output.WriteRawTag(224, 2);
        output.WriteUInt64(MaxLoops);
      }
      if (Randomize != false) {
        output.WriteRawTag(232, 2);
        output.WriteBool(Randomize);
      }
      if (Id != 0UL) {
        output.WriteRawTag(240, 2);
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
      size += attributes_.CalculateSize(_repeated_attributes_codec);
      size += labelTexts_.CalculateSize(_map_labelTexts_codec);
      if (Style.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Style);
      }
      if (NoOfAttributes != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(NoOfAttributes);
      }
      if (NoofCombinations != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(NoofCombinations);
      }
      if (NoOfItemsPerSet != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(NoOfItemsPerSet);
      }
      if (NoOfSetsPerRespondent != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(NoOfSetsPerRespondent);
      }
      if (IsOwnCombination != false) {
        size += 1 + 1;
      }
      if (EnsureNoUserContradiction != false) {
        size += 1 + 1;
      }
      size += defaultAnswerLoops_.CalculateSize(_repeated_defaultAnswerLoops_codec);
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
        size += 2 + pb::CodedOutputStream.ComputeStringSize(NextActionType);
      }
      if (TempId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TempId);
      }
      if (PollQuestionInstanceId != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(PollQuestionInstanceId);
      }
      if (Message.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Message);
      }
      size += langMessages_.CalculateSize(_map_langMessages_codec);
      size += loopActionOptions_.CalculateSize(_repeated_loopActionOptions_codec);
      if (UserPollInstanceState.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(UserPollInstanceState);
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
      if (MaxLoops != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(MaxLoops);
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
    public void MergeFrom(Maxdiffactions other) {
      if (other == null) {
        return;
      }
      attributes_.Add(other.attributes_);
      labelTexts_.MergeFrom(other.labelTexts_);
      if (other.Style.Length != 0) {
        Style = other.Style;
      }
      if (other.NoOfAttributes != 0L) {
        NoOfAttributes = other.NoOfAttributes;
      }
      if (other.NoofCombinations != 0L) {
        NoofCombinations = other.NoofCombinations;
      }
      if (other.NoOfItemsPerSet != 0L) {
        NoOfItemsPerSet = other.NoOfItemsPerSet;
      }
      if (other.NoOfSetsPerRespondent != 0L) {
        NoOfSetsPerRespondent = other.NoOfSetsPerRespondent;
      }
      if (other.IsOwnCombination != false) {
        IsOwnCombination = other.IsOwnCombination;
      }
      if (other.EnsureNoUserContradiction != false) {
        EnsureNoUserContradiction = other.EnsureNoUserContradiction;
      }
      defaultAnswerLoops_.Add(other.defaultAnswerLoops_);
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
      if (other.MaxLoops != 0UL) {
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
          case 10: {
            attributes_.AddEntriesFrom(input, _repeated_attributes_codec);
            break;
          }
          case 18: {
            labelTexts_.AddEntriesFrom(input, _map_labelTexts_codec);
            break;
          }
          case 26: {
            Style = input.ReadString();
            break;
          }
          case 32: {
            NoOfAttributes = input.ReadInt64();
            break;
          }
          case 40: {
            NoofCombinations = input.ReadInt64();
            break;
          }
          case 48: {
            NoOfItemsPerSet = input.ReadInt64();
            break;
          }
          case 56: {
            NoOfSetsPerRespondent = input.ReadInt64();
            break;
          }
          case 64: {
            IsOwnCombination = input.ReadBool();
            break;
          }
          case 72: {
            EnsureNoUserContradiction = input.ReadBool();
            break;
          }
          case 82: {
            defaultAnswerLoops_.AddEntriesFrom(input, _repeated_defaultAnswerLoops_codec);
            break;
          }
          case 88: {
            IntervalMin = input.ReadInt64();
            break;
          }
          case 96: {
            MaxCompletes = input.ReadInt64();
            break;
          }
          case 106: {
            UserDemographicField = input.ReadString();
            break;
          }
          case 112: {
            UseMatchedValue = input.ReadBool();
            break;
          }
          case 120: {
            IsUnlimited = input.ReadBool();
            break;
          }
          case 130: {
            NextActionType = input.ReadString();
            break;
          }
          case 138: {
            TempId = input.ReadString();
            break;
          }
          case 144: {
            PollQuestionInstanceId = input.ReadUInt64();
            break;
          }
          case 154: {
            Message = input.ReadString();
            break;
          }
          case 162: {
            langMessages_.AddEntriesFrom(input, _map_langMessages_codec);
            break;
          }
          case 170: {
            loopActionOptions_.AddEntriesFrom(input, _repeated_loopActionOptions_codec);
            break;
          }
          case 178: {
            UserPollInstanceState = input.ReadString();
            break;
          }
          case 186: {
            resendMessages_.AddEntriesFrom(input, _map_resendMessages_codec);
            break;
          }
          case 194: {
            multiMatchMessages_.AddEntriesFrom(input, _map_multiMatchMessages_codec);
            break;
          }
          case 202: {
            exceedMaxMessages_.AddEntriesFrom(input, _map_exceedMaxMessages_codec);
            break;
          }
          case 210: {
            exceedMinMessages_.AddEntriesFrom(input, _map_exceedMinMessages_codec);
            break;
          }
          case 218: {
            nextActions_.AddEntriesFrom(input, _repeated_nextActions_codec);
            break;
          }
          case 226: {
            carrierTopups_.AddEntriesFrom(input, _repeated_carrierTopups_codec);
            break;
          }
          case 234: {
            if (successAction_ == null) {
              SuccessAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
            }
            input.ReadMessage(SuccessAction);
            break;
          }
          case 242: {
            if (failAction_ == null) {
              FailAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
            }
            input.ReadMessage(FailAction);
            break;
          }
          case 249: {
            TopupAmount = input.ReadDouble();
            break;
          }
          case 258: {
            Currency = input.ReadString();
            break;
          }
          case 266: {
            Culture = input.ReadString();
            break;
          }
          case 274: {
            Url = input.ReadString();
            break;
          }
          case 280: {
            IsEndPollMessage = input.ReadBool();
            break;
          }
          case 290: {
            oneReachTriggerFields_.AddEntriesFrom(input, _map_oneReachTriggerFields_codec);
            break;
          }
          case 298: {
            OneReachApiUrl = input.ReadString();
            break;
          }
          case 306: {
            AccountId = input.ReadString();
            break;
          }
          case 314: {
            ApiKey = input.ReadString();
            break;
          }
          case 320: {
            Optin = input.ReadBool();
            break;
          }
          case 330:
          case 328: {
            initiateUserPollIds_.AddEntriesFrom(input, _repeated_initiateUserPollIds_codec);
            break;
          }
          case 338:
          case 336: {
            initiateUserPollIntervalMins_.AddEntriesFrom(input, _repeated_initiateUserPollIntervalMins_codec);
            break;
          }
          case 346: {
            QuestionName = input.ReadString();
            break;
          }
          case 352: {
            MaxLoops = input.ReadUInt64();
            break;
          }
          case 360: {
            Randomize = input.ReadBool();
            break;
          }
          case 368: {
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
          case 10: {
            attributes_.AddEntriesFrom(ref input, _repeated_attributes_codec);
            break;
          }
          case 18: {
            labelTexts_.AddEntriesFrom(ref input, _map_labelTexts_codec);
            break;
          }
          case 26: {
            Style = input.ReadString();
            break;
          }
          case 32: {
            NoOfAttributes = input.ReadInt64();
            break;
          }
          case 40: {
            NoofCombinations = input.ReadInt64();
            break;
          }
          case 48: {
            NoOfItemsPerSet = input.ReadInt64();
            break;
          }
          case 56: {
            NoOfSetsPerRespondent = input.ReadInt64();
            break;
          }
          case 64: {
            IsOwnCombination = input.ReadBool();
            break;
          }
          case 72: {
            EnsureNoUserContradiction = input.ReadBool();
            break;
          }
          case 82: {
            defaultAnswerLoops_.AddEntriesFrom(ref input, _repeated_defaultAnswerLoops_codec);
            break;
          }
          case 88: {
            IntervalMin = input.ReadInt64();
            break;
          }
          case 96: {
            MaxCompletes = input.ReadInt64();
            break;
          }
          case 106: {
            UserDemographicField = input.ReadString();
            break;
          }
          case 112: {
            UseMatchedValue = input.ReadBool();
            break;
          }
          case 120: {
            IsUnlimited = input.ReadBool();
            break;
          }
          case 130: {
            NextActionType = input.ReadString();
            break;
          }
          case 138: {
            TempId = input.ReadString();
            break;
          }
          case 144: {
            PollQuestionInstanceId = input.ReadUInt64();
            break;
          }
          case 154: {
            Message = input.ReadString();
            break;
          }
          case 162: {
            langMessages_.AddEntriesFrom(ref input, _map_langMessages_codec);
            break;
          }
          case 170: {
            loopActionOptions_.AddEntriesFrom(ref input, _repeated_loopActionOptions_codec);
            break;
          }
          case 178: {
            UserPollInstanceState = input.ReadString();
            break;
          }
          case 186: {
            resendMessages_.AddEntriesFrom(ref input, _map_resendMessages_codec);
            break;
          }
          case 194: {
            multiMatchMessages_.AddEntriesFrom(ref input, _map_multiMatchMessages_codec);
            break;
          }
          case 202: {
            exceedMaxMessages_.AddEntriesFrom(ref input, _map_exceedMaxMessages_codec);
            break;
          }
          case 210: {
            exceedMinMessages_.AddEntriesFrom(ref input, _map_exceedMinMessages_codec);
            break;
          }
          case 218: {
            nextActions_.AddEntriesFrom(ref input, _repeated_nextActions_codec);
            break;
          }
          case 226: {
            carrierTopups_.AddEntriesFrom(ref input, _repeated_carrierTopups_codec);
            break;
          }
          case 234: {
            if (successAction_ == null) {
              SuccessAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
            }
            input.ReadMessage(SuccessAction);
            break;
          }
          case 242: {
            if (failAction_ == null) {
              FailAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
            }
            input.ReadMessage(FailAction);
            break;
          }
          case 249: {
            TopupAmount = input.ReadDouble();
            break;
          }
          case 258: {
            Currency = input.ReadString();
            break;
          }
          case 266: {
            Culture = input.ReadString();
            break;
          }
          case 274: {
            Url = input.ReadString();
            break;
          }
          case 280: {
            IsEndPollMessage = input.ReadBool();
            break;
          }
          case 290: {
            oneReachTriggerFields_.AddEntriesFrom(ref input, _map_oneReachTriggerFields_codec);
            break;
          }
          case 298: {
            OneReachApiUrl = input.ReadString();
            break;
          }
          case 306: {
            AccountId = input.ReadString();
            break;
          }
          case 314: {
            ApiKey = input.ReadString();
            break;
          }
          case 320: {
            Optin = input.ReadBool();
            break;
          }
          case 330:
          case 328: {
            initiateUserPollIds_.AddEntriesFrom(ref input, _repeated_initiateUserPollIds_codec);
            break;
          }
          case 338:
          case 336: {
            initiateUserPollIntervalMins_.AddEntriesFrom(ref input, _repeated_initiateUserPollIntervalMins_codec);
            break;
          }
          case 346: {
            QuestionName = input.ReadString();
            break;
          }
          case 352: {
            MaxLoops = input.ReadUInt64();
            break;
          }
          case 360: {
            Randomize = input.ReadBool();
            break;
          }
          case 368: {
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
