#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class Expressionrule : pb::IMessage<Expressionrule>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<Expressionrule> _parser = new pb::MessageParser<Expressionrule>(() => new Expressionrule());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Expressionrule> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[8]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Expressionrule() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Expressionrule(Expressionrule other) : this() {
      memberName_ = other.memberName_;
      operator_ = other.operator_;
      targetValue_ = other.targetValue_;
      rules_ = other.rules_.Clone();
      inputs_ = other.inputs_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Expressionrule Clone() {
      return new Expressionrule(this);
    }

    /// <summary>Field number for the "MemberName" field.</summary>
    public const int MemberNameFieldNumber = 1;
    private string memberName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string MemberName {
      get { return memberName_; }
      set {
        memberName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Operator" field.</summary>
    public const int OperatorFieldNumber = 2;
    private string operator_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Operator {
      get { return operator_; }
      set {
        operator_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TargetValue" field.</summary>
    public const int TargetValueFieldNumber = 3;
    private string targetValue_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string TargetValue {
      get { return targetValue_; }
      set {
        targetValue_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Rules" field.</summary>
    public const int RulesFieldNumber = 4;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Expressionrule> _repeated_rules_codec
        = pb::FieldCodec.ForMessage(34, global::QuaviVio.MobileWeb.gRPCService.Expressionrule.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Expressionrule> rules_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Expressionrule>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Expressionrule> Rules {
      get { return rules_; }
    }

    /// <summary>Field number for the "Inputs" field.</summary>
    public const int InputsFieldNumber = 5;
    private static readonly pb::FieldCodec<string> _repeated_inputs_codec
        = pb::FieldCodec.ForString(42);
    private readonly pbc::RepeatedField<string> inputs_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> Inputs {
      get { return inputs_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as Expressionrule);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Expressionrule other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MemberName != other.MemberName) return false;
      if (Operator != other.Operator) return false;
      if (TargetValue != other.TargetValue) return false;
      if(!rules_.Equals(other.rules_)) return false;
      if(!inputs_.Equals(other.inputs_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (MemberName.Length != 0) hash ^= MemberName.GetHashCode();
      if (Operator.Length != 0) hash ^= Operator.GetHashCode();
      if (TargetValue.Length != 0) hash ^= TargetValue.GetHashCode();
      hash ^= rules_.GetHashCode();
      hash ^= inputs_.GetHashCode();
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
      if (MemberName.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(MemberName);
      }
      if (Operator.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Operator);
      }
      if (TargetValue.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(TargetValue);
      }
      rules_.WriteTo(output, _repeated_rules_codec);
      inputs_.WriteTo(output, _repeated_inputs_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    #endif
    }

    #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (MemberName.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(MemberName);
      }
      if (Operator.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Operator);
      }
      if (TargetValue.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(TargetValue);
      }
      rules_.WriteTo(ref output, _repeated_rules_codec);
      inputs_.WriteTo(ref output, _repeated_inputs_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }
    #endif

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (MemberName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MemberName);
      }
      if (Operator.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Operator);
      }
      if (TargetValue.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetValue);
      }
      size += rules_.CalculateSize(_repeated_rules_codec);
      size += inputs_.CalculateSize(_repeated_inputs_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Expressionrule other) {
      if (other == null) {
        return;
      }
      if (other.MemberName.Length != 0) {
        MemberName = other.MemberName;
      }
      if (other.Operator.Length != 0) {
        Operator = other.Operator;
      }
      if (other.TargetValue.Length != 0) {
        TargetValue = other.TargetValue;
      }
      rules_.Add(other.rules_);
      inputs_.Add(other.inputs_);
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
            MemberName = input.ReadString();
            break;
          }
          case 18: {
            Operator = input.ReadString();
            break;
          }
          case 26: {
            TargetValue = input.ReadString();
            break;
          }
          case 34: {
            rules_.AddEntriesFrom(input, _repeated_rules_codec);
            break;
          }
          case 42: {
            inputs_.AddEntriesFrom(input, _repeated_inputs_codec);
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
            MemberName = input.ReadString();
            break;
          }
          case 18: {
            Operator = input.ReadString();
            break;
          }
          case 26: {
            TargetValue = input.ReadString();
            break;
          }
          case 34: {
            rules_.AddEntriesFrom(ref input, _repeated_rules_codec);
            break;
          }
          case 42: {
            inputs_.AddEntriesFrom(ref input, _repeated_inputs_codec);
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
