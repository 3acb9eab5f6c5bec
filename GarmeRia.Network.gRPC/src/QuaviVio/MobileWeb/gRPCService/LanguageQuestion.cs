#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class LanguageQuestion : pb::IMessage<LanguageQuestion>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<LanguageQuestion> _parser = new pb::MessageParser<LanguageQuestion>(() => new LanguageQuestion());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<LanguageQuestion> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[17]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LanguageQuestion() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LanguageQuestion(LanguageQuestion other) : this() {
      binaryAddress_ = other.binaryAddress_;
      binaryMetadata_ = other.binaryMetadata_.Clone();
      language_ = other.language_;
      questionText_ = other.questionText_;
      appQuestionText_ = other.appQuestionText_;
      computedQuestionText_ = other.computedQuestionText_;
      answers_ = other.answers_.Clone();
      defaultActions_ = other.defaultActions_.Clone();
      multiMatchActions_ = other.multiMatchActions_.Clone();
      exceedMaxActions_ = other.exceedMaxActions_.Clone();
      exceedMinActions_ = other.exceedMinActions_.Clone();
      runQuotaCheckActions_ = other.runQuotaCheckActions_.Clone();
      expiredActions_ = other.expiredActions_.Clone();
      loopActions_ = other.loopActions_.Clone();
      conjointActions_ = other.conjointActions_.Clone();
      maxdiffActions_ = other.maxdiffActions_.Clone();
      id_ = other.id_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public LanguageQuestion Clone() {
      return new LanguageQuestion(this);
    }

    /// <summary>Field number for the "BinaryAddress" field.</summary>
    public const int BinaryAddressFieldNumber = 1;
    private string binaryAddress_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string BinaryAddress {
      get { return binaryAddress_; }
      set {
        binaryAddress_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BinaryMetadata" field.</summary>
    public const int BinaryMetadataFieldNumber = 2;
    private static readonly pbc::MapField<string, string>.Codec _map_binaryMetadata_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 18);
    private readonly pbc::MapField<string, string> binaryMetadata_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> BinaryMetadata {
      get { return binaryMetadata_; }
    }

    /// <summary>Field number for the "Language" field.</summary>
    public const int LanguageFieldNumber = 3;
    private string language_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Language {
      get { return language_; }
      set {
        language_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "QuestionText" field.</summary>
    public const int QuestionTextFieldNumber = 4;
    private string questionText_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string QuestionText {
      get { return questionText_; }
      set {
        questionText_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AppQuestionText" field.</summary>
    public const int AppQuestionTextFieldNumber = 5;
    private string appQuestionText_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string AppQuestionText {
      get { return appQuestionText_; }
      set {
        appQuestionText_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ComputedQuestionText" field.</summary>
    public const int ComputedQuestionTextFieldNumber = 6;
    private string computedQuestionText_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ComputedQuestionText {
      get { return computedQuestionText_; }
      set {
        computedQuestionText_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Answers" field.</summary>
    public const int AnswersFieldNumber = 7;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Answers> _repeated_answers_codec
        = pb::FieldCodec.ForMessage(58, global::QuaviVio.MobileWeb.gRPCService.Answers.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Answers> answers_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Answers>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Answers> Answers {
      get { return answers_; }
    }

    /// <summary>Field number for the "DefaultActions" field.</summary>
    public const int DefaultActionsFieldNumber = 8;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Nextaction> _repeated_defaultActions_codec
        = pb::FieldCodec.ForMessage(66, global::QuaviVio.MobileWeb.gRPCService.Nextaction.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> defaultActions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> DefaultActions {
      get { return defaultActions_; }
    }

    /// <summary>Field number for the "MultiMatchActions" field.</summary>
    public const int MultiMatchActionsFieldNumber = 9;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Nextaction> _repeated_multiMatchActions_codec
        = pb::FieldCodec.ForMessage(74, global::QuaviVio.MobileWeb.gRPCService.Nextaction.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> multiMatchActions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> MultiMatchActions {
      get { return multiMatchActions_; }
    }

    /// <summary>Field number for the "ExceedMaxActions" field.</summary>
    public const int ExceedMaxActionsFieldNumber = 10;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Nextaction> _repeated_exceedMaxActions_codec
        = pb::FieldCodec.ForMessage(82, global::QuaviVio.MobileWeb.gRPCService.Nextaction.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> exceedMaxActions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> ExceedMaxActions {
      get { return exceedMaxActions_; }
    }

    /// <summary>Field number for the "ExceedMinActions" field.</summary>
    public const int ExceedMinActionsFieldNumber = 11;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Nextaction> _repeated_exceedMinActions_codec
        = pb::FieldCodec.ForMessage(90, global::QuaviVio.MobileWeb.gRPCService.Nextaction.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> exceedMinActions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> ExceedMinActions {
      get { return exceedMinActions_; }
    }

    /// <summary>Field number for the "RunQuotaCheckActions" field.</summary>
    public const int RunQuotaCheckActionsFieldNumber = 12;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Nextaction> _repeated_runQuotaCheckActions_codec
        = pb::FieldCodec.ForMessage(98, global::QuaviVio.MobileWeb.gRPCService.Nextaction.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> runQuotaCheckActions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> RunQuotaCheckActions {
      get { return runQuotaCheckActions_; }
    }

    /// <summary>Field number for the "ExpiredActions" field.</summary>
    public const int ExpiredActionsFieldNumber = 13;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Nextaction> _repeated_expiredActions_codec
        = pb::FieldCodec.ForMessage(106, global::QuaviVio.MobileWeb.gRPCService.Nextaction.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> expiredActions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> ExpiredActions {
      get { return expiredActions_; }
    }

    /// <summary>Field number for the "LoopActions" field.</summary>
    public const int LoopActionsFieldNumber = 14;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Nextaction> _repeated_loopActions_codec
        = pb::FieldCodec.ForMessage(114, global::QuaviVio.MobileWeb.gRPCService.Nextaction.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> loopActions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> LoopActions {
      get { return loopActions_; }
    }

    /// <summary>Field number for the "ConjointActions" field.</summary>
    public const int ConjointActionsFieldNumber = 15;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Conjointactions> _repeated_conjointActions_codec
        = pb::FieldCodec.ForMessage(122, global::QuaviVio.MobileWeb.gRPCService.Conjointactions.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Conjointactions> conjointActions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Conjointactions>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Conjointactions> ConjointActions {
      get { return conjointActions_; }
    }

    /// <summary>Field number for the "MaxdiffActions" field.</summary>
    public const int MaxdiffActionsFieldNumber = 16;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Maxdiffactions> _repeated_maxdiffActions_codec
        = pb::FieldCodec.ForMessage(130, global::QuaviVio.MobileWeb.gRPCService.Maxdiffactions.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Maxdiffactions> maxdiffActions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Maxdiffactions>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Maxdiffactions> MaxdiffActions {
      get { return maxdiffActions_; }
    }

    /// <summary>Field number for the "Id" field.</summary>
    public const int IdFieldNumber = 17;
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
      return Equals(other as LanguageQuestion);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(LanguageQuestion other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (BinaryAddress != other.BinaryAddress) return false;
      if (!BinaryMetadata.Equals(other.BinaryMetadata)) return false;
      if (Language != other.Language) return false;
      if (QuestionText != other.QuestionText) return false;
      if (AppQuestionText != other.AppQuestionText) return false;
      if (ComputedQuestionText != other.ComputedQuestionText) return false;
      if(!answers_.Equals(other.answers_)) return false;
      if(!defaultActions_.Equals(other.defaultActions_)) return false;
      if(!multiMatchActions_.Equals(other.multiMatchActions_)) return false;
      if(!exceedMaxActions_.Equals(other.exceedMaxActions_)) return false;
      if(!exceedMinActions_.Equals(other.exceedMinActions_)) return false;
      if(!runQuotaCheckActions_.Equals(other.runQuotaCheckActions_)) return false;
      if(!expiredActions_.Equals(other.expiredActions_)) return false;
      if(!loopActions_.Equals(other.loopActions_)) return false;
      if(!conjointActions_.Equals(other.conjointActions_)) return false;
      if(!maxdiffActions_.Equals(other.maxdiffActions_)) return false;
      if (Id != other.Id) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (BinaryAddress.Length != 0) hash ^= BinaryAddress.GetHashCode();
      hash ^= BinaryMetadata.GetHashCode();
      if (Language.Length != 0) hash ^= Language.GetHashCode();
      if (QuestionText.Length != 0) hash ^= QuestionText.GetHashCode();
      if (AppQuestionText.Length != 0) hash ^= AppQuestionText.GetHashCode();
      if (ComputedQuestionText.Length != 0) hash ^= ComputedQuestionText.GetHashCode();
      hash ^= answers_.GetHashCode();
      hash ^= defaultActions_.GetHashCode();
      hash ^= multiMatchActions_.GetHashCode();
      hash ^= exceedMaxActions_.GetHashCode();
      hash ^= exceedMinActions_.GetHashCode();
      hash ^= runQuotaCheckActions_.GetHashCode();
      hash ^= expiredActions_.GetHashCode();
      hash ^= loopActions_.GetHashCode();
      hash ^= conjointActions_.GetHashCode();
      hash ^= maxdiffActions_.GetHashCode();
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
      if (BinaryAddress.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(BinaryAddress);
      }
      binaryMetadata_.WriteTo(output, _map_binaryMetadata_codec);
      if (Language.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Language);
      }
      if (QuestionText.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(QuestionText);
      }
      if (AppQuestionText.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(AppQuestionText);
      }
      if (ComputedQuestionText.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(ComputedQuestionText);
      }
      answers_.WriteTo(output, _repeated_answers_codec);
      defaultActions_.WriteTo(output, _repeated_defaultActions_codec);
      multiMatchActions_.WriteTo(output, _repeated_multiMatchActions_codec);
      exceedMaxActions_.WriteTo(output, _repeated_exceedMaxActions_codec);
      exceedMinActions_.WriteTo(output, _repeated_exceedMinActions_codec);
      runQuotaCheckActions_.WriteTo(output, _repeated_runQuotaCheckActions_codec);
      expiredActions_.WriteTo(output, _repeated_expiredActions_codec);
      loopActions_.WriteTo(output, _repeated_loopActions_codec);
      conjointActions_.WriteTo(output, _repeated_conjointActions_codec);
      maxdiffActions_.WriteTo(output, _repeated_maxdiffActions_codec);
      if (Id != 0UL) {
        output.WriteRawTag(136, 1);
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
      if (BinaryAddress.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(BinaryAddress);
      }
      binaryMetadata_.WriteTo(ref output, _map_binaryMetadata_codec);
      if (Language.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Language);
      }
      if (QuestionText.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(QuestionText);
      }
      if (AppQuestionText.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(AppQuestionText);
      }
      if (ComputedQuestionText.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(ComputedQuestionText);
      }
      answers_.WriteTo(ref output, _repeated_answers_codec);
      defaultActions_.WriteTo(ref output, _repeated_defaultActions_codec);
      multiMatchActions_.WriteTo(ref output, _repeated_multiMatchActions_codec);
      exceedMaxActions_.WriteTo(ref output, _repeated_exceedMaxActions_codec);
      exceedMinActions_.WriteTo(ref output, _repeated_exceedMinActions_codec);
      runQuotaCheckActions_.WriteTo(ref output, _repeated_runQuotaCheckActions_codec);
      expiredActions_.WriteTo(ref output, _repeated_expiredActions_codec);
      loopActions_.WriteTo(ref output, _repeated_loopActions_codec);
      conjointActions_.WriteTo(ref output, _repeated_conjointActions_codec);
      maxdiffActions_.WriteTo(ref output, _repeated_maxdiffActions_codec);
      if (Id != 0UL) {
        output.WriteRawTag(136, 1);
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
      if (BinaryAddress.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BinaryAddress);
      }
      size += binaryMetadata_.CalculateSize(_map_binaryMetadata_codec);
      if (Language.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Language);
      }
      if (QuestionText.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(QuestionText);
      }
      if (AppQuestionText.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AppQuestionText);
      }
      if (ComputedQuestionText.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ComputedQuestionText);
      }
      size += answers_.CalculateSize(_repeated_answers_codec);
      size += defaultActions_.CalculateSize(_repeated_defaultActions_codec);
      size += multiMatchActions_.CalculateSize(_repeated_multiMatchActions_codec);
      size += exceedMaxActions_.CalculateSize(_repeated_exceedMaxActions_codec);
      size += exceedMinActions_.CalculateSize(_repeated_exceedMinActions_codec);
      size += runQuotaCheckActions_.CalculateSize(_repeated_runQuotaCheckActions_codec);
      size += expiredActions_.CalculateSize(_repeated_expiredActions_codec);
      size += loopActions_.CalculateSize(_repeated_loopActions_codec);
      size += conjointActions_.CalculateSize(_repeated_conjointActions_codec);
      size += maxdiffActions_.CalculateSize(_repeated_maxdiffActions_codec);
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
    public void MergeFrom(LanguageQuestion other) {
      if (other == null) {
        return;
      }
      if (other.BinaryAddress.Length != 0) {
        BinaryAddress = other.BinaryAddress;
      }
      binaryMetadata_.MergeFrom(other.binaryMetadata_);
      if (other.Language.Length != 0) {
        Language = other.Language;
      }
      if (other.QuestionText.Length != 0) {
        QuestionText = other.QuestionText;
      }
      if (other.AppQuestionText.Length != 0) {
        AppQuestionText = other.AppQuestionText;
      }
      if (other.ComputedQuestionText.Length != 0) {
        ComputedQuestionText = other.ComputedQuestionText;
      }
      answers_.Add(other.answers_);
      defaultActions_.Add(other.defaultActions_);
      multiMatchActions_.Add(other.multiMatchActions_);
      exceedMaxActions_.Add(other.exceedMaxActions_);
      exceedMinActions_.Add(other.exceedMinActions_);
      runQuotaCheckActions_.Add(other.runQuotaCheckActions_);
      expiredActions_.Add(other.expiredActions_);
      loopActions_.Add(other.loopActions_);
      conjointActions_.Add(other.conjointActions_);
      maxdiffActions_.Add(other.maxdiffActions_);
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
            BinaryAddress = input.ReadString();
            break;
          }
          case 18: {
            binaryMetadata_.AddEntriesFrom(input, _map_binaryMetadata_codec);
            break;
          }
          case 26: {
            Language = input.ReadString();
            break;
          }
          case 34: {
            QuestionText = input.ReadString();
            break;
          }
          case 42: {
            AppQuestionText = input.ReadString();
            break;
          }
          case 50: {
            ComputedQuestionText = input.ReadString();
            break;
          }
          case 58: {
            answers_.AddEntriesFrom(input, _repeated_answers_codec);
            break;
          }
          case 66: {
            defaultActions_.AddEntriesFrom(input, _repeated_defaultActions_codec);
            break;
          }
          case 74: {
            multiMatchActions_.AddEntriesFrom(input, _repeated_multiMatchActions_codec);
            break;
          }
          case 82: {
            exceedMaxActions_.AddEntriesFrom(input, _repeated_exceedMaxActions_codec);
            break;
          }
          case 90: {
            exceedMinActions_.AddEntriesFrom(input, _repeated_exceedMinActions_codec);
            break;
          }
          case 98: {
            runQuotaCheckActions_.AddEntriesFrom(input, _repeated_runQuotaCheckActions_codec);
            break;
          }
          case 106: {
            expiredActions_.AddEntriesFrom(input, _repeated_expiredActions_codec);
            break;
          }
          case 114: {
            loopActions_.AddEntriesFrom(input, _repeated_loopActions_codec);
            break;
          }
          case 122: {
            conjointActions_.AddEntriesFrom(input, _repeated_conjointActions_codec);
            break;
          }
          case 130: {
            maxdiffActions_.AddEntriesFrom(input, _repeated_maxdiffActions_codec);
            break;
          }
          case 136: {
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
            BinaryAddress = input.ReadString();
            break;
          }
          case 18: {
            binaryMetadata_.AddEntriesFrom(ref input, _map_binaryMetadata_codec);
            break;
          }
          case 26: {
            Language = input.ReadString();
            break;
          }
          case 34: {
            QuestionText = input.ReadString();
            break;
          }
          case 42: {
            AppQuestionText = input.ReadString();
            break;
          }
          case 50: {
            ComputedQuestionText = input.ReadString();
            break;
          }
          case 58: {
            answers_.AddEntriesFrom(ref input, _repeated_answers_codec);
            break;
          }
          case 66: {
            defaultActions_.AddEntriesFrom(ref input, _repeated_defaultActions_codec);
            break;
          }
          case 74: {
            multiMatchActions_.AddEntriesFrom(ref input, _repeated_multiMatchActions_codec);
            break;
          }
          case 82: {
            exceedMaxActions_.AddEntriesFrom(ref input, _repeated_exceedMaxActions_codec);
            break;
          }
          case 90: {
            exceedMinActions_.AddEntriesFrom(ref input, _repeated_exceedMinActions_codec);
            break;
          }
          case 98: {
            runQuotaCheckActions_.AddEntriesFrom(ref input, _repeated_runQuotaCheckActions_codec);
            break;
          }
          case 106: {
            expiredActions_.AddEntriesFrom(ref input, _repeated_expiredActions_codec);
            break;
          }
          case 114: {
            loopActions_.AddEntriesFrom(ref input, _repeated_loopActions_codec);
            break;
          }
          case 122: {
            conjointActions_.AddEntriesFrom(ref input, _repeated_conjointActions_codec);
            break;
          }
          case 130: {
            maxdiffActions_.AddEntriesFrom(ref input, _repeated_maxdiffActions_codec);
            break;
          }
          case 136: {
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
