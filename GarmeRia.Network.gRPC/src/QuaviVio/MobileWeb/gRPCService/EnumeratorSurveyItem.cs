/*
 * Defines a protobuf message that carries one survey item as eighteen fields: unsigned ids and
 * counts, strings, flags and two optional Timestamp sub-messages. Parser builds empty instances
 * and fills them through MergeFrom(CodedInputStream), which reaches InternalMergeFrom and
 * dispatches on each wire tag. WriteTo reaches InternalWriteTo, and CalculateSize must report
 * exactly the byte count that InternalWriteTo emits. Scalars and strings at their default value
 * (zero, false or empty) are left off the wire, skipped by MergeFrom and left out of the hash.
 * Tags the switch does not recognise are kept in _unknownFields, which is carried through cloning,
 * equality, hashing, sizing and writing.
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
  /// The debugger shows the JSON diagnostic text that ToString builds, not the type name.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed class EnumeratorSurveyItem : pb::IMessage<EnumeratorSurveyItem>, pb::IBufferMessage {
    /// <summary>
    /// The factory lambda gives the parser a fresh empty instance for every message it parses, so
    /// parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<EnumeratorSurveyItem> _parser = new pb::MessageParser<EnumeratorSurveyItem>(() => new EnumeratorSurveyItem());
    /// <summary>
    /// Stays null until InternalMergeFrom meets a tag it does not handle; once set, it is written
    /// back out after the known fields, counted in CalculateSize and compared in Equals and
    /// GetHashCode.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<EnumeratorSurveyItem> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Returns the descriptor at position 16 of the message list held by
      // EnumeratorReflection.Descriptor. Reflection-based code such as the JSON formatting used by
      // ToString depends on that entry describing this message.
      get { return global::QuaviVio.MobileWeb.gRPCService.EnumeratorReflection.Descriptor.MessageTypes[16]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The explicit interface member forwards to the static descriptor, so both paths return the
      // same object.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EnumeratorSurveyItem() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EnumeratorSurveyItem(EnumeratorSurveyItem other) : this() {
      // Value-typed fields are copied directly. Strings are immutable, so sharing them between the
      // two messages cannot let one change the other.
      pollId_ = other.pollId_;
      pollVersion_ = other.pollVersion_;
      title_ = other.title_;
      accountId_ = other.accountId_;
      targetCount_ = other.targetCount_;
      totalCompletes_ = other.totalCompletes_;
      hasMobileNumbers_ = other.hasMobileNumbers_;
      // Timestamps are mutable messages, so each one is cloned rather than shared; an absent
      // (null) timestamp stays absent in the copy.
      CreatedDate = other.createdDate_ != null ? other.CreatedDate.Clone() : null;
      ExpireDate = other.expireDate_ != null ? other.ExpireDate.Clone() : null;
      taskType_ = other.taskType_;
      countryCode_ = other.countryCode_;
      minimumLOI_ = other.minimumLOI_;
      isSampleAvailable_ = other.isSampleAvailable_;
      isSampleDepleted_ = other.isSampleDepleted_;
      dialerType_ = other.dialerType_;
      allowManualInput_ = other.allowManualInput_;
      useUniqueCode_ = other.useUniqueCode_;
      questionsVersion_ = other.questionsVersion_;
      // Copies the unknown fields as well, so a cloned message still writes them back out.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EnumeratorSurveyItem Clone() {
      // Deep copy through the copy constructor; changing a Timestamp on the result does not affect
      // this instance.
      return new EnumeratorSurveyItem(this);
    }

    /// <summary>Field number for the "PollId" field.</summary>
    public const int PollIdFieldNumber = 1;
    /// <summary>
    /// Defaults to 0, and 0 is treated as unset: it is neither written nor merged over another
    /// value.
    /// </summary>
    private ulong pollId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong PollId {
      get { return pollId_; }
      set {
        pollId_ = value;
      }
    }

    /// <summary>Field number for the "PollVersion" field.</summary>
    public const int PollVersionFieldNumber = 2;
    private uint pollVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint PollVersion {
      get { return pollVersion_; }
      set {
        pollVersion_ = value;
      }
    }

    /// <summary>Field number for the "Title" field.</summary>
    public const int TitleFieldNumber = 3;
    /// <summary>
    /// Starts as "" and never holds null, because the setter passes the value through
    /// ProtoPreconditions.CheckNotNull, which throws ArgumentNullException on null. To clear the
    /// field, assign "".
    /// </summary>
    private string title_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Title {
      get { return title_; }
      set {
        // Assigning null throws, so callers that map nullable sources must substitute "" first.
        title_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AccountId" field.</summary>
    public const int AccountIdFieldNumber = 4;
    private ulong accountId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong AccountId {
      get { return accountId_; }
      set {
        accountId_ = value;
      }
    }

    /// <summary>Field number for the "TargetCount" field.</summary>
    public const int TargetCountFieldNumber = 5;
    private ulong targetCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong TargetCount {
      get { return targetCount_; }
      set {
        targetCount_ = value;
      }
    }

    /// <summary>Field number for the "TotalCompletes" field.</summary>
    public const int TotalCompletesFieldNumber = 6;
    private ulong totalCompletes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong TotalCompletes {
      get { return totalCompletes_; }
      set {
        totalCompletes_ = value;
      }
    }

    /// <summary>Field number for the "HasMobileNumbers" field.</summary>
    public const int HasMobileNumbersFieldNumber = 7;
    private bool hasMobileNumbers_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool HasMobileNumbers {
      get { return hasMobileNumbers_; }
      set {
        hasMobileNumbers_ = value;
      }
    }

    /// <summary>Field number for the "CreatedDate" field.</summary>
    public const int CreatedDateFieldNumber = 8;
    /// <summary>
    /// Unlike the scalar fields, this one can be null, and null means absent. A non-null Timestamp
    /// holding zero seconds is still written, so absent and epoch stay distinguishable.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp createdDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Protobuf.WellKnownTypes.Timestamp CreatedDate {
      get { return createdDate_; }
      set {
        createdDate_ = value;
      }
    }

    /// <summary>Field number for the "ExpireDate" field.</summary>
    public const int ExpireDateFieldNumber = 9;
    /// <summary>
    /// Has the same null-means-absent rule as CreatedDate and is handled the same way in every
    /// method.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp expireDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Protobuf.WellKnownTypes.Timestamp ExpireDate {
      get { return expireDate_; }
      set {
        expireDate_ = value;
      }
    }

    /// <summary>Field number for the "TaskType" field.</summary>
    public const int TaskTypeFieldNumber = 10;
    private string taskType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string TaskType {
      get { return taskType_; }
      set {
        taskType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CountryCode" field.</summary>
    public const int CountryCodeFieldNumber = 11;
    private string countryCode_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string CountryCode {
      get { return countryCode_; }
      set {
        countryCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MinimumLOI" field.</summary>
    public const int MinimumLOIFieldNumber = 12;
    /// <summary>
    /// Despite a name that suggests a number, the value is held and sent as a plain string with no
    /// parsing or range check.
    /// </summary>
    private string minimumLOI_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string MinimumLOI {
      get { return minimumLOI_; }
      set {
        minimumLOI_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsSampleAvailable" field.</summary>
    public const int IsSampleAvailableFieldNumber = 13;
    private bool isSampleAvailable_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsSampleAvailable {
      get { return isSampleAvailable_; }
      set {
        isSampleAvailable_ = value;
      }
    }

    /// <summary>Field number for the "IsSampleDepleted" field.</summary>
    public const int IsSampleDepletedFieldNumber = 14;
    private bool isSampleDepleted_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool IsSampleDepleted {
      get { return isSampleDepleted_; }
      set {
        isSampleDepleted_ = value;
      }
    }

    /// <summary>Field number for the "DialerType" field.</summary>
    public const int DialerTypeFieldNumber = 15;
    private string dialerType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string DialerType {
      get { return dialerType_; }
      set {
        dialerType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "AllowManualInput" field.</summary>
    public const int AllowManualInputFieldNumber = 16;
    private bool allowManualInput_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool AllowManualInput {
      get { return allowManualInput_; }
      set {
        allowManualInput_ = value;
      }
    }

    /// <summary>Field number for the "UseUniqueCode" field.</summary>
    public const int UseUniqueCodeFieldNumber = 17;
    private bool useUniqueCode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool UseUniqueCode {
      get { return useUniqueCode_; }
      set {
        useUniqueCode_ = value;
      }
    }

    /// <summary>Field number for the "QuestionsVersion" field.</summary>
    public const int QuestionsVersionFieldNumber = 18;
    private ulong questionsVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong QuestionsVersion {
      get { return questionsVersion_; }
      set {
        questionsVersion_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // A null argument or one of another type becomes null through the cast, and the typed
      // overload then returns false.
      return Equals(other as EnumeratorSurveyItem);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(EnumeratorSurveyItem other) {
      // Handles null first so none of the field comparisons below can dereference it.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PollId != other.PollId) return false;
      if (PollVersion != other.PollVersion) return false;
      // String inequality here compares the characters ordinally, not by reference.
      if (Title != other.Title) return false;
      if (AccountId != other.AccountId) return false;
      if (TargetCount != other.TargetCount) return false;
      if (TotalCompletes != other.TotalCompletes) return false;
      if (HasMobileNumbers != other.HasMobileNumbers) return false;
      // The static object.Equals treats two nulls as equal and one null as unequal; otherwise it
      // defers to Timestamp's value equality.
      if (!object.Equals(CreatedDate, other.CreatedDate)) return false;
      if (!object.Equals(ExpireDate, other.ExpireDate)) return false;
      if (TaskType != other.TaskType) return false;
      if (CountryCode != other.CountryCode) return false;
      if (MinimumLOI != other.MinimumLOI) return false;
      if (IsSampleAvailable != other.IsSampleAvailable) return false;
      if (IsSampleDepleted != other.IsSampleDepleted) return false;
      if (DialerType != other.DialerType) return false;
      if (AllowManualInput != other.AllowManualInput) return false;
      if (UseUniqueCode != other.UseUniqueCode) return false;
      if (QuestionsVersion != other.QuestionsVersion) return false;
      // Two messages that match on every known field but differ in unknown fields still compare
      // unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that is not at its default, so equal
      // messages always hash alike. For example, with only PollId = 5 set, the ulong hash of 5 is
      // 5, giving 1 ^ 5 = 4.
      int hash = 1;
      if (PollId != 0UL) hash ^= PollId.GetHashCode();
      if (PollVersion != 0) hash ^= PollVersion.GetHashCode();
      if (Title.Length != 0) hash ^= Title.GetHashCode();
      if (AccountId != 0UL) hash ^= AccountId.GetHashCode();
      if (TargetCount != 0UL) hash ^= TargetCount.GetHashCode();
      if (TotalCompletes != 0UL) hash ^= TotalCompletes.GetHashCode();
      if (HasMobileNumbers != false) hash ^= HasMobileNumbers.GetHashCode();
      // A null timestamp adds nothing, matching Equals, where two null timestamps compare equal.
      if (createdDate_ != null) hash ^= CreatedDate.GetHashCode();
      if (expireDate_ != null) hash ^= ExpireDate.GetHashCode();
      if (TaskType.Length != 0) hash ^= TaskType.GetHashCode();
      if (CountryCode.Length != 0) hash ^= CountryCode.GetHashCode();
      if (MinimumLOI.Length != 0) hash ^= MinimumLOI.GetHashCode();
      if (IsSampleAvailable != false) hash ^= IsSampleAvailable.GetHashCode();
      if (IsSampleDepleted != false) hash ^= IsSampleDepleted.GetHashCode();
      if (DialerType.Length != 0) hash ^= DialerType.GetHashCode();
      if (AllowManualInput != false) hash ^= AllowManualInput.GetHashCode();
      if (UseUniqueCode != false) hash ^= UseUniqueCode.GetHashCode();
      if (QuestionsVersion != 0UL) hash ^= QuestionsVersion.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces JSON through the reflection descriptor; this text also appears in the debugger.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to the span-based writer, which calls InternalWriteTo below.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is the field number shifted left by three, ORed with the wire type. PollId is
      // field 1 as a varint, giving (1 << 3) | 0 = 8; Title is field 3, length-delimited, giving
      // (3 << 3) | 2 = 26. Fields are emitted in field-number order, and any field at its default
      // is skipped.
      if (PollId != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(PollId);
      }
      if (PollVersion != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(PollVersion);
      }
      if (Title.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Title);
      }
      if (AccountId != 0UL) {
        output.WriteRawTag(32);
        output.WriteUInt64(AccountId);
      }
      if (TargetCount != 0UL) {
        output.WriteRawTag(40);
        output.WriteUInt64(TargetCount);
      }
      if (TotalCompletes != 0UL) {
        output.WriteRawTag(48);
        output.WriteUInt64(TotalCompletes);
      }
      if (HasMobileNumbers != false) {
        output.WriteRawTag(56);
        output.WriteBool(HasMobileNumbers);
      }
      if (createdDate_ != null) {
        // Field 8 is length-delimited, giving 66. WriteMessage writes the Timestamp's size as a
        // prefix and then its contents.
        output.WriteRawTag(66);
        output.WriteMessage(CreatedDate);
      }
      if (expireDate_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(ExpireDate);
      }
      if (TaskType.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(TaskType);
      }
      if (CountryCode.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(CountryCode);
      }
      if (MinimumLOI.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(MinimumLOI);
      }
      if (IsSampleAvailable != false) {
        output.WriteRawTag(104);
        output.WriteBool(IsSampleAvailable);
      }
      if (IsSampleDepleted != false) {
        output.WriteRawTag(112);
        output.WriteBool(IsSampleDepleted);
      }
      if (DialerType.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(DialerType);
      }
      if (AllowManualInput != false) {
        // Field 16 gives (16 << 3) | 0 = 128, which needs two varint bytes: 0x80 with the
        // continuation bit, then 0x01. Fields 17 and 18 give 136 and 144 in the same two-byte
        // form.
        output.WriteRawTag(128, 1);
        output.WriteBool(AllowManualInput);
      }
      if (UseUniqueCode != false) {
        output.WriteRawTag(136, 1);
        output.WriteBool(UseUniqueCode);
      }
      if (QuestionsVersion != 0UL) {
        output.WriteRawTag(144, 1);
        output.WriteUInt64(QuestionsVersion);
      }
      if (_unknownFields != null) {
        // Unknown fields are appended after all known ones, in the form in which they were read.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Mirrors InternalWriteTo one branch at a time. Fields 1 to 15 cost one tag byte, fields 16
      // to 18 cost two, and a bool value costs one byte. For example, PollId = 300 needs a
      // two-byte varint, so it adds 1 + 2 = 3. A mismatch with the writer would corrupt the length
      // prefix that enclosing messages write for this one.
      int size = 0;
      if (PollId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(PollId);
      }
      if (PollVersion != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PollVersion);
      }
      if (Title.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Title);
      }
      if (AccountId != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(AccountId);
      }
      if (TargetCount != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TargetCount);
      }
      if (TotalCompletes != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TotalCompletes);
      }
      if (HasMobileNumbers != false) {
        size += 1 + 1;
      }
      if (createdDate_ != null) {
        // ComputeMessageSize includes the length prefix as well as the Timestamp's own bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CreatedDate);
      }
      if (expireDate_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExpireDate);
      }
      if (TaskType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TaskType);
      }
      if (CountryCode.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CountryCode);
      }
      if (MinimumLOI.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MinimumLOI);
      }
      if (IsSampleAvailable != false) {
        size += 1 + 1;
      }
      if (IsSampleDepleted != false) {
        size += 1 + 1;
      }
      if (DialerType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DialerType);
      }
      if (AllowManualInput != false) {
        // A two-byte tag plus a one-byte bool value.
        size += 2 + 1;
      }
      if (UseUniqueCode != false) {
        size += 2 + 1;
      }
      if (QuestionsVersion != 0UL) {
        // A two-byte tag plus the varint length of the value, which ranges from 1 to 10 bytes for
        // a ulong.
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(QuestionsVersion);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(EnumeratorSurveyItem other) {
      // Merging from null leaves this instance unchanged instead of throwing.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a default in other cannot clear a value here. For
      // example, if this.PollId is 7 and other.PollId is 0, the result keeps 7.
      if (other.PollId != 0UL) {
        PollId = other.PollId;
      }
      if (other.PollVersion != 0) {
        PollVersion = other.PollVersion;
      }
      if (other.Title.Length != 0) {
        Title = other.Title;
      }
      if (other.AccountId != 0UL) {
        AccountId = other.AccountId;
      }
      if (other.TargetCount != 0UL) {
        TargetCount = other.TargetCount;
      }
      if (other.TotalCompletes != 0UL) {
        TotalCompletes = other.TotalCompletes;
      }
      if (other.HasMobileNumbers != false) {
        HasMobileNumbers = other.HasMobileNumbers;
      }
      // The timestamp is merged field by field into the existing one, not replaced; an empty one
      // is created first when this side has none.
      if (other.createdDate_ != null) {
        if (createdDate_ == null) {
          CreatedDate = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        CreatedDate.MergeFrom(other.CreatedDate);
      }
      if (other.expireDate_ != null) {
        if (expireDate_ == null) {
          ExpireDate = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        ExpireDate.MergeFrom(other.ExpireDate);
      }
      if (other.TaskType.Length != 0) {
        TaskType = other.TaskType;
      }
      if (other.CountryCode.Length != 0) {
        CountryCode = other.CountryCode;
      }
      if (other.MinimumLOI.Length != 0) {
        MinimumLOI = other.MinimumLOI;
      }
      if (other.IsSampleAvailable != false) {
        IsSampleAvailable = other.IsSampleAvailable;
      }
      if (other.IsSampleDepleted != false) {
        IsSampleDepleted = other.IsSampleDepleted;
      }
      if (other.DialerType.Length != 0) {
        DialerType = other.DialerType;
      }
      if (other.AllowManualInput != false) {
        AllowManualInput = other.AllowManualInput;
      }
      if (other.UseUniqueCode != false) {
        UseUniqueCode = other.UseUniqueCode;
      }
      if (other.QuestionsVersion != 0UL) {
        QuestionsVersion = other.QuestionsVersion;
      }
      // Unknown fields from both messages are combined, so neither side's unrecognised data is
      // lost.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Parsing into an existing instance merges: scalars read later overwrite current values, and
      // timestamps merge.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of the length limit when this
      // message is nested, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Catches any tag not listed below, including a known field number sent with a
            // different wire type, and keeps it for re-serialising.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            PollId = input.ReadUInt64();
            break;
          }
          case 16: {
            PollVersion = input.ReadUInt32();
            break;
          }
          case 26: {
            // Reads a length-prefixed UTF-8 string; a later occurrence of tag 26 replaces the
            // earlier value.
            Title = input.ReadString();
            break;
          }
          case 32: {
            AccountId = input.ReadUInt64();
            break;
          }
          case 40: {
            TargetCount = input.ReadUInt64();
            break;
          }
          case 48: {
            TotalCompletes = input.ReadUInt64();
            break;
          }
          case 56: {
            HasMobileNumbers = input.ReadBool();
            break;
          }
          case 66: {
            // A repeated tag 66 merges into the Timestamp already present instead of starting
            // over.
            if (createdDate_ == null) {
              CreatedDate = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(CreatedDate);
            break;
          }
          case 74: {
            if (expireDate_ == null) {
              ExpireDate = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(ExpireDate);
            break;
          }
          case 82: {
            TaskType = input.ReadString();
            break;
          }
          case 90: {
            CountryCode = input.ReadString();
            break;
          }
          case 98: {
            MinimumLOI = input.ReadString();
            break;
          }
          case 104: {
            IsSampleAvailable = input.ReadBool();
            break;
          }
          case 112: {
            IsSampleDepleted = input.ReadBool();
            break;
          }
          case 122: {
            DialerType = input.ReadString();
            break;
          }
          // ReadTag returns the decoded varint, so the bytes 0x80 0x01 arrive here as 128; the
          // same holds for 136 and 144 below.
          case 128: {
            AllowManualInput = input.ReadBool();
            break;
          }
          case 136: {
            UseUniqueCode = input.ReadBool();
            break;
          }
          case 144: {
            // Field 18 is the last known field. Anything numbered higher reaches the default
            // branch and is kept as an unknown field.
            QuestionsVersion = input.ReadUInt64();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
