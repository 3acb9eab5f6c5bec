#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class Answers : pb::IMessage<Answers>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<Answers> _parser = new pb::MessageParser<Answers>(() => new Answers());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Answers> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[11]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Answers() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Answers(Answers other) : this() {
      questionPathId_ = other.questionPathId_;
      discriminator_ = other.discriminator_;
      category_ = other.category_;
      demographicValue_ = other.demographicValue_;
      isAnchored_ = other.isAnchored_;
      isAnswered_ = other.isAnswered_;
      isExclude_ = other.isExclude_;
      evokeMatrixOption_ = other.evokeMatrixOption_;
      evokeMatrixOptionSelections_ = other.evokeMatrixOptionSelections_.Clone();
      evokeRestrictions_ = other.evokeRestrictions_.Clone();
      order_ = other.order_;
      answerType_ = other.answerType_;
      triggers_ = other.triggers_.Clone();
      triggerModels_ = other.triggerModels_.Clone();
      minimumValue_ = other.minimumValue_;
      maximumValue_ = other.maximumValue_;
      minLength_ = other.minLength_;
      maxLength_ = other.maxLength_;
      nextAction_ = other.nextAction_ != null ? other.nextAction_.Clone() : null;
      scriptRule_ = other.scriptRule_;
      isBeforeQuestion_ = other.isBeforeQuestion_;
      expressionRule_ = other.expressionRule_ != null ? other.expressionRule_.Clone() : null;
      resultCategory_ = other.resultCategory_;
      resultCode_ = other.resultCode_;
      questionName_ = other.questionName_;
      imageMetadata_ = other.imageMetadata_.Clone();
      ruleColumns_ = other.ruleColumns_.Clone();
      evokeRules_ = other.evokeRules_.Clone();
      pathType_ = other.pathType_;
      attributes_ = other.attributes_.Clone();
      metadata_ = other.metadata_.Clone();
      id_ = other.id_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Answers Clone() {
      return new Answers(this);
    }

    /// <summary>Field number for the "QuestionPathId" field.</summary>
    public const int QuestionPathIdFieldNumber = 1;
    private ulong questionPathId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong QuestionPathId {
      get { return questionPathId_; }
      set {
        questionPathId_ = value;
      }
    }

    /// <summary>Field number for the "Discriminator" field.</summary>
    public const int DiscriminatorFieldNumber = 2;
    private string discriminator_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Discriminator {
      get { return discriminator_; }
      set {
        discriminator_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Category" field.</summary>
    public const int CategoryFieldNumber = 3;
    private string category_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Category {
      get { return category_; }
      set {
        category_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DemographicValue" field.</summary>
    public const int DemographicValueFieldNumber = 4;
    private string demographicValue_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string DemographicValue {
      get { return demographicValue_; }
      set {
        demographicValue_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsAnchored" field.</summary>
    public const int IsAnchoredFieldNumber = 5;
    private bool isAnchored_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsAnchored {
      get { return isAnchored_; }
      set {
        isAnchored_ = value;
      }
    }

    /// <summary>Field number for the "IsAnswered" field.</summary>
    public const int IsAnsweredFieldNumber = 6;
    private bool isAnswered_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsAnswered {
      get { return isAnswered_; }
      set {
        isAnswered_ = value;
      }
    }

    /// <summary>Field number for the "IsExclude" field.</summary>
    public const int IsExcludeFieldNumber = 7;
    private bool isExclude_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsExclude {
      get { return isExclude_; }
      set {
        isExclude_ = value;
      }
    }

    /// <summary>Field number for the "EvokeMatrixOption" field.</summary>
    public const int EvokeMatrixOptionFieldNumber = 8;
    private string evokeMatrixOption_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string EvokeMatrixOption {
      get { return evokeMatrixOption_; }
      set {
        evokeMatrixOption_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EvokeMatrixOptionSelections" field.</summary>
    public const int EvokeMatrixOptionSelectionsFieldNumber = 9;
    private static readonly pb::FieldCodec<string> _repeated_evokeMatrixOptionSelections_codec
        = pb::FieldCodec.ForString(74);
    private readonly pbc::RepeatedField<string> evokeMatrixOptionSelections_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> EvokeMatrixOptionSelections {
      get { return evokeMatrixOptionSelections_; }
    }

    /// <summary>Field number for the "EvokeRestrictions" field.</summary>
    public const int EvokeRestrictionsFieldNumber = 10;
    private static readonly pb::FieldCodec<string> _repeated_evokeRestrictions_codec
        = pb::FieldCodec.ForString(82);
    private readonly pbc::RepeatedField<string> evokeRestrictions_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> EvokeRestrictions {
      get { return evokeRestrictions_; }
    }

    /// <summary>Field number for the "Order" field.</summary>
    public const int OrderFieldNumber = 11;
    private ulong order_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong Order {
      get { return order_; }
      set {
        order_ = value;
      }
    }

    /// <summary>Field number for the "AnswerType" field.</summary>
    public const int AnswerTypeFieldNumber = 12;
    private string answerType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string AnswerType {
      get { return answerType_; }
      set {
        answerType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Triggers" field.</summary>
    public const int TriggersFieldNumber = 13;
    private static readonly pb::FieldCodec<string> _repeated_triggers_codec
        = pb::FieldCodec.ForString(106);
    private readonly pbc::RepeatedField<string> triggers_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> Triggers {
      get { return triggers_; }
    }

    /// <summary>Field number for the "TriggerModels" field.</summary>
    public const int TriggerModelsFieldNumber = 14;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Triggermodels> _repeated_triggerModels_codec
        = pb::FieldCodec.ForMessage(114, global::QuaviVio.MobileWeb.gRPCService.Triggermodels.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Triggermodels> triggerModels_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Triggermodels>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Triggermodels> TriggerModels {
      get { return triggerModels_; }
    }

    /// <summary>Field number for the "MinimumValue" field.</summary>
    public const int MinimumValueFieldNumber = 15;
    private ulong minimumValue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong MinimumValue {
      get { return minimumValue_; }
      set {
        minimumValue_ = value;
      }
    }

    /// <summary>Field number for the "MaximumValue" field.</summary>
    public const int MaximumValueFieldNumber = 16;
    private ulong maximumValue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong MaximumValue {
      get { return maximumValue_; }
      set {
        maximumValue_ = value;
      }
    }

    /// <summary>Field number for the "MinLength" field.</summary>
    public const int MinLengthFieldNumber = 17;
    private ulong minLength_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong MinLength {
      get { return minLength_; }
      set {
        minLength_ = value;
      }
    }

    /// <summary>Field number for the "MaxLength" field.</summary>
    public const int MaxLengthFieldNumber = 18;
    private ulong maxLength_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong MaxLength {
      get { return maxLength_; }
      set {
        maxLength_ = value;
      }
    }

    /// <summary>Field number for the "NextAction" field.</summary>
    public const int NextActionFieldNumber = 19;
    private global::QuaviVio.MobileWeb.gRPCService.Nextaction nextAction_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::QuaviVio.MobileWeb.gRPCService.Nextaction NextAction {
      get { return nextAction_; }
      set {
        nextAction_ = value;
      }
    }

    /// <summary>Field number for the "ScriptRule" field.</summary>
    public const int ScriptRuleFieldNumber = 20;
    private string scriptRule_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ScriptRule {
      get { return scriptRule_; }
      set {
        scriptRule_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsBeforeQuestion" field.</summary>
    public const int IsBeforeQuestionFieldNumber = 21;
    private bool isBeforeQuestion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsBeforeQuestion {
      get { return isBeforeQuestion_; }
      set {
        isBeforeQuestion_ = value;
      }
    }

    /// <summary>Field number for the "ExpressionRule" field.</summary>
    public const int ExpressionRuleFieldNumber = 22;
    private global::QuaviVio.MobileWeb.gRPCService.Expressionrule expressionRule_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::QuaviVio.MobileWeb.gRPCService.Expressionrule ExpressionRule {
      get { return expressionRule_; }
      set {
        expressionRule_ = value;
      }
    }

    /// <summary>Field number for the "ResultCategory" field.</summary>
    public const int ResultCategoryFieldNumber = 23;
    private string resultCategory_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ResultCategory {
      get { return resultCategory_; }
      set {
        resultCategory_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ResultCode" field.</summary>
    public const int ResultCodeFieldNumber = 24;
    private string resultCode_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ResultCode {
      get { return resultCode_; }
      set {
        resultCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "QuestionName" field.</summary>
    public const int QuestionNameFieldNumber = 25;
    private string questionName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string QuestionName {
      get { return questionName_; }
      set {
        questionName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ImageMetadata" field.</summary>
    public const int ImageMetadataFieldNumber = 26;
    private static readonly pbc::MapField<string, string>.Codec _map_imageMetadata_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 210);
    private readonly pbc::MapField<string, string> imageMetadata_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> ImageMetadata {
      get { return imageMetadata_; }
    }

    /// <summary>Field number for the "RuleColumns" field.</summary>
    public const int RuleColumnsFieldNumber = 27;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Rulecolumns> _repeated_ruleColumns_codec
        = pb::FieldCodec.ForMessage(218, global::QuaviVio.MobileWeb.gRPCService.Rulecolumns.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Rulecolumns> ruleColumns_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Rulecolumns>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Rulecolumns> RuleColumns {
      get { return ruleColumns_; }
    }

    /// <summary>Field number for the "EvokeRules" field.</summary>
    public const int EvokeRulesFieldNumber = 28;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Evokerules> _repeated_evokeRules_codec
        = pb::FieldCodec.ForMessage(226, global::QuaviVio.MobileWeb.gRPCService.Evokerules.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Evokerules> evokeRules_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Evokerules>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Evokerules> EvokeRules {
      get { return evokeRules_; }
    }

    /// <summary>Field number for the "PathType" field.</summary>
    public const int PathTypeFieldNumber = 29;
    private string pathType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PathType {
      get { return pathType_; }
      set {
        pathType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Attributes" field.</summary>
    public const int AttributesFieldNumber = 30;
    private static readonly pb::FieldCodec<string> _repeated_attributes_codec
        = pb::FieldCodec.ForString(242);
    private readonly pbc::RepeatedField<string> attributes_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> Attributes {
      get { return attributes_; }
    }

    /// <summary>Field number for the "Metadata" field.</summary>
    public const int MetadataFieldNumber = 31;
    private static readonly pbc::MapField<string, string>.Codec _map_metadata_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 250);
    private readonly pbc::MapField<string, string> metadata_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> Metadata {
      get { return metadata_; }
    }

    /// <summary>Field number for the "Id" field.</summary>
    public const int IdFieldNumber = 32;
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
      return Equals(other as Answers);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Answers other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (QuestionPathId != other.QuestionPathId) return false;
      if (Discriminator != other.Discriminator) return false;
      if (Category != other.Category) return false;
      if (DemographicValue != other.DemographicValue) return false;
      if (IsAnchored != other.IsAnchored) return false;
      if (IsAnswered != other.IsAnswered) return false;
      if (IsExclude != other.IsExclude) return false;
      if (EvokeMatrixOption != other.EvokeMatrixOption) return false;
      if(!evokeMatrixOptionSelections_.Equals(other.evokeMatrixOptionSelections_)) return false;
      if(!evokeRestrictions_.Equals(other.evokeRestrictions_)) return false;
      if (Order != other.Order) return false;
      if (AnswerType != other.AnswerType) return false;
      if(!triggers_.Equals(other.triggers_)) return false;
      if(!triggerModels_.Equals(other.triggerModels_)) return false;
      if (MinimumValue != other.MinimumValue) return false;
      if (MaximumValue != other.MaximumValue) return false;
      if (MinLength != other.MinLength) return false;
      if (MaxLength != other.MaxLength) return false;
      if (!object.Equals(NextAction, other.NextAction)) return false;
      if (ScriptRule != other.ScriptRule) return false;
      if (IsBeforeQuestion != other.IsBeforeQuestion) return false;
      if (!object.Equals(ExpressionRule, other.ExpressionRule)) return false;
      if (ResultCategory != other.ResultCategory) return false;
      if (ResultCode != other.ResultCode) return false;
      if (QuestionName != other.QuestionName) return false;
      if (!ImageMetadata.Equals(other.ImageMetadata)) return false;
      if(!ruleColumns_.Equals(other.ruleColumns_)) return false;
      if(!evokeRules_.Equals(other.evokeRules_)) return false;
      if (PathType != other.PathType) return false;
      if(!attributes_.Equals(other.attributes_)) return false;
      if (!Metadata.Equals(other.Metadata)) return false;
      if (Id != other.Id) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (QuestionPathId != 0UL) hash ^= QuestionPathId.GetHashCode();
      if (Discriminator.Length != 0) hash ^= Discriminator.GetHashCode();
      if (Category.Length != 0) hash ^= Category.GetHashCode();
      if (DemographicValue.Length != 0) hash ^= DemographicValue.GetHashCode();
      if (IsAnchored != false) hash ^= IsAnchored.GetHashCode();
      if (IsAnswered != false) hash ^= IsAnswered.GetHashCode();
      if (IsExclude != false) hash ^= IsExclude.GetHashCode();
      if (EvokeMatrixOption.Length != 0) hash ^= EvokeMatrixOption.GetHashCode();
      hash ^= evokeMatrixOptionSelections_.GetHashCode();
      hash ^= evokeRestrictions_.GetHashCode();
      if (Order != 0UL) hash ^= Order.GetHashCode();
      if (AnswerType.Length != 0) hash ^= AnswerType.GetHashCode();
      hash ^= triggers_.GetHashCode();
      hash ^= triggerModels_.GetHashCode();
      if (MinimumValue != 0UL) hash ^= MinimumValue.GetHashCode();
      if (MaximumValue != 0UL) hash ^= MaximumValue.GetHashCode();
      if (MinLength != 0UL) hash ^= MinLength.GetHashCode();
      if (MaxLength != 0UL) hash ^= MaxLength.GetHashCode();
      if (nextAction_ != null) hash ^= NextAction.GetHashCode();
      if (ScriptRule.Length != 0) hash ^= ScriptRule.GetHashCode();
      if (IsBeforeQuestion != false) hash ^= IsBeforeQuestion.GetHashCode();
      if (expressionRule_ != null) hash ^= ExpressionRule.GetHashCode();
      if (ResultCategory.Length != 0) hash ^= ResultCategory.GetHashCode();
      if (ResultCode.Length != 0) hash ^= ResultCode.GetHashCode();
      if (QuestionName.Length != 0) hash ^= QuestionName.GetHashCode();
      hash ^= ImageMetadata.GetHashCode();
      hash ^= ruleColumns_.GetHashCode();
      hash ^= evokeRules_.GetHashCode();
      if (PathType.Length != 0) hash ^= PathType.GetHashCode();
      hash ^= attributes_.GetHashCode();
      hash ^= Metadata.GetHashCode();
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
      if (QuestionPathId != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(QuestionPathId);
      }
      if (Discriminator.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Discriminator);
      }
      if (Category.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Category);
      }
      if (DemographicValue.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(DemographicValue);
      }
      if (IsAnchored != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsAnchored);
      }
      if (IsAnswered != false) {
        output.WriteRawTag(48);
        output.WriteBool(IsAnswered);
      }
      if (IsExclude != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsExclude);
      }
      if (EvokeMatrixOption.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(EvokeMatrixOption);
      }
      evokeMatrixOptionSelections_.WriteTo(output, _repeated_evokeMatrixOptionSelections_codec);
      evokeRestrictions_.WriteTo(output, _repeated_evokeRestrictions_codec);
      if (Order != 0UL) {
        output.WriteRawTag(88);
        output.WriteUInt64(Order);
      }
      if (AnswerType.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(AnswerType);
      }
      triggers_.WriteTo(output, _repeated_triggers_codec);
      triggerModels_.WriteTo(output, _repeated_triggerModels_codec);
      if (MinimumValue != 0UL) {
        output.WriteRawTag(120);
        output.WriteUInt64(MinimumValue);
      }
      if (MaximumValue != 0UL) {
        output.WriteRawTag(128, 1);
        output.WriteUInt64(MaximumValue);
      }
      if (MinLength != 0UL) {
        output.WriteRawTag(136, 1);
        output.WriteUInt64(MinLength);
      }
      if (MaxLength != 0UL) {
        output.WriteRawTag(144, 1);
        output.WriteUInt64(MaxLength);
      }
      if (nextAction_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(NextAction);
      }
      if (ScriptRule.Length != 0) {
        output.WriteRawTag(162, 1);
        output.WriteString(ScriptRule);
      }
      if (IsBeforeQuestion != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(IsBeforeQuestion);
      }
      if (expressionRule_ != null) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(ExpressionRule);
      }
      if (ResultCategory.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(ResultCategory);
      }
      if (ResultCode.Length != 0) {
        output.WriteRawTag(194, 1);
        output.WriteString(ResultCode);
      }
      if (QuestionName.Length != 0) {
        output.WriteRawTag(202, 1);
        output.WriteString(QuestionName);
      }
      imageMetadata_.WriteTo(output, _map_imageMetadata_codec);
      ruleColumns_.WriteTo(output, _repeated_ruleColumns_codec);
      evokeRules_.WriteTo(output, _repeated_evokeRules_codec);
      if (PathType.Length != 0) {
        output.WriteRawTag(234, 1);
        output.WriteString(PathType);
      }
      attributes_.WriteTo(output, _repeated_attributes_codec);
      metadata_.WriteTo(output, _map_metadata_codec);
      if (Id != 0UL) {
        output.WriteRawTag(128, 2);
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
      if (QuestionPathId != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(QuestionPathId);
      }
      if (Discriminator.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Discriminator);
      }
      if (Category.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Category);
      }
      if (DemographicValue.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(DemographicValue);
      }
      if (IsAnchored != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsAnchored);
      }
      if (IsAnswered != false) {
        output.WriteRawTag(48);
        output.WriteBool(IsAnswered);
      }
      if (IsExclude != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsExclude);
      }
      if (EvokeMatrixOption.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(EvokeMatrixOption);
      }
      evokeMatrixOptionSelections_.WriteTo(ref output, _repeated_evokeMatrixOptionSelections_codec);
      evokeRestrictions_.WriteTo(ref output, _repeated_evokeRestrictions_codec);
      if (Order != 0UL) {
        output.WriteRawTag(88);
        output.WriteUInt64(Order);
      }
      if (AnswerType.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(AnswerType);
      }
      triggers_.WriteTo(ref output, _repeated_triggers_codec);
      triggerModels_.WriteTo(ref output, _repeated_triggerModels_codec);
      if (MinimumValue != 0UL) {
        output.WriteRawTag(120);
        output.WriteUInt64(MinimumValue);
      }
      if (MaximumValue != 0UL) {
        output.WriteRawTag(128, 1);
        output.WriteUInt64(MaximumValue);
      }
      if (MinLength != 0UL) {
        output.WriteRawTag(136, 1);
        output.WriteUInt64(MinLength);
      }
      if (MaxLength != 0UL) {
        output.WriteRawTag(144, 1);
        output.WriteUInt64(MaxLength);
      }
      if (nextAction_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(NextAction);
      }
      if (ScriptRule.Length != 0) {
        output.WriteRawTag(162, 1);
        output.WriteString(ScriptRule);
      }
      if (IsBeforeQuestion != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(IsBeforeQuestion);
      }
      if (expressionRule_ != null) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(ExpressionRule);
      }
      if (ResultCategory.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(ResultCategory);
      }
      if (ResultCode.Length != 0) {
        output.WriteRawTag(194, 1);
        output.WriteString(ResultCode);
      }
      if (QuestionName.Length != 0) {
        output.WriteRawTag(202, 1);
        output.WriteString(QuestionName);
      }
      imageMetadata_.WriteTo(ref output, _map_imageMetadata_codec);
      ruleColumns_.WriteTo(ref output, _repeated_ruleColumns_codec);
      evokeRules_.WriteTo(ref output, _repeated_evokeRules_codec);
      if (PathType.Length != 0) {
        output.WriteRawTag(234, 1);
        output.WriteString(PathType);
      }
      attributes_.WriteTo(ref output, _repeated_attributes_codec);
      metadata_.WriteTo(ref output, _map_metadata_codec);
      if (Id != 0UL) {
        output.WriteRawTag(128, 2);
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
      if (QuestionPathId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(QuestionPathId);
      }
      if (Discriminator.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Discriminator);
      }
      if (Category.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Category);
      }
      if (DemographicValue.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DemographicValue);
      }
      if (IsAnchored != false) {
        size += 1 + 1;
      }
      if (IsAnswered != false) {
        size += 1 + 1;
      }
      if (IsExclude != false) {
        size += 1 + 1;
      }
      if (EvokeMatrixOption.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EvokeMatrixOption);
      }
      size += evokeMatrixOptionSelections_.CalculateSize(_repeated_evokeMatrixOptionSelections_codec);
      size += evokeRestrictions_.CalculateSize(_repeated_evokeRestrictions_codec);
      if (Order != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Order);
      }
      if (AnswerType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AnswerType);
      }
      size += triggers_.CalculateSize(_repeated_triggers_codec);
      size += triggerModels_.CalculateSize(_repeated_triggerModels_codec);
      if (MinimumValue != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(MinimumValue);
      }
      if (MaximumValue != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(MaximumValue);
      }
      if (MinLength != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(MinLength);
      }
      if (MaxLength != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(MaxLength);
      }
      if (nextAction_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(NextAction);
      }
      if (ScriptRule.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ScriptRule);
      }
      if (IsBeforeQuestion != false) {
        size += 2 + 1;
      }
      if (expressionRule_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExpressionRule);
      }
      if (ResultCategory.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ResultCategory);
      }
      if (ResultCode.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ResultCode);
      }
      if (QuestionName.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(QuestionName);
      }
      size += imageMetadata_.CalculateSize(_map_imageMetadata_codec);
      size += ruleColumns_.CalculateSize(_repeated_ruleColumns_codec);
      size += evokeRules_.CalculateSize(_repeated_evokeRules_codec);
      if (PathType.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(PathType);
      }
      size += attributes_.CalculateSize(_repeated_attributes_codec);
      size += metadata_.CalculateSize(_map_metadata_codec);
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
    public void MergeFrom(Answers other) {
      if (other == null) {
        return;
      }
      if (other.QuestionPathId != 0UL) {
        QuestionPathId = other.QuestionPathId;
      }
      if (other.Discriminator.Length != 0) {
        Discriminator = other.Discriminator;
      }
      if (other.Category.Length != 0) {
        Category = other.Category;
      }
      if (other.DemographicValue.Length != 0) {
        DemographicValue = other.DemographicValue;
      }
      if (other.IsAnchored != false) {
        IsAnchored = other.IsAnchored;
      }
      if (other.IsAnswered != false) {
        IsAnswered = other.IsAnswered;
      }
      if (other.IsExclude != false) {
        IsExclude = other.IsExclude;
      }
      if (other.EvokeMatrixOption.Length != 0) {
        EvokeMatrixOption = other.EvokeMatrixOption;
      }
      evokeMatrixOptionSelections_.Add(other.evokeMatrixOptionSelections_);
      evokeRestrictions_.Add(other.evokeRestrictions_);
      if (other.Order != 0UL) {
        Order = other.Order;
      }
      if (other.AnswerType.Length != 0) {
        AnswerType = other.AnswerType;
      }
      triggers_.Add(other.triggers_);
      triggerModels_.Add(other.triggerModels_);
      if (other.MinimumValue != 0UL) {
        MinimumValue = other.MinimumValue;
      }
      if (other.MaximumValue != 0UL) {
        MaximumValue = other.MaximumValue;
      }
      if (other.MinLength != 0UL) {
        MinLength = other.MinLength;
      }
      if (other.MaxLength != 0UL) {
        MaxLength = other.MaxLength;
      }
      if (other.nextAction_ != null) {
        if (nextAction_ == null) {
          NextAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
        }
        NextAction.MergeFrom(other.NextAction);
      }
      if (other.ScriptRule.Length != 0) {
        ScriptRule = other.ScriptRule;
      }
      if (other.IsBeforeQuestion != false) {
        IsBeforeQuestion = other.IsBeforeQuestion;
      }
      if (other.expressionRule_ != null) {
        if (expressionRule_ == null) {
          ExpressionRule = new global::QuaviVio.MobileWeb.gRPCService.Expressionrule();
        }
        ExpressionRule.MergeFrom(other.ExpressionRule);
      }
      if (other.ResultCategory.Length != 0) {
        ResultCategory = other.ResultCategory;
      }
      if (other.ResultCode.Length != 0) {
        ResultCode = other.ResultCode;
      }
      if (other.QuestionName.Length != 0) {
        QuestionName = other.QuestionName;
      }
      imageMetadata_.MergeFrom(other.imageMetadata_);
      ruleColumns_.Add(other.ruleColumns_);
      evokeRules_.Add(other.evokeRules_);
      if (other.PathType.Length != 0) {
        PathType = other.PathType;
      }
      attributes_.Add(other.attributes_);
      metadata_.MergeFrom(other.metadata_);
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
            QuestionPathId = input.ReadUInt64();
            break;
          }
          case 18: {
            Discriminator = input.ReadString();
            break;
          }
          case 26: {
            Category = input.ReadString();
            break;
          }
          case 34: {
            DemographicValue = input.ReadString();
            break;
          }
          case 40: {
            IsAnchored = input.ReadBool();
            break;
          }
          case 48: {
            IsAnswered = input.ReadBool();
            break;
          }
          case 56: {
            IsExclude = input.ReadBool();
            break;
          }
          case 66: {
            EvokeMatrixOption = input.ReadString();
            break;
          }
          case 74: {
            evokeMatrixOptionSelections_.AddEntriesFrom(input, _repeated_evokeMatrixOptionSelections_codec);
            break;
          }
          case 82: {
            evokeRestrictions_.AddEntriesFrom(input, _repeated_evokeRestrictions_codec);
            break;
          }
          case 88: {
            Order = input.ReadUInt64();
            break;
          }
          case 98: {
            AnswerType = input.ReadString();
            break;
          }
          case 106: {
            triggers_.AddEntriesFrom(input, _repeated_triggers_codec);
            break;
          }
          case 114: {
            triggerModels_.AddEntriesFrom(input, _repeated_triggerModels_codec);
            break;
          }
          case 120: {
            MinimumValue = input.ReadUInt64();
            break;
          }
          case 128: {
            MaximumValue = input.ReadUInt64();
            break;
          }
          case 136: {
            MinLength = input.ReadUInt64();
            break;
          }
          case 144: {
            MaxLength = input.ReadUInt64();
            break;
          }
          case 154: {
            if (nextAction_ == null) {
              NextAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
            }
            input.ReadMessage(NextAction);
            break;
          }
          case 162: {
            ScriptRule = input.ReadString();
            break;
          }
          case 168: {
            IsBeforeQuestion = input.ReadBool();
            break;
          }
          case 178: {
            if (expressionRule_ == null) {
              ExpressionRule = new global::QuaviVio.MobileWeb.gRPCService.Expressionrule();
            }
            input.ReadMessage(ExpressionRule);
            break;
          }
          case 186: {
            ResultCategory = input.ReadString();
            break;
          }
          case 194: {
            ResultCode = input.ReadString();
            break;
          }
          case 202: {
            QuestionName = input.ReadString();
            break;
          }
          case 210: {
            imageMetadata_.AddEntriesFrom(input, _map_imageMetadata_codec);
            break;
          }
          case 218: {
            ruleColumns_.AddEntriesFrom(input, _repeated_ruleColumns_codec);
            break;
          }
          case 226: {
            evokeRules_.AddEntriesFrom(input, _repeated_evokeRules_codec);
            break;
          }
          case 234: {
            PathType = input.ReadString();
            break;
          }
          case 242: {
            attributes_.AddEntriesFrom(input, _repeated_attributes_codec);
            break;
          }
          case 250: {
            metadata_.AddEntriesFrom(input, _map_metadata_codec);
            break;
          }
          case 256: {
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
            QuestionPathId = input.ReadUInt64();
            break;
          }
          case 18: {
            Discriminator = input.ReadString();
            break;
          }
          case 26: {
            Category = input.ReadString();
            break;
          }
          case 34: {
            DemographicValue = input.ReadString();
            break;
          }
          case 40: {
            IsAnchored = input.ReadBool();
            break;
          }
          case 48: {
            IsAnswered = input.ReadBool();
            break;
          }
          case 56: {
            IsExclude = input.ReadBool();
            break;
          }
          case 66: {
            EvokeMatrixOption = input.ReadString();
            break;
          }
          case 74: {
            evokeMatrixOptionSelections_.AddEntriesFrom(ref input, _repeated_evokeMatrixOptionSelections_codec);
            break;
          }
          case 82: {
            evokeRestrictions_.AddEntriesFrom(ref input, _repeated_evokeRestrictions_codec);
            break;
          }
          case 88: {
            Order = input.ReadUInt64();
            break;
          }
          case 98: {
            AnswerType = input.ReadString();
            break;
          }
          case 106: {
            triggers_.AddEntriesFrom(ref input, _repeated_triggers_codec);
            break;
          }
          case 114: {
            triggerModels_.AddEntriesFrom(ref input, _repeated_triggerModels_codec);
            break;
          }
          case 120: {
            MinimumValue = input.ReadUInt64();
            break;
          }
          case 128: {
            MaximumValue = input.ReadUInt64();
            break;
          }
          case 136: {
            MinLength = input.ReadUInt64();
            break;
          }
          case 144: {
            MaxLength = input.ReadUInt64();
            break;
          }
          case 154: {
            if (nextAction_ == null) {
              NextAction = new global::QuaviVio.MobileWeb.gRPCService.Nextaction();
            }
            input.ReadMessage(NextAction);
            break;
          }
          case 162: {
            ScriptRule = input.ReadString();
            break;
          }
          case 168: {
            IsBeforeQuestion = input.ReadBool();
            break;
          }
          case 178: {
            if (expressionRule_ == null) {
              ExpressionRule = new global::QuaviVio.MobileWeb.gRPCService.Expressionrule();
            }
            input.ReadMessage(ExpressionRule);
            break;
          }
          case 186: {
            ResultCategory = input.ReadString();
            break;
          }
          case 194: {
            ResultCode = input.ReadString();
            break;
          }
          case 202: {
            QuestionName = input.ReadString();
            break;
          }
          case 210: {
            imageMetadata_.AddEntriesFrom(ref input, _map_imageMetadata_codec);
            break;
          }
          case 218: {
            ruleColumns_.AddEntriesFrom(ref input, _repeated_ruleColumns_codec);
            break;
          }
          case 226: {
            evokeRules_.AddEntriesFrom(ref input, _repeated_evokeRules_codec);
            break;
          }
          case 234: {
            PathType = input.ReadString();
            break;
          }
          case 242: {
            attributes_.AddEntriesFrom(ref input, _repeated_attributes_codec);
            break;
          }
          case 250: {
            metadata_.AddEntriesFrom(ref input, _map_metadata_codec);
            break;
          }
          case 256: {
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
