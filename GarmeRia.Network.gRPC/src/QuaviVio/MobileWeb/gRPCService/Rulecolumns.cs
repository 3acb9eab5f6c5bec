#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class Rulecolumns : pb::IMessage<Rulecolumns>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<Rulecolumns> _parser = new pb::MessageParser<Rulecolumns>(() => new Rulecolumns());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Rulecolumns> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[9]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Rulecolumns() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Rulecolumns(Rulecolumns other) : this() {
      column_ = other.column_;
      columnImageMetadata_ = other.columnImageMetadata_.Clone();
      order_ = other.order_;
      isAnchored_ = other.isAnchored_;
      resultColumn_ = other.resultColumn_;
      resultCodeColumn_ = other.resultCodeColumn_;
      isNone_ = other.isNone_;
      isOther_ = other.isOther_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Rulecolumns Clone() {
      return new Rulecolumns(this);
    }

    /// <summary>Field number for the "Column" field.</summary>
    public const int ColumnFieldNumber = 1;
    private string column_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Column {
      get { return column_; }
      set {
        column_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ColumnImageMetadata" field.</summary>
    public const int ColumnImageMetadataFieldNumber = 2;
    private static readonly pbc::MapField<string, string>.Codec _map_columnImageMetadata_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 18);
    private readonly pbc::MapField<string, string> columnImageMetadata_ = new pbc::MapField<string, string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> ColumnImageMetadata {
      get { return columnImageMetadata_; }
    }

    /// <summary>Field number for the "Order" field.</summary>
    public const int OrderFieldNumber = 3;
    private ulong order_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong Order {
      get { return order_; }
      set {
        order_ = value;
      }
    }

    /// <summary>Field number for the "IsAnchored" field.</summary>
    public const int IsAnchoredFieldNumber = 4;
    private bool isAnchored_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsAnchored {
      get { return isAnchored_; }
      set {
        isAnchored_ = value;
      }
    }

    /// <summary>Field number for the "ResultColumn" field.</summary>
    public const int ResultColumnFieldNumber = 5;
    private string resultColumn_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ResultColumn {
      get { return resultColumn_; }
      set {
        resultColumn_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ResultCodeColumn" field.</summary>
    public const int ResultCodeColumnFieldNumber = 6;
    private string resultCodeColumn_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ResultCodeColumn {
      get { return resultCodeColumn_; }
      set {
        resultCodeColumn_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsNone" field.</summary>
    public const int IsNoneFieldNumber = 7;
    private bool isNone_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsNone {
      get { return isNone_; }
      set {
        isNone_ = value;
      }
    }

    /// <summary>Field number for the "IsOther" field.</summary>
    public const int IsOtherFieldNumber = 8;
    private bool isOther_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsOther {
      get { return isOther_; }
      set {
        isOther_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as Rulecolumns);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Rulecolumns other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Column != other.Column) return false;
      if (!ColumnImageMetadata.Equals(other.ColumnImageMetadata)) return false;
      if (Order != other.Order) return false;
      if (IsAnchored != other.IsAnchored) return false;
      if (ResultColumn != other.ResultColumn) return false;
      if (ResultCodeColumn != other.ResultCodeColumn) return false;
      if (IsNone != other.IsNone) return false;
      if (IsOther != other.IsOther) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (Column.Length != 0) hash ^= Column.GetHashCode();
      hash ^= ColumnImageMetadata.GetHashCode();
      if (Order != 0UL) hash ^= Order.GetHashCode();
      if (IsAnchored != false) hash ^= IsAnchored.GetHashCode();
      if (ResultColumn.Length != 0) hash ^= ResultColumn.GetHashCode();
      if (ResultCodeColumn.Length != 0) hash ^= ResultCodeColumn.GetHashCode();
      if (IsNone != false) hash ^= IsNone.GetHashCode();
      if (IsOther != false) hash ^= IsOther.GetHashCode();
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
      if (Column.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Column);
      }
      columnImageMetadata_.WriteTo(output, _map_columnImageMetadata_codec);
      if (Order != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(Order);
      }
      if (IsAnchored != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsAnchored);
      }
      if (ResultColumn.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(ResultColumn);
      }
      if (ResultCodeColumn.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(ResultCodeColumn);
      }
      if (IsNone != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsNone);
      }
      if (IsOther != false) {
        output.WriteRawTag(64);
        output.WriteBool(IsOther);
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
      if (Column.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Column);
      }
      columnImageMetadata_.WriteTo(ref output, _map_columnImageMetadata_codec);
      if (Order != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(Order);
      }
      if (IsAnchored != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsAnchored);
      }
      if (ResultColumn.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(ResultColumn);
      }
      if (ResultCodeColumn.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(ResultCodeColumn);
      }
      if (IsNone != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsNone);
      }
      if (IsOther != false) {
        output.WriteRawTag(64);
        output.WriteBool(IsOther);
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
      if (Column.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Column);
      }
      size += columnImageMetadata_.CalculateSize(_map_columnImageMetadata_codec);
      if (Order != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Order);
      }
      if (IsAnchored != false) {
        size += 1 + 1;
      }
      if (ResultColumn.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ResultColumn);
      }
      if (ResultCodeColumn.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ResultCodeColumn);
      }
      if (IsNone != false) {
        size += 1 + 1;
      }
      if (IsOther != false) {
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Rulecolumns other) {
      if (other == null) {
        return;
      }
      if (other.Column.Length != 0) {
        Column = other.Column;
      }
      columnImageMetadata_.MergeFrom(other.columnImageMetadata_);
      if (other.Order != 0UL) {
        Order = other.Order;
      }
      if (other.IsAnchored != false) {
        IsAnchored = other.IsAnchored;
      }
      if (other.ResultColumn.Length != 0) {
        ResultColumn = other.ResultColumn;
      }
      if (other.ResultCodeColumn.Length != 0) {
        ResultCodeColumn = other.ResultCodeColumn;
      }
      if (other.IsNone != false) {
        IsNone = other.IsNone;
      }
      if (other.IsOther != false) {
        IsOther = other.IsOther;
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
            Column = input.ReadString();
            break;
          }
          case 18: {
            columnImageMetadata_.AddEntriesFrom(input, _map_columnImageMetadata_codec);
            break;
          }
          case 24: {
            Order = input.ReadUInt64();
            break;
          }
          case 32: {
            IsAnchored = input.ReadBool();
            break;
          }
          case 42: {
            ResultColumn = input.ReadString();
            break;
          }
          case 50: {
            ResultCodeColumn = input.ReadString();
            break;
          }
          case 56: {
            IsNone = input.ReadBool();
            break;
          }
          case 64: {
            IsOther = input.ReadBool();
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
            Column = input.ReadString();
            break;
          }
          case 18: {
            columnImageMetadata_.AddEntriesFrom(ref input, _map_columnImageMetadata_codec);
            break;
          }
          case 24: {
            Order = input.ReadUInt64();
            break;
          }
          case 32: {
            IsAnchored = input.ReadBool();
            break;
          }
          case 42: {
            ResultColumn = input.ReadString();
            break;
          }
          case 50: {
            ResultCodeColumn = input.ReadString();
            break;
          }
          case 56: {
            IsNone = input.ReadBool();
            break;
          }
          case 64: {
            IsOther = input.ReadBool();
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
