/*
 * Holds one case log record as a protobuf message of twenty scalar fields (mostly strings, plus
 * int32 counts and one double) and converts it to and from the protobuf binary wire format. Each
 * value lives in a private backing field that starts at the proto3 default, an empty string or
 * zero, and every string setter refuses null. Writing runs from WriteTo into InternalWriteTo,
 * which emits only non-default fields, while CalculateSize must predict exactly the same byte
 * count. Reading runs from Parser or MergeFrom(CodedInputStream) into InternalMergeFrom, which
 * dispatches on each tag and keeps unrecognised fields in _unknownFields so they survive a round
 * trip. Equals, GetHashCode, the copy constructor, MergeFrom and both wire methods each walk the
 * same field list, so a field added to one must be added to all of them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuaviVio.MobileWeb.gRPCService {

  #region Messages
  /// <summary>
  /// The debugger shows the JSON text produced by ToString, and the nq specifier drops the
  /// surrounding quotes.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class CaseLogItem : pb::IMessage<CaseLogItem>, pb::IBufferMessage {
    /// <summary>
    /// One shared parser serves all callers; its factory lambda creates a fresh empty instance for
    /// every parse, so parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<CaseLogItem> _parser = new pb::MessageParser<CaseLogItem>(() => new CaseLogItem());
    /// <summary>
    /// Stays null until InternalMergeFrom meets a tag it does not recognise or MergeFrom brings in
    /// another message's unknown fields, so every use below checks for null or passes it to a
    /// helper that accepts null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Entry point for parsing. Calls such as Parser.ParseFrom build a new instance through _parser
    /// and then fill it via InternalMergeFrom.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<CaseLogItem> Parser { get { return _parser; } }

    /// <summary>
    /// Reflection metadata for this message type, taken from the file-level descriptor held by
    /// CaselogReflection.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 selects the second message declared in that file descriptor. If the proto file is
      // reordered, this index has to follow it.
      get { return global::QuaviVio.MobileWeb.gRPCService.CaselogReflection.Descriptor.MessageTypes[1]; }
    }

    /// <summary>
    /// Satisfies IMessage by returning the same static descriptor, so reflection through the
    /// interface and through the type agree.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CaseLogItem() {
    }

    /// <summary>
    /// Copy constructor behind Clone. Strings are immutable, so sharing their references gives
    /// independent copies, and the scalar fields are copied by value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CaseLogItem(CaseLogItem other) : this() {
      pollId_ = other.pollId_;
      publicName_ = other.publicName_;
      userPollStateId_ = other.userPollStateId_;
      createdDateTime_ = other.createdDateTime_;
      pollState_ = other.pollState_;
      lOISeconds_ = other.lOISeconds_;
      isOffline_ = other.isOffline_;
      rejectedReason_ = other.rejectedReason_;
      callIds_ = other.callIds_;
      mobileNumber_ = other.mobileNumber_;
      averageScore_ = other.averageScore_;
      dataEntryCoding_ = other.dataEntryCoding_;
      responseProbing_ = other.responseProbing_;
      readingQuestions_ = other.readingQuestions_;
      voiceManner_ = other.voiceManner_;
      surveyConcepts_ = other.surveyConcepts_;
      languageCapabilities_ = other.languageCapabilities_;
      notes_ = other.notes_;
      syncStatus_ = other.syncStatus_;
      taskType_ = other.taskType_;
      // The unknown field set is mutable, so it is cloned rather than shared; otherwise a later
      // merge into either copy would show up in the other.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Returns an independent copy with equal field values and an equal unknown field set, so
    /// Equals on the result returns true.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CaseLogItem Clone() {
      return new CaseLogItem(this);
    }

    /// <summary>Field number for the "poll_id" field.</summary>
    public const int PollIdFieldNumber = 1;
    /// <summary>
    /// An empty string is the proto3 default. InternalWriteTo skips it, so on the wire an empty
    /// value and an unset value look the same.
    /// </summary>
    private string pollId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PollId {
      get { return pollId_; }
      set {
        // CheckNotNull throws ArgumentNullException for null. This keeps the backing field
        // non-null, which the Length checks in GetHashCode, InternalWriteTo, CalculateSize and
        // MergeFrom rely on.
        pollId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PublicName" field.</summary>
    public const int PublicNameFieldNumber = 2;
    private string publicName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PublicName {
      get { return publicName_; }
      set {
        publicName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "UserPollStateId" field.</summary>
    public const int UserPollStateIdFieldNumber = 3;
    private string userPollStateId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string UserPollStateId {
      get { return userPollStateId_; }
      set {
        userPollStateId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CreatedDateTime" field.</summary>
    public const int CreatedDateTimeFieldNumber = 4;
    private string createdDateTime_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string CreatedDateTime {
      get { return createdDateTime_; }
      set {
        createdDateTime_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PollState" field.</summary>
    public const int PollStateFieldNumber = 5;
    private string pollState_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PollState {
      get { return pollState_; }
      set {
        pollState_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LOISeconds" field.</summary>
    public const int LOISecondsFieldNumber = 6;
    /// <summary>
    /// Plain int32 with no range check. Zero is the default and is not serialised, while negative
    /// values are allowed but cost ten bytes on the wire.
    /// </summary>
    private int lOISeconds_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int LOISeconds {
      get { return lOISeconds_; }
      set {
        lOISeconds_ = value;
      }
    }

    /// <summary>Field number for the "IsOffline" field.</summary>
    public const int IsOfflineFieldNumber = 7;
    /// <summary>
    /// Held as text, not as a boolean, so any string is accepted and only the empty string counts
    /// as unset.
    /// </summary>
    private string isOffline_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string IsOffline {
      get { return isOffline_; }
      set {
        isOffline_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "RejectedReason" field.</summary>
    public const int RejectedReasonFieldNumber = 8;
    private string rejectedReason_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string RejectedReason {
      get { return rejectedReason_; }
      set {
        rejectedReason_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CallIds" field.</summary>
    public const int CallIdsFieldNumber = 9;
    private string callIds_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string CallIds {
      get { return callIds_; }
      set {
        callIds_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MobileNumber" field.</summary>
    public const int MobileNumberFieldNumber = 10;
    private string mobileNumber_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string MobileNumber {
      get { return mobileNumber_; }
      set {
        mobileNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AverageScore" field.</summary>
    public const int AverageScoreFieldNumber = 11;
    /// <summary>
    /// Double stored with no check. Only a value equal to 0D is treated as default and skipped on
    /// output.
    /// </summary>
    private double averageScore_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public double AverageScore {
      get { return averageScore_; }
      set {
        averageScore_ = value;
      }
    }

    /// <summary>Field number for the "DataEntryCoding" field.</summary>
    public const int DataEntryCodingFieldNumber = 12;
    /// <summary>
    /// This and the following int32 fields up to LanguageCapabilities behave like LOISeconds: no
    /// validation, and zero is never written.
    /// </summary>
    private int dataEntryCoding_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int DataEntryCoding {
      get { return dataEntryCoding_; }
      set {
        dataEntryCoding_ = value;
      }
    }

    /// <summary>Field number for the "ResponseProbing" field.</summary>
    public const int ResponseProbingFieldNumber = 13;
    private int responseProbing_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int ResponseProbing {
      get { return responseProbing_; }
      set {
        responseProbing_ = value;
      }
    }

    /// <summary>Field number for the "ReadingQuestions" field.</summary>
    public const int ReadingQuestionsFieldNumber = 14;
    private int readingQuestions_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int ReadingQuestions {
      get { return readingQuestions_; }
      set {
        readingQuestions_ = value;
      }
    }

    /// <summary>Field number for the "VoiceManner" field.</summary>
    public const int VoiceMannerFieldNumber = 15;
    private int voiceManner_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int VoiceManner {
      get { return voiceManner_; }
      set {
        voiceManner_ = value;
      }
    }

    /// <summary>Field number for the "SurveyConcepts" field.</summary>
    public const int SurveyConceptsFieldNumber = 16;
    private int surveyConcepts_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int SurveyConcepts {
      get { return surveyConcepts_; }
      set {
        surveyConcepts_ = value;
      }
    }

    /// <summary>Field number for the "LanguageCapabilities" field.</summary>
    public const int LanguageCapabilitiesFieldNumber = 17;
    private int languageCapabilities_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int LanguageCapabilities {
      get { return languageCapabilities_; }
      set {
        languageCapabilities_ = value;
      }
    }

    /// <summary>Field number for the "Notes" field.</summary>
    public const int NotesFieldNumber = 18;
    private string notes_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Notes {
      get { return notes_; }
      set {
        notes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SyncStatus" field.</summary>
    public const int SyncStatusFieldNumber = 19;
    private string syncStatus_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string SyncStatus {
      get { return syncStatus_; }
      set {
        syncStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TaskType" field.</summary>
    public const int TaskTypeFieldNumber = 20;
    private string taskType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string TaskType {
      get { return taskType_; }
      set {
        taskType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// The as cast yields null for any other type, so comparing with a non-CaseLogItem falls into
    /// the null branch and returns false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as CaseLogItem);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(CaseLogItem other) {
      // A null argument is never equal. This also covers the failed cast from Equals(object).
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Identity shortcut that skips the field-by-field walk when both references are the same
      // instance.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PollId != other.PollId) return false;
      if (PublicName != other.PublicName) return false;
      if (UserPollStateId != other.UserPollStateId) return false;
      if (CreatedDateTime != other.CreatedDateTime) return false;
      if (PollState != other.PollState) return false;
      if (LOISeconds != other.LOISeconds) return false;
      if (IsOffline != other.IsOffline) return false;
      if (RejectedReason != other.RejectedReason) return false;
      if (CallIds != other.CallIds) return false;
      if (MobileNumber != other.MobileNumber) return false;
      // Compares the raw 64-bit patterns rather than using ==, so two NaN values with identical
      // bits count as equal, while 0.0 and -0.0 count as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AverageScore, other.AverageScore)) return false;
      if (DataEntryCoding != other.DataEntryCoding) return false;
      if (ResponseProbing != other.ResponseProbing) return false;
      if (ReadingQuestions != other.ReadingQuestions) return false;
      if (VoiceManner != other.VoiceManner) return false;
      if (SurveyConcepts != other.SurveyConcepts) return false;
      if (LanguageCapabilities != other.LanguageCapabilities) return false;
      if (Notes != other.Notes) return false;
      if (SyncStatus != other.SyncStatus) return false;
      if (TaskType != other.TaskType) return false;
      // Unknown fields take part in equality, so two messages with identical known fields but
      // different unrecognised data are not equal. The static object.Equals returns true when both
      // sets are null.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. For example, with only
      // LOISeconds = 5 set, the result is 1 ^ 5 = 4, because int.GetHashCode returns the value
      // itself. Default fields are skipped, so an empty message hashes to 1.
      int hash = 1;
      if (PollId.Length != 0) hash ^= PollId.GetHashCode();
      if (PublicName.Length != 0) hash ^= PublicName.GetHashCode();
      if (UserPollStateId.Length != 0) hash ^= UserPollStateId.GetHashCode();
      if (CreatedDateTime.Length != 0) hash ^= CreatedDateTime.GetHashCode();
      if (PollState.Length != 0) hash ^= PollState.GetHashCode();
      if (LOISeconds != 0) hash ^= LOISeconds.GetHashCode();
      if (IsOffline.Length != 0) hash ^= IsOffline.GetHashCode();
      if (RejectedReason.Length != 0) hash ^= RejectedReason.GetHashCode();
      if (CallIds.Length != 0) hash ^= CallIds.GetHashCode();
      if (MobileNumber.Length != 0) hash ^= MobileNumber.GetHashCode();
      // Uses the same bitwise comparer as Equals, so the hash matches that notion of equality for
      // NaN values.
      if (AverageScore != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AverageScore);
      if (DataEntryCoding != 0) hash ^= DataEntryCoding.GetHashCode();
      if (ResponseProbing != 0) hash ^= ResponseProbing.GetHashCode();
      if (ReadingQuestions != 0) hash ^= ReadingQuestions.GetHashCode();
      if (VoiceManner != 0) hash ^= VoiceManner.GetHashCode();
      if (SurveyConcepts != 0) hash ^= SurveyConcepts.GetHashCode();
      if (LanguageCapabilities != 0) hash ^= LanguageCapabilities.GetHashCode();
      if (Notes.Length != 0) hash ^= Notes.GetHashCode();
      if (SyncStatus.Length != 0) hash ^= SyncStatus.GetHashCode();
      if (TaskType.Length != 0) hash ^= TaskType.GetHashCode();
      // Folding in the unknown fields keeps the hash consistent with Equals, which also compares
      // them.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces a JSON rendering of the fields for logs and the debugger display; it is not meant
      // as the wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls back into InternalWriteTo through IBufferMessage, so the field
      // encoding lives only in that method.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is field number shifted left by 3, OR wire type. Here 10 = (1 << 3) | 2, where 2
      // marks a length-prefixed string.
      if (PollId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(PollId);
      }
      if (PublicName.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(PublicName);
      }
      if (UserPollStateId.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(UserPollStateId);
      }
      if (CreatedDateTime.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(CreatedDateTime);
      }
      if (PollState.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(PollState);
      }
      if (LOISeconds != 0) {
        // 48 = (6 << 3) | 0, where wire type 0 marks a varint, as used for int32.
        output.WriteRawTag(48);
        output.WriteInt32(LOISeconds);
      }
      if (IsOffline.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(IsOffline);
      }
      if (RejectedReason.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(RejectedReason);
      }
      if (CallIds.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(CallIds);
      }
      if (MobileNumber.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(MobileNumber);
      }
      if (AverageScore != 0D) {
        // 89 = (11 << 3) | 1, where wire type 1 marks a fixed 64-bit value. The double is
        // therefore written as exactly 8 bytes.
        output.WriteRawTag(89);
        output.WriteDouble(AverageScore);
      }
      if (DataEntryCoding != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(DataEntryCoding);
      }
      if (ResponseProbing != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(ResponseProbing);
      }
      if (ReadingQuestions != 0) {
        output.WriteRawTag(112);
        output.WriteInt32(ReadingQuestions);
      }
      if (VoiceManner != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(VoiceManner);
      }
      if (SurveyConcepts != 0) {
        // From field 16 on, the tag no longer fits in 7 bits. 16 << 3 = 128 is written as the two
        // varint bytes 128 and 1.
        output.WriteRawTag(128, 1);
        output.WriteInt32(SurveyConcepts);
      }
      if (LanguageCapabilities != 0) {
        output.WriteRawTag(136, 1);
        output.WriteInt32(LanguageCapabilities);
      }
      if (Notes.Length != 0) {
        // 146 = (18 << 3) | 2. As a varint, the low 7 bits (18) are sent with the continuation bit
        // set, giving 146, followed by 1.
        output.WriteRawTag(146, 1);
        output.WriteString(Notes);
      }
      if (SyncStatus.Length != 0) {
        output.WriteRawTag(154, 1);
        output.WriteString(SyncStatus);
      }
      if (TaskType.Length != 0) {
        output.WriteRawTag(162, 1);
        output.WriteString(TaskType);
      }
      if (_unknownFields != null) {
        // Unrecognised fields are written back after the known ones, so data from a newer sender
        // is passed through unchanged.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // The total must match what InternalWriteTo emits byte for byte, because callers use it to
      // size buffers and length prefixes.
      int size = 0;
      if (PollId.Length != 0) {
        // One tag byte plus ComputeStringSize, which counts a length varint and the UTF-8 bytes.
        // For example, "abc" gives 1 + (1 + 3) = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PollId);
      }
      if (PublicName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PublicName);
      }
      if (UserPollStateId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UserPollStateId);
      }
      if (CreatedDateTime.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CreatedDateTime);
      }
      if (PollState.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PollState);
      }
      if (LOISeconds != 0) {
        // One tag byte plus the varint length. For example, 300 takes two varint bytes, giving 3,
        // while any negative value takes ten bytes, giving 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LOISeconds);
      }
      if (IsOffline.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(IsOffline);
      }
      if (RejectedReason.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RejectedReason);
      }
      if (CallIds.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CallIds);
      }
      if (MobileNumber.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MobileNumber);
      }
      if (AverageScore != 0D) {
        // One tag byte plus a fixed 8-byte double, whatever the value.
        size += 1 + 8;
      }
      if (DataEntryCoding != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DataEntryCoding);
      }
      if (ResponseProbing != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ResponseProbing);
      }
      if (ReadingQuestions != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ReadingQuestions);
      }
      if (VoiceManner != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(VoiceManner);
      }
      if (SurveyConcepts != 0) {
        // Tags for fields 16 to 20 take two bytes, as shown in InternalWriteTo, hence 2 instead of
        // 1.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(SurveyConcepts);
      }
      if (LanguageCapabilities != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(LanguageCapabilities);
      }
      if (Notes.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Notes);
      }
      if (SyncStatus.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SyncStatus);
      }
      if (TaskType.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TaskType);
      }
      if (_unknownFields != null) {
        // Adds the encoded size of the preserved unknown fields, matching the write at the end of
        // InternalWriteTo.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(CaseLogItem other) {
      // Merging from null leaves this message unchanged instead of throwing.
      if (other == null) {
        return;
      }
      // A field is copied only when the source holds a non-default value, so a merge cannot reset
      // a field here to an empty string or zero.
      if (other.PollId.Length != 0) {
        PollId = other.PollId;
      }
      if (other.PublicName.Length != 0) {
        PublicName = other.PublicName;
      }
      if (other.UserPollStateId.Length != 0) {
        UserPollStateId = other.UserPollStateId;
      }
      if (other.CreatedDateTime.Length != 0) {
        CreatedDateTime = other.CreatedDateTime;
      }
      if (other.PollState.Length != 0) {
        PollState = other.PollState;
      }
      if (other.LOISeconds != 0) {
        LOISeconds = other.LOISeconds;
      }
      if (other.IsOffline.Length != 0) {
        IsOffline = other.IsOffline;
      }
      if (other.RejectedReason.Length != 0) {
        RejectedReason = other.RejectedReason;
      }
      if (other.CallIds.Length != 0) {
        CallIds = other.CallIds;
      }
      if (other.MobileNumber.Length != 0) {
        MobileNumber = other.MobileNumber;
      }
      if (other.AverageScore != 0D) {
        // The same != 0D test as on output means a -0.0 in the source does not overwrite the value
        // here.
        AverageScore = other.AverageScore;
      }
      if (other.DataEntryCoding != 0) {
        DataEntryCoding = other.DataEntryCoding;
      }
      if (other.ResponseProbing != 0) {
        ResponseProbing = other.ResponseProbing;
      }
      if (other.ReadingQuestions != 0) {
        ReadingQuestions = other.ReadingQuestions;
      }
      if (other.VoiceManner != 0) {
        VoiceManner = other.VoiceManner;
      }
      if (other.SurveyConcepts != 0) {
        SurveyConcepts = other.SurveyConcepts;
      }
      if (other.LanguageCapabilities != 0) {
        LanguageCapabilities = other.LanguageCapabilities;
      }
      if (other.Notes.Length != 0) {
        Notes = other.Notes;
      }
      if (other.SyncStatus.Length != 0) {
        SyncStatus = other.SyncStatus;
      }
      if (other.TaskType.Length != 0) {
        TaskType = other.TaskType;
      }
      // Combines both unknown sets; the helper copes with either side being null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives InternalMergeFrom. Fields already set here are overwritten only by
      // fields present in the input.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of this message's input, which ends the loop; each case reads
      // exactly one value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below is stored rather than dropped. This includes a known field
            // number sent with an unexpected wire type; for example, field 1 as a varint arrives
            // as tag 8.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // Each case assigns through the property, so a field repeated in the input keeps its
            // last value, and the string setter's null check still applies.
            PollId = input.ReadString();
            break;
          }
          case 18: {
            PublicName = input.ReadString();
            break;
          }
          case 26: {
            UserPollStateId = input.ReadString();
            break;
          }
          case 34: {
            CreatedDateTime = input.ReadString();
            break;
          }
          case 42: {
            PollState = input.ReadString();
            break;
          }
          case 48: {
            LOISeconds = input.ReadInt32();
            break;
          }
          case 58: {
            IsOffline = input.ReadString();
            break;
          }
          case 66: {
            RejectedReason = input.ReadString();
            break;
          }
          case 74: {
            CallIds = input.ReadString();
            break;
          }
          case 82: {
            MobileNumber = input.ReadString();
            break;
          }
          case 89: {
            // ReadDouble consumes the fixed 8 bytes announced by wire type 1 in tag 89.
            AverageScore = input.ReadDouble();
            break;
          }
          case 96: {
            DataEntryCoding = input.ReadInt32();
            break;
          }
          case 104: {
            ResponseProbing = input.ReadInt32();
            break;
          }
          case 112: {
            ReadingQuestions = input.ReadInt32();
            break;
          }
          case 120: {
            VoiceManner = input.ReadInt32();
            break;
          }
          // ReadTag decodes the varint bytes 128 and 1 back into the single value 128, so the
          // two-byte tags are matched as ordinary numbers.
          case 128: {
            SurveyConcepts = input.ReadInt32();
            break;
          }
          case 136: {
            LanguageCapabilities = input.ReadInt32();
            break;
          }
          // 146 is field 18 with wire type 2, decoded from the bytes 146 and 1 that
          // InternalWriteTo wrote.
          case 146: {
            Notes = input.ReadString();
            break;
          }
          case 154: {
            SyncStatus = input.ReadString();
            break;
          }
          case 162: {
            TaskType = input.ReadString();
            break;
          }
        }
      }
    }
  }
  #endregion
}
#endregion Designer generated code
