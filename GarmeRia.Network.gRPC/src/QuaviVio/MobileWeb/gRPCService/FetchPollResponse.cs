#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class FetchPollResponse : pb::IMessage<FetchPollResponse>
  #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
      , pb::IBufferMessage
  #endif
  {
    private static readonly pb::MessageParser<FetchPollResponse> _parser = new pb::MessageParser<FetchPollResponse>(() => new FetchPollResponse());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<FetchPollResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[22]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public FetchPollResponse() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public FetchPollResponse(FetchPollResponse other) : this() {
      poll_ = other.poll_ != null ? other.poll_.Clone() : null;
      questions_ = other.questions_.Clone();
      pollDispositions_ = other.pollDispositions_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public FetchPollResponse Clone() {
      return new FetchPollResponse(this);
    }

    /// <summary>Field number for the "Poll" field.</summary>
    public const int PollFieldNumber = 1;
    private global::QuaviVio.MobileWeb.gRPCService.Poll poll_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::QuaviVio.MobileWeb.gRPCService.Poll Poll {
      get { return poll_; }
      set {
        poll_ = value;
      }
    }

    /// <summary>Field number for the "Questions" field.</summary>
    public const int QuestionsFieldNumber = 2;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Question> _repeated_questions_codec
        = pb::FieldCodec.ForMessage(18, global::QuaviVio.MobileWeb.gRPCService.Question.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Question> questions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Question>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Question> Questions {
      get { return questions_; }
    }

    /// <summary>Field number for the "PollDispositions" field.</summary>
    public const int PollDispositionsFieldNumber = 3;
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.PollDisposition> _repeated_pollDispositions_codec
        = pb::FieldCodec.ForMessage(26, global::QuaviVio.MobileWeb.gRPCService.PollDisposition.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.PollDisposition> pollDispositions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.PollDisposition>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.PollDisposition> PollDispositions {
      get { return pollDispositions_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as FetchPollResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(FetchPollResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Poll, other.Poll)) return false;
      if(!questions_.Equals(other.questions_)) return false;
      if(!pollDispositions_.Equals(other.pollDispositions_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (poll_ != null) hash ^= Poll.GetHashCode();
      hash ^= questions_.GetHashCode();
      hash ^= pollDispositions_.GetHashCode();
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
      if (poll_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Poll);
      }
      questions_.WriteTo(output, _repeated_questions_codec);
      pollDispositions_.WriteTo(output, _repeated_pollDispositions_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    #endif
    }

    #if !GOOGLE_PROTOBUF_REFSTRUCT_COMPATIBILITY_MODE
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (poll_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Poll);
      }
      questions_.WriteTo(ref output, _repeated_questions_codec);
      pollDispositions_.WriteTo(ref output, _repeated_pollDispositions_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }
    #endif

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (poll_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Poll);
      }
      size += questions_.CalculateSize(_repeated_questions_codec);
      size += pollDispositions_.CalculateSize(_repeated_pollDispositions_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(FetchPollResponse other) {
      if (other == null) {
        return;
      }
      if (other.poll_ != null) {
        if (poll_ == null) {
          Poll = new global::QuaviVio.MobileWeb.gRPCService.Poll();
        }
        Poll.MergeFrom(other.Poll);
      }
      questions_.Add(other.questions_);
      pollDispositions_.Add(other.pollDispositions_);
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
            if (poll_ == null) {
              Poll = new global::QuaviVio.MobileWeb.gRPCService.Poll();
            }
            input.ReadMessage(Poll);
            break;
          }
          case 18: {
            questions_.AddEntriesFrom(input, _repeated_questions_codec);
            break;
          }
          case 26: {
            pollDispositions_.AddEntriesFrom(input, _repeated_pollDispositions_codec);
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
            if (poll_ == null) {
              Poll = new global::QuaviVio.MobileWeb.gRPCService.Poll();
            }
            input.ReadMessage(Poll);
            break;
          }
          case 18: {
            questions_.AddEntriesFrom(ref input, _repeated_questions_codec);
            break;
          }
          case 26: {
            pollDispositions_.AddEntriesFrom(ref input, _repeated_pollDispositions_codec);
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
