#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class Evokerules : pb::IMessage<Evokerules>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<Evokerules> _parser = new pb::MessageParser<Evokerules>(() => new Evokerules());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Evokerules> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[10]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Evokerules() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Evokerules(Evokerules other) : this() {
      isExclude_ = other.isExclude_;
      isAnswered_ = other.isAnswered_;
      questionName_ = other.questionName_;
      evokeMatrixOption_ = other.evokeMatrixOption_;
      evokeMatrixOptionSelections_ = other.evokeMatrixOptionSelections_.Clone();
      evokeRestrictions_ = other.evokeRestrictions_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Evokerules Clone() {
      return new Evokerules(this);
    }

    /// <summary>Field number for the "IsExclude" field.</summary>
    public const int IsExcludeFieldNumber = 1;
    private bool isExclude_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsExclude {
      get { return isExclude_; }
      set {
        isExclude_ = value;
      }
    }

    /// <summary>Field number for the "IsAnswered" field.</summary>
    public const int IsAnsweredFieldNumber = 2;
    private bool isAnswered_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsAnswered {
      get { return isAnswered_; }
      set {
        isAnswered_ = value;
      }
    }

    /// <summary>Field number for the "QuestionName" field.</summary>
    public const int QuestionNameFieldNumber = 3;
    private string questionName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string QuestionName {
      get { return questionName_; }
      set {
        questionName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EvokeMatrixOption" field.</summary>
    public const int EvokeMatrixOptionFieldNumber = 4;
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
    public const int EvokeMatrixOptionSelectionsFieldNumber = 5;
    private static readonly pb::FieldCodec<string> _repeated_evokeMatrixOptionSelections_codec
        = pb::FieldCodec.ForString(42);
    private readonly pbc::RepeatedField<string> evokeMatrixOptionSelections_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> EvokeMatrixOptionSelections {
      get { return evokeMatrixOptionSelections_; }
    }

    /// <summary>Field number for the "EvokeRestrictions" field.</summary>
    public const int EvokeRestrictionsFieldNumber = 6;
    private static readonly pb::FieldCodec<string> _repeated_evokeRestrictions_codec
        = pb::FieldCodec.ForString(50);
    private readonly pbc::RepeatedField<string> evokeRestrictions_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> EvokeRestrictions {
      get { return evokeRestrictions_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as Evokerules);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Evokerules other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (IsExclude != other.IsExclude) return false;
      if (IsAnswered != other.IsAnswered) return false;
      if (QuestionName != other.QuestionName) return false;
      if (EvokeMatrixOption != other.EvokeMatrixOption) return false;
      if(!evokeMatrixOptionSelections_.Equals(other.evokeMatrixOptionSelections_)) return false;
      if(!evokeRestrictions_.Equals(other.evokeRestrictions_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (IsExclude != false) hash ^= IsExclude.GetHashCode();
      if (IsAnswered != false) hash ^= IsAnswered.GetHashCode();
      if (QuestionName.Length != 0) hash ^= QuestionName.GetHashCode();
      if (EvokeMatrixOption.Length != 0) hash ^= EvokeMatrixOption.GetHashCode();
      hash ^= evokeMatrixOptionSelections_.GetHashCode();
      hash ^= evokeRestrictions_.GetHashCode();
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
      if (IsExclude != false) {
        output.WriteRawTag(8);
        output.WriteBool(IsExclude);
      }
      if (IsAnswered != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsAnswered);
      }
      if (QuestionName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(QuestionName);
      }
      if (EvokeMatrixOption.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(EvokeMatrixOption);
      }
      evokeMatrixOptionSelections_.WriteTo(output, _repeated_evokeMatrixOptionSelections_codec);
      evokeRestrictions_.WriteTo(output, _repeated_evokeRestrictions_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    #endif
    }

    #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (IsExclude != false) {
        output.WriteRawTag(8);
        output.WriteBool(IsExclude);
      }
      if (IsAnswered != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsAnswered);
      }
      if (QuestionName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(QuestionName);
      }
      if (EvokeMatrixOption.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(EvokeMatrixOption);
      }
      evokeMatrixOptionSelections_.WriteTo(ref output, _repeated_evokeMatrixOptionSelections_codec);
      evokeRestrictions_.WriteTo(ref output, _repeated_evokeRestrictions_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }
    #endif

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (IsExclude != false) {
        size += 1 + 1;
      }
      if (IsAnswered != false) {
        size += 1 + 1;
      }
      if (QuestionName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(QuestionName);
      }
      if (EvokeMatrixOption.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EvokeMatrixOption);
      }
      size += evokeMatrixOptionSelections_.CalculateSize(_repeated_evokeMatrixOptionSelections_codec);
      size += evokeRestrictions_.CalculateSize(_repeated_evokeRestrictions_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Evokerules other) {
      if (other == null) {
        return;
      }
      if (other.IsExclude != false) {
        IsExclude = other.IsExclude;
      }
      if (other.IsAnswered != false) {
        IsAnswered = other.IsAnswered;
      }
      if (other.QuestionName.Length != 0) {
        QuestionName = other.QuestionName;
      }
      if (other.EvokeMatrixOption.Length != 0) {
        EvokeMatrixOption = other.EvokeMatrixOption;
      }
      evokeMatrixOptionSelections_.Add(other.evokeMatrixOptionSelections_);
      evokeRestrictions_.Add(other.evokeRestrictions_);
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
            IsExclude = input.ReadBool();
            break;
          }
          case 16: {
            IsAnswered = input.ReadBool();
            break;
          }
          case 26: {
            QuestionName = input.ReadString();
            break;
          }
          case 34: {
            EvokeMatrixOption = input.ReadString();
            break;
          }
          case 42: {
            evokeMatrixOptionSelections_.AddEntriesFrom(input, _repeated_evokeMatrixOptionSelections_codec);
            break;
          }
          case 50: {
            evokeRestrictions_.AddEntriesFrom(input, _repeated_evokeRestrictions_codec);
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
            IsExclude = input.ReadBool();
            break;
          }
          case 16: {
            IsAnswered = input.ReadBool();
            break;
          }
          case 26: {
            QuestionName = input.ReadString();
            break;
          }
          case 34: {
            EvokeMatrixOption = input.ReadString();
            break;
          }
          case 42: {
            evokeMatrixOptionSelections_.AddEntriesFrom(ref input, _repeated_evokeMatrixOptionSelections_codec);
            break;
          }
          case 50: {
            evokeRestrictions_.AddEntriesFrom(ref input, _repeated_evokeRestrictions_codec);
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
