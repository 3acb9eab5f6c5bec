#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class Attributes : pb::IMessage<Attributes>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<Attributes> _parser = new pb::MessageParser<Attributes>(() => new Attributes());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Attributes> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[12]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Attributes() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Attributes(Attributes other) : this() {
      order_ = other.order_;
      attributeType_ = other.attributeType_;
      attributeName_ = other.attributeName_;
      levels_ = other.levels_.Clone();
      randomizeLevelsOrder_ = other.randomizeLevelsOrder_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Attributes Clone() {
      return new Attributes(this);
    }

    /// <summary>Field number for the "Order" field.</summary>
    public const int OrderFieldNumber = 1;
    private ulong order_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong Order {
      get { return order_; }
      set {
        order_ = value;
      }
    }

    /// <summary>Field number for the "AttributeType" field.</summary>
    public const int AttributeTypeFieldNumber = 2;
    private string attributeType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string AttributeType {
      get { return attributeType_; }
      set {
        attributeType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AttributeName" field.</summary>
    public const int AttributeNameFieldNumber = 3;
    private string attributeName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string AttributeName {
      get { return attributeName_; }
      set {
        attributeName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Levels" field.</summary>
    public const int LevelsFieldNumber = 4;
    private static readonly pb::FieldCodec<string> _repeated_levels_codec
        = pb::FieldCodec.ForString(34);
    private readonly pbc::RepeatedField<string> levels_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> Levels {
      get { return levels_; }
    }

    /// <summary>Field number for the "RandomizeLevelsOrder" field.</summary>
    public const int RandomizeLevelsOrderFieldNumber = 5;
    private bool randomizeLevelsOrder_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool RandomizeLevelsOrder {
      get { return randomizeLevelsOrder_; }
      set {
        randomizeLevelsOrder_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as Attributes);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Attributes other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Order != other.Order) return false;
      if (AttributeType != other.AttributeType) return false;
      if (AttributeName != other.AttributeName) return false;
      if(!levels_.Equals(other.levels_)) return false;
      if (RandomizeLevelsOrder != other.RandomizeLevelsOrder) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (Order != 0UL) hash ^= Order.GetHashCode();
      if (AttributeType.Length != 0) hash ^= AttributeType.GetHashCode();
      if (AttributeName.Length != 0) hash ^= AttributeName.GetHashCode();
      hash ^= levels_.GetHashCode();
      if (RandomizeLevelsOrder != false) hash ^= RandomizeLevelsOrder.GetHashCode();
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
      if (Order != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(Order);
      }
      if (AttributeType.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(AttributeType);
      }
      if (AttributeName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(AttributeName);
      }
      levels_.WriteTo(output, _repeated_levels_codec);
      if (RandomizeLevelsOrder != false) {
        output.WriteRawTag(40);
        output.WriteBool(RandomizeLevelsOrder);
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
      if (Order != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(Order);
      }
      if (AttributeType.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(AttributeType);
      }
      if (AttributeName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(AttributeName);
      }
      levels_.WriteTo(ref output, _repeated_levels_codec);
      if (RandomizeLevelsOrder != false) {
        output.WriteRawTag(40);
        output.WriteBool(RandomizeLevelsOrder);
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
      if (Order != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Order);
      }
      if (AttributeType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AttributeType);
      }
      if (AttributeName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AttributeName);
      }
      size += levels_.CalculateSize(_repeated_levels_codec);
      if (RandomizeLevelsOrder != false) {
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Attributes other) {
      if (other == null) {
        return;
      }
      if (other.Order != 0UL) {
        Order = other.Order;
      }
      if (other.AttributeType.Length != 0) {
        AttributeType = other.AttributeType;
      }
      if (other.AttributeName.Length != 0) {
        AttributeName = other.AttributeName;
      }
      levels_.Add(other.levels_);
      if (other.RandomizeLevelsOrder != false) {
        RandomizeLevelsOrder = other.RandomizeLevelsOrder;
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
            Order = input.ReadUInt64();
            break;
          }
          case 18: {
            AttributeType = input.ReadString();
            break;
          }
          case 26: {
            AttributeName = input.ReadString();
            break;
          }
          case 34: {
            levels_.AddEntriesFrom(input, _repeated_levels_codec);
            break;
          }
          case 40: {
            RandomizeLevelsOrder = input.ReadBool();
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
            Order = input.ReadUInt64();
            break;
          }
          case 18: {
            AttributeType = input.ReadString();
            break;
          }
          case 26: {
            AttributeName = input.ReadString();
            break;
          }
          case 34: {
            levels_.AddEntriesFrom(ref input, _repeated_levels_codec);
            break;
          }
          case 40: {
            RandomizeLevelsOrder = input.ReadBool();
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
