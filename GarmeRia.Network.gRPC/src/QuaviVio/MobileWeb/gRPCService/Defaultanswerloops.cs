#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class Defaultanswerloops : pb::IMessage<Defaultanswerloops>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<Defaultanswerloops> _parser = new pb::MessageParser<Defaultanswerloops>(() => new Defaultanswerloops());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Defaultanswerloops> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[14]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Defaultanswerloops() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Defaultanswerloops(Defaultanswerloops other) : this() {
      orderBy_ = other.orderBy_;
      answersJson_ = other.answersJson_;
      answers_ = other.answers_.Clone();
      setName_ = other.setName_;
      state_ = other.state_;
      languageQuestionId_ = other.languageQuestionId_;
      userPollStateId_ = other.userPollStateId_;
      userResponseId_ = other.userResponseId_;
      loopId_ = other.loopId_;
      id_ = other.id_;
      createdDate_ = other.createdDate_;
      version_ = other.version_;
      guid_ = other.guid_;
      modifiedDate_ = other.modifiedDate_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Defaultanswerloops Clone() {
      return new Defaultanswerloops(this);
    }

    /// <summary>Field number for the "OrderBy" field.</summary>
    public const int OrderByFieldNumber = 1;
    private ulong orderBy_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong OrderBy {
      get { return orderBy_; }
      set {
        orderBy_ = value;
      }
    }

    /// <summary>Field number for the "AnswersJson" field.</summary>
    public const int AnswersJsonFieldNumber = 2;
    private string answersJson_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string AnswersJson {
      get { return answersJson_; }
      set {
        answersJson_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Answers" field.</summary>
    public const int AnswersFieldNumber = 3;
    private static readonly pb::FieldCodec<string> _repeated_answers_codec
        = pb::FieldCodec.ForString(26);
    private readonly pbc::RepeatedField<string> answers_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> Answers {
      get { return answers_; }
    }

    /// <summary>Field number for the "SetName" field.</summary>
    public const int SetNameFieldNumber = 4;
    private string setName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string SetName {
      get { return setName_; }
      set {
        setName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "State" field.</summary>
    public const int StateFieldNumber = 5;
    private string state_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string State {
      get { return state_; }
      set {
        state_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LanguageQuestionId" field.</summary>
    public const int LanguageQuestionIdFieldNumber = 6;
    private ulong languageQuestionId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong LanguageQuestionId {
      get { return languageQuestionId_; }
      set {
        languageQuestionId_ = value;
      }
    }

    /// <summary>Field number for the "UserPollStateId" field.</summary>
    public const int UserPollStateIdFieldNumber = 7;
    private ulong userPollStateId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong UserPollStateId {
      get { return userPollStateId_; }
      set {
        userPollStateId_ = value;
      }
    }

    /// <summary>Field number for the "UserResponseId" field.</summary>
    public const int UserResponseIdFieldNumber = 8;
    private ulong userResponseId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong UserResponseId {
      get { return userResponseId_; }
      set {
        userResponseId_ = value;
      }
    }

    /// <summary>Field number for the "LoopId" field.</summary>
    public const int LoopIdFieldNumber = 9;
    private long loopId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long LoopId {
      get { return loopId_; }
      set {
        loopId_ = value;
      }
    }

    /// <summary>Field number for the "Id" field.</summary>
    public const int IdFieldNumber = 10;
    private ulong id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "CreatedDate" field.</summary>
    public const int CreatedDateFieldNumber = 11;
    private string createdDate_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string CreatedDate {
      get { return createdDate_; }
      set {
        createdDate_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Version" field.</summary>
    public const int VersionFieldNumber = 12;
    private ulong version_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong Version {
      get { return version_; }
      set {
        version_ = value;
      }
    }

    /// <summary>Field number for the "Guid" field.</summary>
    public const int GuidFieldNumber = 13;
    private string guid_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Guid {
      get { return guid_; }
      set {
        guid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ModifiedDate" field.</summary>
    public const int ModifiedDateFieldNumber = 14;
    private string modifiedDate_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ModifiedDate {
      get { return modifiedDate_; }
      set {
        modifiedDate_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as Defaultanswerloops);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Defaultanswerloops other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (OrderBy != other.OrderBy) return false;
      if (AnswersJson != other.AnswersJson) return false;
      if(!answers_.Equals(other.answers_)) return false;
      if (SetName != other.SetName) return false;
      if (State != other.State) return false;
      if (LanguageQuestionId != other.LanguageQuestionId) return false;
      if (UserPollStateId != other.UserPollStateId) return false;
      if (UserResponseId != other.UserResponseId) return false;
      if (LoopId != other.LoopId) return false;
      if (Id != other.Id) return false;
      if (CreatedDate != other.CreatedDate) return false;
      if (Version != other.Version) return false;
      if (Guid != other.Guid) return false;
      if (ModifiedDate != other.ModifiedDate) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (OrderBy != 0UL) hash ^= OrderBy.GetHashCode();
      if (AnswersJson.Length != 0) hash ^= AnswersJson.GetHashCode();
      hash ^= answers_.GetHashCode();
      if (SetName.Length != 0) hash ^= SetName.GetHashCode();
      if (State.Length != 0) hash ^= State.GetHashCode();
      if (LanguageQuestionId != 0UL) hash ^= LanguageQuestionId.GetHashCode();
      if (UserPollStateId != 0UL) hash ^= UserPollStateId.GetHashCode();
      if (UserResponseId != 0UL) hash ^= UserResponseId.GetHashCode();
      if (LoopId != 0L) hash ^= LoopId.GetHashCode();
      if (Id != 0UL) hash ^= Id.GetHashCode();
      if (CreatedDate.Length != 0) hash ^= CreatedDate.GetHashCode();
      if (Version != 0UL) hash ^= Version.GetHashCode();
      if (Guid.Length != 0) hash ^= Guid.GetHashCode();
      if (ModifiedDate.Length != 0) hash ^= ModifiedDate.GetHashCode();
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
      if (OrderBy != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(OrderBy);
      }
      if (AnswersJson.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(AnswersJson);
      }
      answers_.WriteTo(output, _repeated_answers_codec);
      if (SetName.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(SetName);
      }
      if (State.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(State);
      }
      if (LanguageQuestionId != 0UL) {
        output.WriteRawTag(48);
        output.WriteUInt64(LanguageQuestionId);
      }
      if (UserPollStateId != 0UL) {
        output.WriteRawTag(56);
        output.WriteUInt64(UserPollStateId);
      }
      if (UserResponseId != 0UL) {
        output.WriteRawTag(64);
        output.WriteUInt64(UserResponseId);
      }
      if (LoopId != 0L) {
        output.WriteRawTag(72);
        output.WriteInt64(LoopId);
      }
      if (Id != 0UL) {
        output.WriteRawTag(80);
        output.WriteUInt64(Id);
      }
      if (CreatedDate.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(CreatedDate);
      }
      if (Version != 0UL) {
        output.WriteRawTag(96);
        output.WriteUInt64(Version);
      }
      if (Guid.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(Guid);
      }
      if (ModifiedDate.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(ModifiedDate);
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
      if (OrderBy != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(OrderBy);
      }
      if (AnswersJson.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(AnswersJson);
      }
      answers_.WriteTo(ref output, _repeated_answers_codec);
      if (SetName.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(SetName);
      }
      if (State.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(State);
      }
      if (LanguageQuestionId != 0UL) {
        output.WriteRawTag(48);
        output.WriteUInt64(LanguageQuestionId);
      }
      if (UserPollStateId != 0UL) {
        output.WriteRawTag(56);
        output.WriteUInt64(UserPollStateId);
      }
      if (UserResponseId != 0UL) {
        output.WriteRawTag(64);
        output.WriteUInt64(UserResponseId);
      }
      if (LoopId != 0L) {
        output.WriteRawTag(72);
        output.WriteInt64(LoopId);
      }
      if (Id != 0UL) {
        output.WriteRawTag(80);
        output.WriteUInt64(Id);
      }
      if (CreatedDate.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(CreatedDate);
      }
      if (Version != 0UL) {
        output.WriteRawTag(96);
        output.WriteUInt64(Version);
      }
      if (Guid.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(Guid);
      }
      if (ModifiedDate.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(ModifiedDate);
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
      if (OrderBy != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(OrderBy);
      }
      if (AnswersJson.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AnswersJson);
      }
      size += answers_.CalculateSize(_repeated_answers_codec);
      if (SetName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SetName);
      }
      if (State.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(State);
      }
      if (LanguageQuestionId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(LanguageQuestionId);
      }
      if (UserPollStateId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(UserPollStateId);
      }
      if (UserResponseId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(UserResponseId);
      }
      if (LoopId != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LoopId);
      }
      if (Id != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Id);
      }
      if (CreatedDate.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CreatedDate);
      }
      if (Version != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Version);
      }
      if (Guid.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Guid);
      }
      if (ModifiedDate.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ModifiedDate);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Defaultanswerloops other) {
      if (other == null) {
        return;
      }
      if (other.OrderBy != 0UL) {
        OrderBy = other.OrderBy;
      }
      if (other.AnswersJson.Length != 0) {
        AnswersJson = other.AnswersJson;
      }
      answers_.Add(other.answers_);
      if (other.SetName.Length != 0) {
        SetName = other.SetName;
      }
      if (other.State.Length != 0) {
        State = other.State;
      }
      if (other.LanguageQuestionId != 0UL) {
        LanguageQuestionId = other.LanguageQuestionId;
      }
      if (other.UserPollStateId != 0UL) {
        UserPollStateId = other.UserPollStateId;
      }
      if (other.UserResponseId != 0UL) {
        UserResponseId = other.UserResponseId;
      }
      if (other.LoopId != 0L) {
        LoopId = other.LoopId;
      }
      if (other.Id != 0UL) {
        Id = other.Id;
      }
      if (other.CreatedDate.Length != 0) {
        CreatedDate = other.CreatedDate;
      }
      if (other.Version != 0UL) {
        Version = other.Version;
      }
      if (other.Guid.Length != 0) {
        Guid = other.Guid;
      }
      if (other.ModifiedDate.Length != 0) {
        ModifiedDate = other.ModifiedDate;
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
            OrderBy = input.ReadUInt64();
            break;
          }
          case 18: {
            AnswersJson = input.ReadString();
            break;
          }
          case 26: {
            answers_.AddEntriesFrom(input, _repeated_answers_codec);
            break;
          }
          case 34: {
            SetName = input.ReadString();
            break;
          }
          case 42: {
            State = input.ReadString();
            break;
          }
          case 48: {
            LanguageQuestionId = input.ReadUInt64();
            break;
          }
          case 56: {
            UserPollStateId = input.ReadUInt64();
            break;
          }
          case 64: {
            UserResponseId = input.ReadUInt64();
            break;
          }
          case 72: {
            LoopId = input.ReadInt64();
            break;
          }
          case 80: {
            Id = input.ReadUInt64();
            break;
          }
          case 90: {
            CreatedDate = input.ReadString();
            break;
          }
          case 96: {
            Version = input.ReadUInt64();
            break;
          }
          case 106: {
            Guid = input.ReadString();
            break;
          }
          case 114: {
            ModifiedDate = input.ReadString();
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
            OrderBy = input.ReadUInt64();
            break;
          }
          case 18: {
            AnswersJson = input.ReadString();
            break;
          }
          case 26: {
            answers_.AddEntriesFrom(ref input, _repeated_answers_codec);
            break;
          }
          case 34: {
            SetName = input.ReadString();
            break;
          }
          case 42: {
            State = input.ReadString();
            break;
          }
          case 48: {
            LanguageQuestionId = input.ReadUInt64();
            break;
          }
          case 56: {
            UserPollStateId = input.ReadUInt64();
            break;
          }
          case 64: {
            UserResponseId = input.ReadUInt64();
            break;
          }
          case 72: {
            LoopId = input.ReadInt64();
            break;
          }
          case 80: {
            Id = input.ReadUInt64();
            break;
          }
          case 90: {
            CreatedDate = input.ReadString();
            break;
          }
          case 96: {
            Version = input.ReadUInt64();
            break;
          }
          case 106: {
            Guid = input.ReadString();
            break;
          }
          case 114: {
            ModifiedDate = input.ReadString();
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
