#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class PollDisposition : pb::IMessage<PollDisposition>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<PollDisposition> _parser = new pb::MessageParser<PollDisposition>(() => new PollDisposition());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<PollDisposition> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[21]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PollDisposition() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PollDisposition(PollDisposition other) : this() {
      id_ = other.id_;
      language_ = other.language_;
      pollId_ = other.pollId_;
      dispositionText_ = other.dispositionText_;
      pollState_ = other.pollState_;
      requireComment_ = other.requireComment_;
      demographicName_ = other.demographicName_;
      demographicValue_ = other.demographicValue_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PollDisposition Clone() {
      return new PollDisposition(this);
    }

    /// <summary>Field number for the "Id" field.</summary>
    public const int IdFieldNumber = 1;
    private ulong id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "Language" field.</summary>
    public const int LanguageFieldNumber = 2;
    private string language_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Language {
      get { return language_; }
      set {
        language_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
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

    /// <summary>Field number for the "DispositionText" field.</summary>
    public const int DispositionTextFieldNumber = 4;
    private string dispositionText_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string DispositionText {
      get { return dispositionText_; }
      set {
        dispositionText_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PollState" field.</summary>
    public const int PollStateFieldNumber = 5;
    private string pollState_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PollState {
      get { return pollState_; }
      set {
        pollState_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RequireComment" field.</summary>
    public const int RequireCommentFieldNumber = 6;
    private bool requireComment_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool RequireComment {
      get { return requireComment_; }
      set {
        requireComment_ = value;
      }
    }

    /// <summary>Field number for the "DemographicName" field.</summary>
    public const int DemographicNameFieldNumber = 7;
    private string demographicName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string DemographicName {
      get { return demographicName_; }
      set {
        demographicName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DemographicValue" field.</summary>
    public const int DemographicValueFieldNumber = 8;
    private string demographicValue_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string DemographicValue {
      get { return demographicValue_; }
      set {
        demographicValue_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as PollDisposition);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(PollDisposition other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Id != other.Id) return false;
      if (Language != other.Language) return false;
      if (PollId != other.PollId) return false;
      if (DispositionText != other.DispositionText) return false;
      if (PollState != other.PollState) return false;
      if (RequireComment != other.RequireComment) return false;
      if (DemographicName != other.DemographicName) return false;
      if (DemographicValue != other.DemographicValue) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (Id != 0UL) hash ^= Id.GetHashCode();
      if (Language.Length != 0) hash ^= Language.GetHashCode();
      if (PollId != 0UL) hash ^= PollId.GetHashCode();
      if (DispositionText.Length != 0) hash ^= DispositionText.GetHashCode();
      if (PollState.Length != 0) hash ^= PollState.GetHashCode();
      if (RequireComment != false) hash ^= RequireComment.GetHashCode();
      if (DemographicName.Length != 0) hash ^= DemographicName.GetHashCode();
      if (DemographicValue.Length != 0) hash ^= DemographicValue.GetHashCode();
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
      if (Id != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(Id);
      }
      if (Language.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Language);
      }
      if (PollId != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(PollId);
      }
      if (DispositionText.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(DispositionText);
      }
      if (PollState.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(PollState);
      }
      if (RequireComment != false) {
        output.WriteRawTag(48);
        output.WriteBool(RequireComment);
      }
      if (DemographicName.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(DemographicName);
      }
      if (DemographicValue.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(DemographicValue);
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
      if (Id != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(Id);
      }
      if (Language.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Language);
      }
      if (PollId != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(PollId);
      }
      if (DispositionText.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(DispositionText);
      }
      if (PollState.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(PollState);
      }
      if (RequireComment != false) {
        output.WriteRawTag(48);
        output.WriteBool(RequireComment);
      }
      if (DemographicName.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(DemographicName);
      }
      if (DemographicValue.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(DemographicValue);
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
      if (Id != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Id);
      }
      if (Language.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Language);
      }
      if (PollId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(PollId);
      }
      if (DispositionText.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DispositionText);
      }
      if (PollState.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PollState);
      }
      if (RequireComment != false) {
        size += 1 + 1;
      }
      if (DemographicName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DemographicName);
      }
      if (DemographicValue.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DemographicValue);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(PollDisposition other) {
      if (other == null) {
        return;
      }
      if (other.Id != 0UL) {
        Id = other.Id;
      }
      if (other.Language.Length != 0) {
        Language = other.Language;
      }
      if (other.PollId != 0UL) {
        PollId = other.PollId;
      }
      if (other.DispositionText.Length != 0) {
        DispositionText = other.DispositionText;
      }
      if (other.PollState.Length != 0) {
        PollState = other.PollState;
      }
      if (other.RequireComment != false) {
        RequireComment = other.RequireComment;
      }
      if (other.DemographicName.Length != 0) {
        DemographicName = other.DemographicName;
      }
      if (other.DemographicValue.Length != 0) {
        DemographicValue = other.DemographicValue;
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
            Id = input.ReadUInt64();
            break;
          }
          case 18: {
            Language = input.ReadString();
            break;
          }
          case 24: {
            PollId = input.ReadUInt64();
            break;
          }
          case 34: {
            DispositionText = input.ReadString();
            break;
          }
          case 42: {
            PollState = input.ReadString();
            break;
          }
          case 48: {
            RequireComment = input.ReadBool();
            break;
          }
          case 58: {
            DemographicName = input.ReadString();
            break;
          }
          case 66: {
            DemographicValue = input.ReadString();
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
            Id = input.ReadUInt64();
            break;
          }
          case 18: {
            Language = input.ReadString();
            break;
          }
          case 24: {
            PollId = input.ReadUInt64();
            break;
          }
          case 34: {
            DispositionText = input.ReadString();
            break;
          }
          case 42: {
            PollState = input.ReadString();
            break;
          }
          case 48: {
            RequireComment = input.ReadBool();
            break;
          }
          case 58: {
            DemographicName = input.ReadString();
            break;
          }
          case 66: {
            DemographicValue = input.ReadString();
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
