#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class Loopactionoptions : pb::IMessage<Loopactionoptions>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<Loopactionoptions> _parser = new pb::MessageParser<Loopactionoptions>(() => new Loopactionoptions());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Loopactionoptions> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Loopactionoptions() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Loopactionoptions(Loopactionoptions other) : this() {
      type_ = other.type_;
      questionFieldsType_ = other.questionFieldsType_;
      fields_ = other.fields_.Clone();
      order_ = other.order_;
      showMaxLoops_ = other.showMaxLoops_;
      randomizeLoopOrder_ = other.randomizeLoopOrder_;
      placeholderTag_ = other.placeholderTag_;
      maxLoops_ = other.maxLoops_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Loopactionoptions Clone() {
      return new Loopactionoptions(this);
    }

    /// <summary>Field number for the "Type" field.</summary>
    public const int TypeFieldNumber = 1;
    private string type_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Type {
      get { return type_; }
      set {
        type_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "QuestionFieldsType" field.</summary>
    public const int QuestionFieldsTypeFieldNumber = 2;
    private string questionFieldsType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string QuestionFieldsType {
      get { return questionFieldsType_; }
      set {
        questionFieldsType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Fields" field.</summary>
    public const int FieldsFieldNumber = 3;
    private static readonly pb::FieldCodec<string> _repeated_fields_codec
        = pb::FieldCodec.ForString(26);
    private readonly pbc::RepeatedField<string> fields_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> Fields {
      get { return fields_; }
    }

    /// <summary>Field number for the "Order" field.</summary>
    public const int OrderFieldNumber = 4;
    private ulong order_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong Order {
      get { return order_; }
      set {
        order_ = value;
      }
    }

    /// <summary>Field number for the "ShowMaxLoops" field.</summary>
    public const int ShowMaxLoopsFieldNumber = 5;
    private bool showMaxLoops_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool ShowMaxLoops {
      get { return showMaxLoops_; }
      set {
        showMaxLoops_ = value;
      }
    }

    /// <summary>Field number for the "RandomizeLoopOrder" field.</summary>
    public const int RandomizeLoopOrderFieldNumber = 6;
    private bool randomizeLoopOrder_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool RandomizeLoopOrder {
      get { return randomizeLoopOrder_; }
      set {
        randomizeLoopOrder_ = value;
      }
    }

    /// <summary>Field number for the "PlaceholderTag" field.</summary>
    public const int PlaceholderTagFieldNumber = 7;
    private string placeholderTag_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PlaceholderTag {
      get { return placeholderTag_; }
      set {
        placeholderTag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MaxLoops" field.</summary>
    public const int MaxLoopsFieldNumber = 8;
    private long maxLoops_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long MaxLoops {
      get { return maxLoops_; }
      set {
        maxLoops_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as Loopactionoptions);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Loopactionoptions other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Type != other.Type) return false;
      if (QuestionFieldsType != other.QuestionFieldsType) return false;
      if(!fields_.Equals(other.fields_)) return false;
      if (Order != other.Order) return false;
      if (ShowMaxLoops != other.ShowMaxLoops) return false;
      if (RandomizeLoopOrder != other.RandomizeLoopOrder) return false;
      if (PlaceholderTag != other.PlaceholderTag) return false;
      if (MaxLoops != other.MaxLoops) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (Type.Length != 0) hash ^= Type.GetHashCode();
      if (QuestionFieldsType.Length != 0) hash ^= QuestionFieldsType.GetHashCode();
      hash ^= fields_.GetHashCode();
      if (Order != 0UL) hash ^= Order.GetHashCode();
      if (ShowMaxLoops != false) hash ^= ShowMaxLoops.GetHashCode();
      if (RandomizeLoopOrder != false) hash ^= RandomizeLoopOrder.GetHashCode();
      if (PlaceholderTag.Length != 0) hash ^= PlaceholderTag.GetHashCode();
      if (MaxLoops != 0L) hash ^= MaxLoops.GetHashCode();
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
      if (Type.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Type);
      }
      if (QuestionFieldsType.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(QuestionFieldsType);
      }
      fields_.WriteTo(output, _repeated_fields_codec);
      if (Order != 0UL) {
        output.WriteRawTag(32);
        output.WriteUInt64(Order);
      }
      if (ShowMaxLoops != false) {
        output.WriteRawTag(40);
        output.WriteBool(ShowMaxLoops);
      }
      if (RandomizeLoopOrder != false) {
        output.WriteRawTag(48);
        output.WriteBool(RandomizeLoopOrder);
      }
      if (PlaceholderTag.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(PlaceholderTag);
      }
      if (MaxLoops != 0L) {
        output.WriteRawTag(64);
        output.WriteInt64(MaxLoops);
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
      if (Type.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Type);
      }
      if (QuestionFieldsType.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(QuestionFieldsType);
      }
      fields_.WriteTo(ref output, _repeated_fields_codec);
      if (Order != 0UL) {
        output.WriteRawTag(32);
        output.WriteUInt64(Order);
      }
      if (ShowMaxLoops != false) {
        output.WriteRawTag(40);
        output.WriteBool(ShowMaxLoops);
      }
      if (RandomizeLoopOrder != false) {
        output.WriteRawTag(48);
        output.WriteBool(RandomizeLoopOrder);
      }
      if (PlaceholderTag.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(PlaceholderTag);
      }
      if (MaxLoops != 0L) {
        output.WriteRawTag(64);
        output.WriteInt64(MaxLoops);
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
      if (Type.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Type);
      }
      if (QuestionFieldsType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(QuestionFieldsType);
      }
      size += fields_.CalculateSize(_repeated_fields_codec);
      if (Order != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Order);
      }
      if (ShowMaxLoops != false) {
        size += 1 + 1;
      }
      if (RandomizeLoopOrder != false) {
        size += 1 + 1;
      }
      if (PlaceholderTag.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PlaceholderTag);
      }
      if (MaxLoops != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(MaxLoops);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Loopactionoptions other) {
      if (other == null) {
        return;
      }
      if (other.Type.Length != 0) {
        Type = other.Type;
      }
      if (other.QuestionFieldsType.Length != 0) {
        QuestionFieldsType = other.QuestionFieldsType;
      }
      fields_.Add(other.fields_);
      if (other.Order != 0UL) {
        Order = other.Order;
      }
      if (other.ShowMaxLoops != false) {
        ShowMaxLoops = other.ShowMaxLoops;
      }
      if (other.RandomizeLoopOrder != false) {
        RandomizeLoopOrder = other.RandomizeLoopOrder;
      }
      if (other.PlaceholderTag.Length != 0) {
        PlaceholderTag = other.PlaceholderTag;
      }
      if (other.MaxLoops != 0L) {
        MaxLoops = other.MaxLoops;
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
            Type = input.ReadString();
            break;
          }
          case 18: {
            QuestionFieldsType = input.ReadString();
            break;
          }
          case 26: {
            fields_.AddEntriesFrom(input, _repeated_fields_codec);
            break;
          }
          case 32: {
            Order = input.ReadUInt64();
            break;
          }
          case 40: {
            ShowMaxLoops = input.ReadBool();
            break;
          }
          case 48: {
            RandomizeLoopOrder = input.ReadBool();
            break;
          }
          case 58: {
            PlaceholderTag = input.ReadString();
            break;
          }
          case 64: {
            MaxLoops = input.ReadInt64();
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
            Type = input.ReadString();
            break;
          }
          case 18: {
            QuestionFieldsType = input.ReadString();
            break;
          }
          case 26: {
            fields_.AddEntriesFrom(ref input, _repeated_fields_codec);
            break;
          }
          case 32: {
            Order = input.ReadUInt64();
            break;
          }
          case 40: {
            ShowMaxLoops = input.ReadBool();
            break;
          }
          case 48: {
            RandomizeLoopOrder = input.ReadBool();
            break;
          }
          case 58: {
            PlaceholderTag = input.ReadString();
            break;
          }
          case 64: {
            MaxLoops = input.ReadInt64();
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
