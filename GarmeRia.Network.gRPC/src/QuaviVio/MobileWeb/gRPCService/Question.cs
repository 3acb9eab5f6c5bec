/*
 * Holds one question record as a protocol-buffer message and converts it to and from the binary
 * wire format through the Google.Protobuf runtime. Each of the 37 wire fields has a private
 * backing field, a public accessor and a field-number constant; strings, the map and the three
 * lists start empty rather than null, so among the fields only the nested question group can be
 * null. Writing goes from WriteTo into InternalWriteTo, which emits only non-default values in
 * ascending field order, and CalculateSize has to predict exactly those bytes. Reading goes from
 * MergeFrom(CodedInputStream) into InternalMergeFrom, which dispatches on each tag and keeps
 * unrecognized tags so they survive a read-then-write round trip. Clone, Equals, GetHashCode and
 * MergeFrom(Question) walk the same field list, so a new field has to be added to every one of
 * them.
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
  /// The debugger shows the diagnostic JSON from ToString instead of the type name; nq drops the
  /// surrounding quotes.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplay("{ToString(),nq}")]
  public sealed class Question : pb::IMessage<Question>, pb::IMessage, global::System.IEquatable<Question>, pb::IDeepCloneable<Question>, pb::IBufferMessage {
    /// <summary>
    /// One shared parser for all reads; its factory builds an empty Question, which parsing then
    /// fills through InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<Question> _parser = new pb::MessageParser<Question>(() => new Question());
    /// <summary>
    /// Collects tags this class has no case for, so they are written back out unchanged; stays null
    /// until the first unknown tag is read or merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    public static pb::MessageParser<Question> Parser { get { return _parser; } }

    /// <summary>
    /// Index 20 is this message's position in the reflection class's list of message types; it must
    /// match that list or reflection-based code such as JSON formatting will describe the wrong
    /// message.
    /// </summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return global::QuaviVio.MobileWeb.gRPCService.QuavivioReflection.Descriptor.MessageTypes[20]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Every field starts at its protobuf default: false, 0, empty string, empty list or map, and a
    /// null question group.
    /// </summary>
    public Question() {
    }

    /// <summary>
    /// Deep copy: the nested group, the map and the three lists get their own copies, so changing
    /// the clone's collections leaves the source untouched; strings are shared, which is harmless
    /// because they are immutable.
    /// </summary>
    public Question(Question other) : this() {
      // A null group stays null; otherwise it is cloned rather than shared, so later merges into
      // the copy's group cannot reach the source.
      questionGroup_ = other.questionGroup_ != null ? other.questionGroup_.Clone() : null;
      isVisual_ = other.isVisual_;
      clientName_ = other.clientName_;
      isDemographicData_ = other.isDemographicData_;
      isCustomizeDemographicData_ = other.isCustomizeDemographicData_;
      isLbs_ = other.isLbs_;
      demographicField_ = other.demographicField_;
      requiredAnswerCount_ = other.requiredAnswerCount_;
      maxAnswerCount_ = other.maxAnswerCount_;
      minAnswerCount_ = other.minAnswerCount_;
      randomCategoryCount_ = other.randomCategoryCount_;
      isRandomizable_ = other.isRandomizable_;
      isScreening_ = other.isScreening_;
      isEvokeEnabled_ = other.isEvokeEnabled_;
      isLoopMerge_ = other.isLoopMerge_;
      displayResultCategory_ = other.displayResultCategory_;
      isDynamicAnswers_ = other.isDynamicAnswers_;
      isAnchored_ = other.isAnchored_;
      pollId_ = other.pollId_;
      tempId_ = other.tempId_;
      pollQuestionInstanceId_ = other.pollQuestionInstanceId_;
      name_ = other.name_;
      questionType_ = other.questionType_;
      formType_ = other.formType_;
      // The backing field is readonly, so the copy needs its own map instance here; assigning the
      // source map would make both messages edit the same entries.
      metadata_ = other.metadata_.Clone();
      state_ = other.state_;
      order_ = other.order_;
      // RepeatedField.Clone also clones each message element, so the copy's LanguageQuestion items
      // are independent objects.
      languageQuestions_ = other.languageQuestions_.Clone();
      tags_ = other.tags_.Clone();
      expirationTimeSpan_ = other.expirationTimeSpan_;
      expirationMinutes_ = other.expirationMinutes_;
      defaultLanguage_ = other.defaultLanguage_;
      chartTypeId_ = other.chartTypeId_;
      parentQuestionId_ = other.parentQuestionId_;
      questionRelationshipId_ = other.questionRelationshipId_;
      paths_ = other.paths_.Clone();
      id_ = other.id_;
      // Unknown fields are copied too, so a cloned message re-serializes byte-for-byte like its
      // source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Same deep copy as the copy constructor; used by IDeepCloneable and by Clone calls on
    /// collections holding Question messages.
    /// </summary>
    public Question Clone() {
      return new Question(this);
    }

    /// <summary>Field number for the "question_group" field.</summary>
    public const int QuestionGroupFieldNumber = 1;
    /// <summary>
    /// The only message-typed single field; unlike the string fields it has no null check, so
    /// assigning null simply drops it from the output.
    /// </summary>
    private global::QuaviVio.MobileWeb.gRPCService.Questiongroup questionGroup_;
    public global::QuaviVio.MobileWeb.gRPCService.Questiongroup QuestionGroup {
      get { return questionGroup_; }
      set {
        questionGroup_ = value;
      }
    }

    /// <summary>Field number for the "is_visual" field.</summary>
    public const int IsVisualFieldNumber = 2;
    private bool isVisual_;
    public bool IsVisual {
      get { return isVisual_; }
      set {
        isVisual_ = value;
      }
    }

    /// <summary>
    /// Strings default to empty, never null, which lets the Length checks in the hash, size, write
    /// and merge code run without null guards.
    /// </summary>
    private string clientName_ = "";
    /// <summary>Field number for the "client_name" field.</summary>
    public const int ClientNameFieldNumber = 3;
    public string ClientName {
      get { return clientName_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so a string field can be reset only
        // by assigning an empty string.
        clientName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "is_demographic_data" field.</summary>
    public const int IsDemographicDataFieldNumber = 4;
    private bool isDemographicData_;
    public bool IsDemographicData {
      get { return isDemographicData_; }
      set {
        isDemographicData_ = value;
      }
    }

    /// <summary>Field number for the "is_customize_demographic_data" field.</summary>
    public const int IsCustomizeDemographicDataFieldNumber = 5;
    private bool isCustomizeDemographicData_;
    public bool IsCustomizeDemographicData {
      get { return isCustomizeDemographicData_; }
      set {
        isCustomizeDemographicData_ = value;
      }
    }

    /// <summary>Field number for the "is_lbs" field.</summary>
    public const int IsLbsFieldNumber = 6;
    private bool isLbs_;
    public bool IsLbs {
      get { return isLbs_; }
      set {
        isLbs_ = value;
      }
    }

    /// <summary>
    /// Same non-null, empty-by-default rule as ClientName; an empty value is treated as absent and
    /// is not written.
    /// </summary>
    private string demographicField_ = "";
    /// <summary>Field number for the "demographic_field" field.</summary>
    public const int DemographicFieldFieldNumber = 7;
    public string DemographicField {
      get { return demographicField_; }
      set {
        demographicField_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "required_answer_count" field.</summary>
    public const int RequiredAnswerCountFieldNumber = 8;
    private int requiredAnswerCount_;
    public int RequiredAnswerCount {
      get { return requiredAnswerCount_; }
      set {
        requiredAnswerCount_ = value;
      }
    }

    /// <summary>Field number for the "max_answer_count" field.</summary>
    public const int MaxAnswerCountFieldNumber = 9;
    private int maxAnswerCount_;
    public int MaxAnswerCount {
      get { return maxAnswerCount_; }
      set {
        maxAnswerCount_ = value;
      }
    }

    /// <summary>Field number for the "min_answer_count" field.</summary>
    public const int MinAnswerCountFieldNumber = 10;
    private int minAnswerCount_;
    public int MinAnswerCount {
      get { return minAnswerCount_; }
      set {
        minAnswerCount_ = value;
      }
    }

    /// <summary>Field number for the "random_category_count" field.</summary>
    public const int RandomCategoryCountFieldNumber = 11;
    private int randomCategoryCount_;
    public int RandomCategoryCount {
      get { return randomCategoryCount_; }
      set {
        randomCategoryCount_ = value;
      }
    }

    /// <summary>Field number for the "is_randomizable" field.</summary>
    public const int IsRandomizableFieldNumber = 12;
    private bool isRandomizable_;
    public bool IsRandomizable {
      get { return isRandomizable_; }
      set {
        isRandomizable_ = value;
      }
    }

    /// <summary>Field number for the "is_screening" field.</summary>
    public const int IsScreeningFieldNumber = 13;
    private bool isScreening_;
    public bool IsScreening {
      get { return isScreening_; }
      set {
        isScreening_ = value;
      }
    }

    /// <summary>Field number for the "is_evoke_enabled" field.</summary>
    public const int IsEvokeEnabledFieldNumber = 14;
    private bool isEvokeEnabled_;
    public bool IsEvokeEnabled {
      get { return isEvokeEnabled_; }
      set {
        isEvokeEnabled_ = value;
      }
    }

    /// <summary>Field number for the "is_loop_merge" field.</summary>
    public const int IsLoopMergeFieldNumber = 15;
    private bool isLoopMerge_;
    public bool IsLoopMerge {
      get { return isLoopMerge_; }
      set {
        isLoopMerge_ = value;
      }
    }

    /// <summary>Field number for the "display_result_category" field.</summary>
    public const int DisplayResultCategoryFieldNumber = 16;
    private bool displayResultCategory_;
    public bool DisplayResultCategory {
      get { return displayResultCategory_; }
      set {
        displayResultCategory_ = value;
      }
    }

    /// <summary>Field number for the "is_dynamic_answers" field.</summary>
    public const int IsDynamicAnswersFieldNumber = 17;
    private bool isDynamicAnswers_;
    public bool IsDynamicAnswers {
      get { return isDynamicAnswers_; }
      set {
        isDynamicAnswers_ = value;
      }
    }

    /// <summary>Field number for the "is_anchored" field.</summary>
    public const int IsAnchoredFieldNumber = 18;
    private bool isAnchored_;
    public bool IsAnchored {
      get { return isAnchored_; }
      set {
        isAnchored_ = value;
      }
    }

    /// <summary>Field number for the "poll_id" field.</summary>
    public const int PollIdFieldNumber = 19;
    /// <summary>
    /// Unsigned 64-bit, written as a varint; 0 is the default and is never sent, so a receiver
    /// cannot tell 0 from missing.
    /// </summary>
    private ulong pollId_;
    public ulong PollId {
      get { return pollId_; }
      set {
        pollId_ = value;
      }
    }

    /// <summary>Field number for the "temp_id" field.</summary>
    public const int TempIdFieldNumber = 20;
    private string tempId_ = "";
    public string TempId {
      get { return tempId_; }
      set {
        tempId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "poll_question_instance_id" field.</summary>
    public const int PollQuestionInstanceIdFieldNumber = 21;
    private ulong pollQuestionInstanceId_;
    public ulong PollQuestionInstanceId {
      get { return pollQuestionInstanceId_; }
      set {
        pollQuestionInstanceId_ = value;
      }
    }

    /// <summary>
    /// Tag 178,1 on the wire: field 22 shifted left three bits plus wire type 2 gives 178, which
    /// needs two varint bytes.
    /// </summary>
    private string name_ = "";
    /// <summary>Field number for the "name" field.</summary>
    public const int NameFieldNumber = 22;
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private string questionType_ = "";
    /// <summary>Field number for the "question_type" field.</summary>
    public const int QuestionTypeFieldNumber = 23;
    public string QuestionType {
      get { return questionType_; }
      set {
        questionType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private string formType_ = "";
    /// <summary>Field number for the "form_type" field.</summary>
    public const int FormTypeFieldNumber = 24;
    public string FormType {
      get { return formType_; }
      set {
        formType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "metadata" field.</summary>
    public const int MetadataFieldNumber = 25;
    /// <summary>
    /// Each map entry travels as a nested message with the key under tag 10 (field 1,
    /// length-delimited) and the value under tag 18 (field 2); the outer tag 202 is field 25 times
    /// 8 plus 2.
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_metadata_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10, ""), pb::FieldCodec.ForString(18, ""), 202);
    /// <summary>
    /// Readonly with a getter only: callers edit the map in place, and it can be emptied with Clear
    /// but never replaced or set to null.
    /// </summary>
    private readonly pbc::MapField<string, string> metadata_ = new pbc::MapField<string, string>();
    public pbc::MapField<string, string> Metadata {
      get { return metadata_; }
    }

    private string state_ = "";
    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 26;
    public string State {
      get { return state_; }
      set {
        state_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "order" field.</summary>
    public const int OrderFieldNumber = 27;
    private ulong order_;
    public ulong Order {
      get { return order_; }
      set {
        order_ = value;
      }
    }

    /// <summary>Field number for the "language_questions" field.</summary>
    public const int LanguageQuestionsFieldNumber = 28;
    /// <summary>
    /// Tag 226 is field 28 times 8 plus wire type 2; each list element is written as its own
    /// tagged, length-prefixed message.
    /// </summary>
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.LanguageQuestion> _repeated_languageQuestions_codec
        = pb::FieldCodec.ForMessage(226, global::QuaviVio.MobileWeb.gRPCService.LanguageQuestion.Parser);
    /// <summary>
    /// Readonly like the map; callers add and remove items through the getter, and the list is
    /// never null.
    /// </summary>
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.LanguageQuestion> languageQuestions_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.LanguageQuestion>();
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.LanguageQuestion> LanguageQuestions {
      get { return languageQuestions_; }
    }

    /// <summary>Field number for the "tags" field.</summary>
    public const int TagsFieldNumber = 29;
    /// <summary>
    /// Tag 234 is field 29 times 8 plus 2; each Tags element is parsed with that type's own shared
    /// parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Tags> _repeated_tags_codec
        = pb::FieldCodec.ForMessage(234, global::QuaviVio.MobileWeb.gRPCService.Tags.Parser);
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Tags> tags_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Tags>();
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Tags> Tags {
      get { return tags_; }
    }

    private string expirationTimeSpan_ = "";
    /// <summary>Field number for the "expiration_time_span" field.</summary>
    public const int ExpirationTimeSpanFieldNumber = 30;
    public string ExpirationTimeSpan {
      get { return expirationTimeSpan_; }
      set {
        expirationTimeSpan_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private long expirationMinutes_;
    /// <summary>Field number for the "expiration_minutes" field.</summary>
    public const int ExpirationMinutesFieldNumber = 31;
    public long ExpirationMinutes {
      get { return expirationMinutes_; }
      set {
        expirationMinutes_ = value;
      }
    }

    private string defaultLanguage_ = "";
    /// <summary>Field number for the "default_language" field.</summary>
    public const int DefaultLanguageFieldNumber = 32;
    public string DefaultLanguage {
      get { return defaultLanguage_; }
      set {
        defaultLanguage_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "chart_type_id" field.</summary>
    public const int ChartTypeIdFieldNumber = 33;
    private ulong chartTypeId_;
    public ulong ChartTypeId {
      get { return chartTypeId_; }
      set {
        chartTypeId_ = value;
      }
    }

    /// <summary>Field number for the "parent_question_id" field.</summary>
    public const int ParentQuestionIdFieldNumber = 34;
    private ulong parentQuestionId_;
    public ulong ParentQuestionId {
      get { return parentQuestionId_; }
      set {
        parentQuestionId_ = value;
      }
    }

    /// <summary>Field number for the "question_relationship_id" field.</summary>
    public const int QuestionRelationshipIdFieldNumber = 35;
    private ulong questionRelationshipId_;
    public ulong QuestionRelationshipId {
      get { return questionRelationshipId_; }
      set {
        questionRelationshipId_ = value;
      }
    }

    /// <summary>Field number for the "paths" field.</summary>
    public const int PathsFieldNumber = 36;
    /// <summary>
    /// Tag 290 is field 36 times 8 plus 2, which needs two varint bytes, 162 then 2.
    /// </summary>
    private static readonly pb::FieldCodec<global::QuaviVio.MobileWeb.gRPCService.Paths> _repeated_paths_codec
        = pb::FieldCodec.ForMessage(290, global::QuaviVio.MobileWeb.gRPCService.Paths.Parser);
    /// <summary>
    /// Like the other lists, it is appended to by both merges and cleared only by the caller.
    /// </summary>
    private readonly pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Paths> paths_ = new pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Paths>();
    public pbc::RepeatedField<global::QuaviVio.MobileWeb.gRPCService.Paths> Paths {
      get { return paths_; }
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 37;
    private ulong id_;
    public ulong Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>
    /// Any object that is not a Question becomes null through the as cast and so compares unequal.
    /// </summary>
    public override bool Equals(object other) {
      return Equals(other as Question);
    }

    /// <summary>
    /// Value equality over every field in field order, returning false at the first difference.
    /// </summary>
    public bool Equals(Question other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles a null group on either side and otherwise defers to Questiongroup's
      // own equality.
      if (!object.Equals(QuestionGroup, other.QuestionGroup)) return false;
      if (IsVisual != other.IsVisual) return false;
      if (ClientName != other.ClientName) return false;
      if (IsDemographicData != other.IsDemographicData) return false;
      if (IsCustomizeDemographicData != other.IsCustomizeDemographicData) return false;
      if (IsLbs != other.IsLbs) return false;
      if (DemographicField != other.DemographicField) return false;
      if (RequiredAnswerCount != other.RequiredAnswerCount) return false;
      if (MaxAnswerCount != other.MaxAnswerCount) return false;
      if (MinAnswerCount != other.MinAnswerCount) return false;
      if (RandomCategoryCount != other.RandomCategoryCount) return false;
      if (IsRandomizable != other.IsRandomizable) return false;
      if (IsScreening != other.IsScreening) return false;
      if (IsEvokeEnabled != other.IsEvokeEnabled) return false;
      if (IsLoopMerge != other.IsLoopMerge) return false;
      if (DisplayResultCategory != other.DisplayResultCategory) return false;
      if (IsDynamicAnswers != other.IsDynamicAnswers) return false;
      if (IsAnchored != other.IsAnchored) return false;
      if (PollId != other.PollId) return false;
      if (TempId != other.TempId) return false;
      if (PollQuestionInstanceId != other.PollQuestionInstanceId) return false;
      if (Name != other.Name) return false;
      if (QuestionType != other.QuestionType) return false;
      if (FormType != other.FormType) return false;
      // MapField equality compares entries by key and value, not by reference, and ignores
      // insertion order.
      if (!Metadata.Equals(other.Metadata)) return false;
      if (State != other.State) return false;
      if (Order != other.Order) return false;
      // RepeatedField equality is element by element and order-sensitive, so the same items in a
      // different order are unequal.
      if(!languageQuestions_.Equals(other.languageQuestions_)) return false;
      if(!tags_.Equals(other.tags_)) return false;
      if (ExpirationTimeSpan != other.ExpirationTimeSpan) return false;
      if (ExpirationMinutes != other.ExpirationMinutes) return false;
      if (DefaultLanguage != other.DefaultLanguage) return false;
      if (ChartTypeId != other.ChartTypeId) return false;
      if (ParentQuestionId != other.ParentQuestionId) return false;
      if (QuestionRelationshipId != other.QuestionRelationshipId) return false;
      if(!paths_.Equals(other.paths_)) return false;
      if (Id != other.Id) return false;
      // Unknown fields count as well, so two messages with identical known fields differ if one
      // carried extra unrecognized tags.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// XORs the hash of each non-default field into a seed of 1; skipping defaults keeps the hash
    /// equal for messages that Equals treats as equal.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      // The private field is tested so a null group is skipped before QuestionGroup.GetHashCode
      // would be called on it.
      if (questionGroup_ != null) hash ^= QuestionGroup.GetHashCode();
      if (IsVisual != false) hash ^= IsVisual.GetHashCode();
      // An empty string is skipped, the same rule the serializer uses to decide whether the field
      // is present.
      if (ClientName.Length != 0) hash ^= ClientName.GetHashCode();
      if (IsDemographicData != false) hash ^= IsDemographicData.GetHashCode();
      if (IsCustomizeDemographicData != false) hash ^= IsCustomizeDemographicData.GetHashCode();
      if (IsLbs != false) hash ^= IsLbs.GetHashCode();
      if (DemographicField.Length != 0) hash ^= DemographicField.GetHashCode();
      if (RequiredAnswerCount != 0) hash ^= RequiredAnswerCount.GetHashCode();
      if (MaxAnswerCount != 0) hash ^= MaxAnswerCount.GetHashCode();
      if (MinAnswerCount != 0) hash ^= MinAnswerCount.GetHashCode();
      if (RandomCategoryCount != 0) hash ^= RandomCategoryCount.GetHashCode();
      if (IsRandomizable != false) hash ^= IsRandomizable.GetHashCode();
      if (IsScreening != false) hash ^= IsScreening.GetHashCode();
      if (IsEvokeEnabled != false) hash ^= IsEvokeEnabled.GetHashCode();
      if (IsLoopMerge != false) hash ^= IsLoopMerge.GetHashCode();
      if (DisplayResultCategory != false) hash ^= DisplayResultCategory.GetHashCode();
      if (IsDynamicAnswers != false) hash ^= IsDynamicAnswers.GetHashCode();
      if (IsAnchored != false) hash ^= IsAnchored.GetHashCode();
      if (PollId != 0UL) hash ^= PollId.GetHashCode();
      if (TempId.Length != 0) hash ^= TempId.GetHashCode();
      if (PollQuestionInstanceId != 0UL) hash ^= PollQuestionInstanceId.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (QuestionType.Length != 0) hash ^= QuestionType.GetHashCode();
      if (FormType.Length != 0) hash ^= FormType.GetHashCode();
      // The map and the lists are always hashed, even when empty; an empty collection contributes
      // the same value each time, so equal messages still match.
      hash ^= Metadata.GetHashCode();
      if (State.Length != 0) hash ^= State.GetHashCode();
      if (Order != 0UL) hash ^= Order.GetHashCode();
      hash ^= languageQuestions_.GetHashCode();
      hash ^= tags_.GetHashCode();
      if (ExpirationTimeSpan.Length != 0) hash ^= ExpirationTimeSpan.GetHashCode();
      if (ExpirationMinutes != 0L) hash ^= ExpirationMinutes.GetHashCode();
      if (DefaultLanguage.Length != 0) hash ^= DefaultLanguage.GetHashCode();
      if (ChartTypeId != 0UL) hash ^= ChartTypeId.GetHashCode();
      if (ParentQuestionId != 0UL) hash ^= ParentQuestionId.GetHashCode();
      if (QuestionRelationshipId != 0UL) hash ^= QuestionRelationshipId.GetHashCode();
      hash ^= paths_.GetHashCode();
      if (Id != 0UL) hash ^= Id.GetHashCode();
      // Unknown fields join the hash only once some have been stored, matching how Equals compares
      // them.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Produces diagnostic JSON for logs and the debugger; it is not meant as a stable
    /// serialization format.
    /// </summary>
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// WriteRawMessage routes through IBufferMessage to InternalWriteTo, so all encoding logic
    /// lives in that one method.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    /// <summary>
    /// Writes fields in ascending field-number order, each as a precomputed tag followed by its
    /// value, and skips any field holding its default. The byte count must equal what CalculateSize
    /// returns, because callers size the buffer from it.
    /// </summary>
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tag 10 is field 1 with wire type 2; WriteMessage writes the group's length prefix and then
      // its own fields.
      if (questionGroup_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(QuestionGroup);
      }
      if (IsVisual != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsVisual);
      }
      if (ClientName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ClientName);
      }
      if (IsDemographicData != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsDemographicData);
      }
      if (IsCustomizeDemographicData != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsCustomizeDemographicData);
      }
      if (IsLbs != false) {
        output.WriteRawTag(48);
        output.WriteBool(IsLbs);
      }
      if (DemographicField.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(DemographicField);
      }
      if (RequiredAnswerCount != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(RequiredAnswerCount);
      }
      if (MaxAnswerCount != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(MaxAnswerCount);
      }
      if (MinAnswerCount != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(MinAnswerCount);
      }
      if (RandomCategoryCount != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(RandomCategoryCount);
      }
      if (IsRandomizable != false) {
        output.WriteRawTag(96);
        output.WriteBool(IsRandomizable);
      }
      if (IsScreening != false) {
        output.WriteRawTag(104);
        output.WriteBool(IsScreening);
      }
      if (IsEvokeEnabled != false) {
        output.WriteRawTag(112);
        output.WriteBool(IsEvokeEnabled);
      }
      if (IsLoopMerge != false) {
        output.WriteRawTag(120);
        output.WriteBool(IsLoopMerge);
      }
      if (DisplayResultCategory != false) {
        // Field 16 is the first that needs a two-byte tag: 16 times 8 is 128, which as a varint
        // becomes 128 then 1.
        output.WriteRawTag(128, 1);
        output.WriteBool(DisplayResultCategory);
      }
      if (IsDynamicAnswers != false) {
        output.WriteRawTag(136, 1);
        output.WriteBool(IsDynamicAnswers);
      }
      if (IsAnchored != false) {
        output.WriteRawTag(144, 1);
        output.WriteBool(IsAnchored);
      }
      if (PollId != 0UL) {
        output.WriteRawTag(152, 1);
        output.WriteUInt64(PollId);
      }
      if (TempId.Length != 0) {
        output.WriteRawTag(162, 1);
        output.WriteString(TempId);
      }
      if (PollQuestionInstanceId != 0UL) {
        output.WriteRawTag(168, 1);
        output.WriteUInt64(PollQuestionInstanceId);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(178, 1);
        output.WriteString(Name);
      }
      if (QuestionType.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(QuestionType);
      }
      if (FormType.Length != 0) {
        output.WriteRawTag(194, 1);
        output.WriteString(FormType);
      }
      // The map is written here, between fields 24 and 26, to keep ascending order; an empty map
      // writes nothing.
      metadata_.WriteTo(ref output, _map_metadata_codec);
      if (State.Length != 0) {
        output.WriteRawTag(210, 1);
        output.WriteString(State);
      }
      if (Order != 0UL) {
        output.WriteRawTag(216, 1);
        output.WriteUInt64(Order);
      }
      // Each element of both lists is written under its own tag, so an empty list adds no bytes.
      languageQuestions_.WriteTo(ref output, _repeated_languageQuestions_codec);
      tags_.WriteTo(ref output, _repeated_tags_codec);
      if (ExpirationTimeSpan.Length != 0) {
        output.WriteRawTag(242, 1);
        output.WriteString(ExpirationTimeSpan);
      }
      if (ExpirationMinutes != 0L) {
        output.WriteRawTag(248, 1);
        output.WriteInt64(ExpirationMinutes);
      }
      if (DefaultLanguage.Length != 0) {
        // Field 32 as a string: 32 times 8 plus 2 is 258, whose varint bytes are 130 then 2.
        output.WriteRawTag(130, 2);
        output.WriteString(DefaultLanguage);
      }
      if (ChartTypeId != 0UL) {
        output.WriteRawTag(136, 2);
        output.WriteUInt64(ChartTypeId);
      }
      if (ParentQuestionId != 0UL) {
        output.WriteRawTag(144, 2);
        output.WriteUInt64(ParentQuestionId);
      }
      if (QuestionRelationshipId != 0UL) {
        output.WriteRawTag(152, 2);
        output.WriteUInt64(QuestionRelationshipId);
      }
      paths_.WriteTo(ref output, _repeated_paths_codec);
      if (Id != 0UL) {
        // Field 37 with wire type 0 gives 296, written as the varint bytes 168 then 2.
        output.WriteRawTag(168, 2);
        output.WriteUInt64(Id);
      }
      // Unrecognized tags collected while parsing go last, after all known fields.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Returns the exact number of bytes InternalWriteTo will emit, summing tag length plus payload
    /// for each non-default field with the same conditions as the writer. For example, ClientName
    /// "abc" adds 1 tag byte, 1 length byte and 3 data bytes, 5 in all.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (questionGroup_ != null) {
        // One tag byte plus the group's body size and its varint length prefix, both included by
        // ComputeMessageSize.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(QuestionGroup);
      }
      if (IsVisual != false) {
        // A true bool is one tag byte plus one payload byte.
        size += 1 + 1;
      }
      if (ClientName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientName);
      }
      if (IsDemographicData != false) {
        size += 1 + 1;
      }
      if (IsCustomizeDemographicData != false) {
        size += 1 + 1;
      }
      if (IsLbs != false) {
        size += 1 + 1;
      }
      if (DemographicField.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DemographicField);
      }
      if (RequiredAnswerCount != 0) {
        // An int32 varint grows with magnitude: 5 costs 1 byte, so the field adds 2, while any
        // negative value is sign-extended to 10 bytes, so the field adds 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RequiredAnswerCount);
      }
      if (MaxAnswerCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxAnswerCount);
      }
      if (MinAnswerCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MinAnswerCount);
      }
      if (RandomCategoryCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomCategoryCount);
      }
      if (IsRandomizable != false) {
        size += 1 + 1;
      }
      if (IsScreening != false) {
        size += 1 + 1;
      }
      if (IsEvokeEnabled != false) {
        size += 1 + 1;
      }
      if (IsLoopMerge != false) {
        size += 1 + 1;
      }
      if (DisplayResultCategory != false) {
        // Fields 16 through 37 need two tag bytes, so each of these sizes starts at 2 instead of
        // 1.
        size += 2 + 1;
      }
      if (IsDynamicAnswers != false) {
        size += 2 + 1;
      }
      if (IsAnchored != false) {
        size += 2 + 1;
      }
      if (PollId != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(PollId);
      }
      if (TempId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(TempId);
      }
      if (PollQuestionInstanceId != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(PollQuestionInstanceId);
      }
      if (Name.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (QuestionType.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(QuestionType);
      }
      if (FormType.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(FormType);
      }
      // Adds, for every entry, the outer tag, the entry length and the sizes of the key and value;
      // an empty map adds 0.
      size += metadata_.CalculateSize(_map_metadata_codec);
      if (State.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(State);
      }
      if (Order != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(Order);
      }
      size += languageQuestions_.CalculateSize(_repeated_languageQuestions_codec);
      size += tags_.CalculateSize(_repeated_tags_codec);
      if (ExpirationTimeSpan.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ExpirationTimeSpan);
      }
      if (ExpirationMinutes != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(ExpirationMinutes);
      }
      if (DefaultLanguage.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DefaultLanguage);
      }
      if (ChartTypeId != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(ChartTypeId);
      }
      if (ParentQuestionId != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(ParentQuestionId);
      }
      if (QuestionRelationshipId != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(QuestionRelationshipId);
      }
      size += paths_.CalculateSize(_repeated_paths_codec);
      if (Id != 0UL) {
        size += 2 + pb::CodedOutputStream.ComputeUInt64Size(Id);
      }
      // Unknown fields are counted only when present, matching the writer.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Copies in only the values of other that differ from the default, so merging can set a field
    /// but never clear it back to false, 0 or empty. Null other is ignored. Lists are appended, map
    /// entries from other overwrite same-key entries, and the nested group is merged field by
    /// field.
    /// </summary>
    public void MergeFrom(Question other) {
      if (other == null) {
        return;
      }
      // Creates an empty group first if needed, then merges into it rather than replacing it, so
      // existing group fields not set in other remain.
      if (other.questionGroup_ != null) {
        if (questionGroup_ == null) {
          QuestionGroup = new global::QuaviVio.MobileWeb.gRPCService.Questiongroup();
        }
        QuestionGroup.MergeFrom(other.QuestionGroup);
      }
      // A false in other is indistinguishable from an unset field, so it leaves this message's
      // value alone.
      if (other.IsVisual != false) {
        IsVisual = other.IsVisual;
      }
      if (other.ClientName.Length != 0) {
        ClientName = other.ClientName;
      }
      if (other.IsDemographicData != false) {
        IsDemographicData = other.IsDemographicData;
      }
      if (other.IsCustomizeDemographicData != false) {
        IsCustomizeDemographicData = other.IsCustomizeDemographicData;
      }
      if (other.IsLbs != false) {
        IsLbs = other.IsLbs;
      }
      if (other.DemographicField.Length != 0) {
        DemographicField = other.DemographicField;
      }
      if (other.RequiredAnswerCount != 0) {
        RequiredAnswerCount = other.RequiredAnswerCount;
      }
      if (other.MaxAnswerCount != 0) {
        MaxAnswerCount = other.MaxAnswerCount;
      }
      if (other.MinAnswerCount != 0) {
        MinAnswerCount = other.MinAnswerCount;
      }
      if (other.RandomCategoryCount != 0) {
        RandomCategoryCount = other.RandomCategoryCount;
      }
      if (other.IsRandomizable != false) {
        IsRandomizable = other.IsRandomizable;
      }
      if (other.IsScreening != false) {
        IsScreening = other.IsScreening;
      }
      if (other.IsEvokeEnabled != false) {
        IsEvokeEnabled = other.IsEvokeEnabled;
      }
      if (other.IsLoopMerge != false) {
        IsLoopMerge = other.IsLoopMerge;
      }
      if (other.DisplayResultCategory != false) {
        DisplayResultCategory = other.DisplayResultCategory;
      }
      if (other.IsDynamicAnswers != false) {
        IsDynamicAnswers = other.IsDynamicAnswers;
      }
      if (other.IsAnchored != false) {
        IsAnchored = other.IsAnchored;
      }
      if (other.PollId != 0UL) {
        PollId = other.PollId;
      }
      if (other.TempId.Length != 0) {
        TempId = other.TempId;
      }
      if (other.PollQuestionInstanceId != 0UL) {
        PollQuestionInstanceId = other.PollQuestionInstanceId;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.QuestionType.Length != 0) {
        QuestionType = other.QuestionType;
      }
      if (other.FormType.Length != 0) {
        FormType = other.FormType;
      }
      // Keys present in both maps take other's value; keys only in this map stay.
      metadata_.MergeFrom(other.metadata_);
      if (other.State.Length != 0) {
        State = other.State;
      }
      if (other.Order != 0UL) {
        Order = other.Order;
      }
      // Appends other's items after the existing ones, so merging the same message twice
      // duplicates them.
      languageQuestions_.Add(other.languageQuestions_);
      tags_.Add(other.tags_);
      if (other.ExpirationTimeSpan.Length != 0) {
        ExpirationTimeSpan = other.ExpirationTimeSpan;
      }
      if (other.ExpirationMinutes != 0L) {
        ExpirationMinutes = other.ExpirationMinutes;
      }
      if (other.DefaultLanguage.Length != 0) {
        DefaultLanguage = other.DefaultLanguage;
      }
      if (other.ChartTypeId != 0UL) {
        ChartTypeId = other.ChartTypeId;
      }
      if (other.ParentQuestionId != 0UL) {
        ParentQuestionId = other.ParentQuestionId;
      }
      if (other.QuestionRelationshipId != 0UL) {
        QuestionRelationshipId = other.QuestionRelationshipId;
      }
      paths_.Add(other.paths_);
      if (other.Id != 0UL) {
        Id = other.Id;
      }
      // Combines both unknown-field sets; the result stays null only when neither side has any.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// ReadRawMessage sets up a parse context and calls InternalMergeFrom, so reading always merges
    /// into the current values rather than resetting them.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    /// <summary>
    /// Reads tag after tag until ReadTag returns 0 at end of input, and stores each value by its
    /// exact tag. A repeated scalar field keeps the last value read, while repeated occurrences of
    /// the group are merged.
    /// </summary>
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // The switch is on the full tag, field number and wire type together, so a known field
      // arriving with an unexpected wire type falls to default; field 2 sent as length-delimited,
      // tag 18, is kept as unknown.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognized tags are stored rather than dropped, so they are written back out by
          // InternalWriteTo.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        // A second occurrence of tag 10 merges into the existing group instead of replacing it.
        case 10: {
          if (questionGroup_ == null) {
            QuestionGroup = new global::QuaviVio.MobileWeb.gRPCService.Questiongroup();
          }
          input.ReadMessage(QuestionGroup);
          break;
        }
        case 16: {
          IsVisual = input.ReadBool();
          break;
        }
        case 26: {
          ClientName = input.ReadString();
          break;
        }
        case 32: {
          IsDemographicData = input.ReadBool();
          break;
        }
        case 40: {
          IsCustomizeDemographicData = input.ReadBool();
          break;
        }
        case 48: {
          IsLbs = input.ReadBool();
          break;
        }
        case 58: {
          DemographicField = input.ReadString();
          break;
        }
        case 64: {
          RequiredAnswerCount = input.ReadInt32();
          break;
        }
        case 72: {
          MaxAnswerCount = input.ReadInt32();
          break;
        }
        case 80: {
          MinAnswerCount = input.ReadInt32();
          break;
        }
        case 88: {
          RandomCategoryCount = input.ReadInt32();
          break;
        }
        case 96: {
          IsRandomizable = input.ReadBool();
          break;
        }
        case 104: {
          IsScreening = input.ReadBool();
          break;
        }
        case 112: {
          IsEvokeEnabled = input.ReadBool();
          break;
        }
        case 120: {
          IsLoopMerge = input.ReadBool();
          break;
        }
        // Reading the two-byte tag 128,1 yields the single value 128, so the cases use decoded tag
        // numbers, not raw bytes.
        case 128: {
          DisplayResultCategory = input.ReadBool();
          break;
        }
        case 136: {
          IsDynamicAnswers = input.ReadBool();
          break;
        }
        case 144: {
          IsAnchored = input.ReadBool();
          break;
        }
        case 152: {
          PollId = input.ReadUInt64();
          break;
        }
        case 162: {
          TempId = input.ReadString();
          break;
        }
        case 168: {
          PollQuestionInstanceId = input.ReadUInt64();
          break;
        }
        case 178: {
          Name = input.ReadString();
          break;
        }
        case 186: {
          QuestionType = input.ReadString();
          break;
        }
        case 194: {
          FormType = input.ReadString();
          break;
        }
        // Each occurrence carries one map entry; a repeated key keeps the last value parsed.
        case 202: {
          metadata_.AddEntriesFrom(ref input, _map_metadata_codec);
          break;
        }
        case 210: {
          State = input.ReadString();
          break;
        }
        case 216: {
          Order = input.ReadUInt64();
          break;
        }
        // Each tag 226 adds one LanguageQuestion to the end of the list, in wire order.
        case 226: {
          languageQuestions_.AddEntriesFrom(ref input, _repeated_languageQuestions_codec);
          break;
        }
        case 234: {
          tags_.AddEntriesFrom(ref input, _repeated_tags_codec);
          break;
        }
        case 242: {
          ExpirationTimeSpan = input.ReadString();
          break;
        }
        case 248: {
          ExpirationMinutes = input.ReadInt64();
          break;
        }
        // Decoded tag 258 is field 32, DefaultLanguage, which the writer emitted as the bytes 130
        // then 2.
        case 258: {
          DefaultLanguage = input.ReadString();
          break;
        }
        case 264: {
          ChartTypeId = input.ReadUInt64();
          break;
        }
        case 272: {
          ParentQuestionId = input.ReadUInt64();
          break;
        }
        case 280: {
          QuestionRelationshipId = input.ReadUInt64();
          break;
        }
        case 290: {
          paths_.AddEntriesFrom(ref input, _repeated_paths_codec);
          break;
        }
        // Tag 296 is field 37, the highest field this class knows; anything beyond it goes to
        // unknown fields.
        case 296: {
          Id = input.ReadUInt64();
          break;
        }
      }
      }
    }

  }
  #endregion

}
#endregion Designer generated code
