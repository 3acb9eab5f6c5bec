#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class Pollmessages : pb::IMessage<Pollmessages>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<Pollmessages> _parser = new pb::MessageParser<Pollmessages>(() => new Pollmessages());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Pollmessages> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Pollmessages() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Pollmessages(Pollmessages other) : this() {
      dynamicRecipientListId_ = other.dynamicRecipientListId_;
      messageText_ = other.messageText_;
      pollId_ = other.pollId_;
      pollMessageEvent_ = other.pollMessageEvent_;
      id_ = other.id_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Pollmessages Clone() {
      return new Pollmessages(this);
    }

    /// <summary>Field number for the "DynamicRecipientListId" field.</summary>
    public const int DynamicRecipientListIdFieldNumber = 1;
    private ulong dynamicRecipientListId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong DynamicRecipientListId {
      get { return dynamicRecipientListId_; }
      set {
        dynamicRecipientListId_ = value;
      }
    }

    /// <summary>Field number for the "MessageText" field.</summary>
    public const int MessageTextFieldNumber = 2;
    private string messageText_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string MessageText {
      get { return messageText_; }
      set {
        messageText_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PollId" field.</summary>
    public const int PollIdFieldNumber = 3;
    private ulong pollId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong PollId {
      get { return pollId_; }
      set {
        pollId_ = value;
      }
    }

    /// <summary>Field number for the "PollMessageEvent" field.</summary>
    public const int PollMessageEventFieldNumber = 4;
    private string pollMessageEvent_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PollMessageEvent {
      get { return pollMessageEvent_; }
      set {
        pollMessageEvent_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Id" field.</summary>
    public const int IdFieldNumber = 5;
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
      return Equals(other as Pollmessages);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Pollmessages other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (DynamicRecipientListId != other.DynamicRecipientListId) return false;
      if (MessageText != other.MessageText) return false;
      if (PollId != other.PollId) return false;
      if (PollMessageEvent != other.PollMessageEvent) return false;
      if (Id != other.Id) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (DynamicRecipientListId != 0UL) hash ^= DynamicRecipientListId.GetHashCode();
      if (MessageText.Length != 0) hash ^= MessageText.GetHashCode();
      if (PollId != 0UL) hash ^= PollId.GetHashCode();
      if (PollMessageEvent.Length != 0) hash ^= PollMessageEvent.GetHashCode();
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
      if (DynamicRecipientListId != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(DynamicRecipientListId);
      }
      if (MessageText.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(MessageText);
      }
      if (PollId != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(PollId);
      }
      if (PollMessageEvent.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(PollMessageEvent);
      }
      if (Id != 0UL) {
        output.WriteRawTag(40);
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
      if (DynamicRecipientListId != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(DynamicRecipientListId);
      }
      if (MessageText.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(MessageText);
      }
      if (PollId != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(PollId);
      }
      if (PollMessageEvent.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(PollMessageEvent);
      }
      if (Id != 0UL) {
        output.WriteRawTag(40);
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
      if (DynamicRecipientListId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(DynamicRecipientListId);
      }
      if (MessageText.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MessageText);
      }
      if (PollId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(PollId);
      }
      if (PollMessageEvent.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PollMessageEvent);
      }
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
    public void MergeFrom(Pollmessages other) {
      if (other == null) {
        return;
      }
      if (other.DynamicRecipientListId != 0UL) {
        DynamicRecipientListId = other.DynamicRecipientListId;
      }
      if (other.MessageText.Length != 0) {
        MessageText = other.MessageText;
      }
      if (other.PollId != 0UL) {
        PollId = other.PollId;
      }
      if (other.PollMessageEvent.Length != 0) {
        PollMessageEvent = other.PollMessageEvent;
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
            DynamicRecipientListId = input.ReadUInt64();
            break;
          }
          case 18: {
            MessageText = input.ReadString();
            break;
          }
          case 24: {
            PollId = input.ReadUInt64();
            break;
          }
          case 34: {
            PollMessageEvent = input.ReadString();
            break;
          }
          case 40: {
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
            DynamicRecipientListId = input.ReadUInt64();
            break;
          }
          case 18: {
            MessageText = input.ReadString();
            break;
          }
          case 24: {
            PollId = input.ReadUInt64();
            break;
          }
          case 34: {
            PollMessageEvent = input.ReadString();
            break;
          }
          case 40: {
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
