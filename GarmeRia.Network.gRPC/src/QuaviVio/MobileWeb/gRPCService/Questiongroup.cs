#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class Questiongroup : pb::IMessage<Questiongroup>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<Questiongroup> _parser = new pb::MessageParser<Questiongroup>(() => new Questiongroup());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Questiongroup> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Questiongroup() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Questiongroup(Questiongroup other) : this() {
      name_ = other.name_;
      tempId_ = other.tempId_;
      isRandomQuestions_ = other.isRandomQuestions_;
      isEvenDistribution_ = other.isEvenDistribution_;
      isAnchored_ = other.isAnchored_;
      isLoopMerge_ = other.isLoopMerge_;
      isSharedView_ = other.isSharedView_;
      order_ = other.order_;
      pollId_ = other.pollId_;
      loopActions_ = other.loopActions_.Clone();
      id_ = other.id_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Questiongroup Clone() {
      return new Questiongroup(this);
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 1;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TempId" field.</summary>
    public const int TempIdFieldNumber = 2;
    private string tempId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string TempId {
      get { return tempId_; }
      set {
        tempId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsRandomQuestions" field.</summary>
    public const int IsRandomQuestionsFieldNumber = 3;
    private bool isRandomQuestions_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsRandomQuestions {
      get { return isRandomQuestions_; }
      set {
        isRandomQuestions_ = value;
      }
    }

    /// <summary>Field number for the "IsEvenDistribution" field.</summary>
    public const int IsEvenDistributionFieldNumber = 4;
    private bool isEvenDistribution_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsEvenDistribution {
      get { return isEvenDistribution_; }
      set {
        isEvenDistribution_ = value;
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

    /// <summary>Field number for the "IsLoopMerge" field.</summary>
    public const int IsLoopMergeFieldNumber = 6;
    private bool isLoopMerge_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsLoopMerge {
      get { return isLoopMerge_; }
      set {
        isLoopMerge_ = value;
      }
    }

    /// <summary>Field number for the "IsSharedView" field.</summary>
    public const int IsSharedViewFieldNumber = 7;
    private bool isSharedView_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsSharedView {
      get { return isSharedView_; }
      set {
        isSharedView_ = value;
      }
    }

    /// <summary>Field number for the "Order" field.</summary>
    public const int OrderFieldNumber = 8;
    private ulong order_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong Order {
      get { return order_; }
      set {
        order_ = value;
      }
    }

    /// <summary>Field number for the "PollId" field.</summary>
    public const int PollIdFieldNumber = 9;
    private ulong pollId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong PollId {
      get { return pollId_; }
      set {
        pollId_ = value;
      }
    }

    /// <summary>Field number for the "LoopActions" field.</summary>
    public const int LoopActionsFieldNumber = 10;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Nextaction> _repeated_loopActions_codec
        = pb::FieldCodec.ForMessage(82, global::QuaviVio.MobileWeb.gRPCService.Nextaction.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> loopActions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Nextaction> LoopActions {
      get { return loopActions_; }
    }

    /// <summary>Field number for the "Id" field.</summary>
    public const int IdFieldNumber = 11;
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
      return Equals(other as Questiongroup);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Questiongroup other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Name != other.Name) return false;
      if (TempId != other.TempId) return false;
      if (IsRandomQuestions != other.IsRandomQuestions) return false;
      if (IsEvenDistribution != other.IsEvenDistribution) return false;
      if (IsAnchored != other.IsAnchored) return false;
      if (IsLoopMerge != other.IsLoopMerge) return false;
      if (IsSharedView != other.IsSharedView) return false;
      if (Order != other.Order) return false;
      if (PollId != other.PollId) return false;
      if(!loopActions_.Equals(other.loopActions_)) return false;
      if (Id != other.Id) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (TempId.Length != 0) hash ^= TempId.GetHashCode();
      if (IsRandomQuestions != false) hash ^= IsRandomQuestions.GetHashCode();
      if (IsEvenDistribution != false) hash ^= IsEvenDistribution.GetHashCode();
      if (IsAnchored != false) hash ^= IsAnchored.GetHashCode();
      if (IsLoopMerge != false) hash ^= IsLoopMerge.GetHashCode();
      if (IsSharedView != false) hash ^= IsSharedView.GetHashCode();
      if (Order != 0UL) hash ^= Order.GetHashCode();
      if (PollId != 0UL) hash ^= PollId.GetHashCode();
      hash ^= loopActions_.GetHashCode();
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
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (TempId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(TempId);
      }
      if (IsRandomQuestions != false) {
        output.WriteRawTag(24);
        output.WriteBool(IsRandomQuestions);
      }
      if (IsEvenDistribution != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsEvenDistribution);
      }
      if (IsAnchored != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsAnchored);
      }
      if (IsLoopMerge != false) {
        output.WriteRawTag(48);
        output.WriteBool(IsLoopMerge);
      }
      if (IsSharedView != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsSharedView);
      }
      if (Order != 0UL) {
        output.WriteRawTag(64);
        output.WriteUInt64(Order);
      }
      if (PollId != 0UL) {
        output.WriteRawTag(72);
        output.WriteUInt64(PollId);
      }
      loopActions_.WriteTo(output, _repeated_loopActions_codec);
      if (Id != 0UL) {
        output.WriteRawTag(88);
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
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (TempId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(TempId);
      }
      if (IsRandomQuestions != false) {
        output.WriteRawTag(24);
        output.WriteBool(IsRandomQuestions);
      }
      if (IsEvenDistribution != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsEvenDistribution);
      }
      if (IsAnchored != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsAnchored);
      }
      if (IsLoopMerge != false) {
        output.WriteRawTag(48);
        output.WriteBool(IsLoopMerge);
      }
      if (IsSharedView != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsSharedView);
      }
      if (Order != 0UL) {
        output.WriteRawTag(64);
        output.WriteUInt64(Order);
      }
      if (PollId != 0UL) {
        output.WriteRawTag(72);
        output.WriteUInt64(PollId);
      }
      loopActions_.WriteTo(ref output, _repeated_loopActions_codec);
      if (Id != 0UL) {
        output.WriteRawTag(88);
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
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (TempId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TempId);
      }
      if (IsRandomQuestions != false) {
        size += 1 + 1;
      }
      if (IsEvenDistribution != false) {
        size += 1 + 1;
      }
      if (IsAnchored != false) {
        size += 1 + 1;
      }
      if (IsLoopMerge != false) {
        size += 1 + 1;
      }
      if (IsSharedView != false) {
        size += 1 + 1;
      }
      if (Order != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Order);
      }
      if (PollId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(PollId);
      }
      size += loopActions_.CalculateSize(_repeated_loopActions_codec);
      if (Id != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Id);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Questiongroup other) {
      if (other == null) {
        return;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.TempId.Length != 0) {
        TempId = other.TempId;
      }
      if (other.IsRandomQuestions != false) {
        IsRandomQuestions = other.IsRandomQuestions;
      }
      if (other.IsEvenDistribution != false) {
        IsEvenDistribution = other.IsEvenDistribution;
      }
      if (other.IsAnchored != false) {
        IsAnchored = other.IsAnchored;
      }
      if (other.IsLoopMerge != false) {
        IsLoopMerge = other.IsLoopMerge;
      }
      if (other.IsSharedView != false) {
        IsSharedView = other.IsSharedView;
      }
      if (other.Order != 0UL) {
        Order = other.Order;
      }
      if (other.PollId != 0UL) {
        PollId = other.PollId;
      }
      loopActions_.Add(other.loopActions_);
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
            Name = input.ReadString();
            break;
          }
          case 18: {
            TempId = input.ReadString();
            break;
          }
          case 24: {
            IsRandomQuestions = input.ReadBool();
            break;
          }
          case 32: {
            IsEvenDistribution = input.ReadBool();
            break;
          }
          case 40: {
            IsAnchored = input.ReadBool();
            break;
          }
          case 48: {
            IsLoopMerge = input.ReadBool();
            break;
          }
          case 56: {
            IsSharedView = input.ReadBool();
            break;
          }
          case 64: {
            Order = input.ReadUInt64();
            break;
          }
          case 72: {
            PollId = input.ReadUInt64();
            break;
          }
          case 82: {
            loopActions_.AddEntriesFrom(input, _repeated_loopActions_codec);
            break;
          }
          case 88: {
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
            Name = input.ReadString();
            break;
          }
          case 18: {
            TempId = input.ReadString();
            break;
          }
          case 24: {
            IsRandomQuestions = input.ReadBool();
            break;
          }
          case 32: {
            IsEvenDistribution = input.ReadBool();
            break;
          }
          case 40: {
            IsAnchored = input.ReadBool();
            break;
          }
          case 48: {
            IsLoopMerge = input.ReadBool();
            break;
          }
          case 56: {
            IsSharedView = input.ReadBool();
            break;
          }
          case 64: {
            Order = input.ReadUInt64();
            break;
          }
          case 72: {
            PollId = input.ReadUInt64();
            break;
          }
          case 82: {
            loopActions_.AddEntriesFrom(ref input, _repeated_loopActions_codec);
            break;
          }
          case 88: {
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
