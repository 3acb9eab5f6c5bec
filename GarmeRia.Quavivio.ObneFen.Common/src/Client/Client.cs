/*
 * Defines the serializable data shapes for a survey session: the user, the per-user poll state
 * with its responses, inbound and outbound messages, answers, rule inputs and callback settings.
 * ContextUserPollState owns the list of ContextUserResponse objects. It filters them into active
 * and deleted views by comparing State to "Deleted". Each response derives its elapsed time from
 * its own ask and answer timestamps. QuavivioSurveyContext bundles the poll, questions, user, poll
 * state and inbound message into one object. Each Clone method deep-copies by serializing to JSON
 * with Newtonsoft defaults and reading the result back.
 */
using GarmeRia.Quavivio.ObneFen.Common.Models;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace GarmeRia.Quavivio.ObneFen.Common.Client
{
	/// <summary>
	/// Pairs a NextAction with the QuestionModel it applies to. Both are data members, so Clone
	/// copies both.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ContextAbortedAction
	{
		[DataMember]
		public NextAction Action { get; set; }
		[DataMember]
		public QuestionModel Question { get; set; }

		/// <summary>
		/// Deep copy by JSON round trip. Because the class carries [DataContract], Newtonsoft only
		/// writes [DataMember] members, so anything not marked that way is not carried into the
		/// copy.
		/// </summary>
		public ContextAbortedAction Clone() => JsonConvert.DeserializeObject<ContextAbortedAction>(JsonConvert.SerializeObject(this));
	}

	/// <summary>
	/// Has no serialization attributes, so Newtonsoft writes all of its public properties. UserId
	/// here is a long, while ContextUserPollState.UserId is a string, and no code here converts
	/// between them.
	/// </summary>
	public class ContextUser
	{
		public string UserGuid { get; set; }
		public string MobileNumber { get; set; }
		public long UserId { get; set; }
	}

	[Serializable]
	[DataContract]
	public class ContextUserPollState
	{
		/// <summary>
		/// Creates the collections so that ActiveResponses and DeletedResponses can filter
		/// Responses without a null check. The demographic dictionaries, ClientData,
		/// PhoneCallStatuses and ReContacts are not created here and stay null until set.
		/// </summary>
		public ContextUserPollState()
		{
			Responses = new List<ContextUserResponse>();
			QuestionLoops = new Dictionary<string, List<QuestionLoop>>();
			AnswerLoops = new Dictionary<string, List<AnswerLoop>>();
            Metadata = new Dictionary<string, string>();
			AnsweredLoops = new HashSet<string>();
        }

        #region Jsonmodels

        /// <summary>
        /// These four members are serialized under their exact lowercase and underscore-prefixed
        /// names.
        /// </summary>
        [DataMember]
        public bool _deleted { get; set; }
        [DataMember]
        public string _id { get; set; }
        [DataMember]
        public string _rev { get; set; }
        [DataMember]
        public string type { get; set; }



        #endregion

        /// <summary>
        /// Reads and writes _rev directly, so only the "_rev" key appears in JSON. JsonIgnore keeps
        /// the same value from being written a second time under this name.
        /// </summary>
        [JsonIgnore]
        public string Revision
        {
            get { return _rev; }
            set { _rev = value; }
        }

        /// <summary>
        /// Independent of _id. Nothing in this class copies one into the other.
        /// </summary>
        [DataMember]
		public string Id{ get; set; }
		
		[DataMember]
		public virtual string Title{ get; set; }
		
		[DataMember]
		public virtual string MobileNumber{ get; set; }
		
		[DataMember]
		public virtual string PollId{ get; set; }
		
		[DataMember]
		public virtual string UserId{ get; set; }

		[DataMember]
		public virtual string UserAltId { get; set; }

        [DataMember]
		public Nullable<System.DateTime> CreatedDate{ get; set; }
		
		[DataMember]
		public Nullable<System.DateTime> ModifiedDate{ get; set; }
		
		[DataMember]
		public string State{ get; set; }
		
		[DataMember]
		public string CreditProcessingState{ get; set; }
		
		[DataMember]
		public Nullable<System.DateTime> ExpireDate{ get; set; }
		
		[DataMember]
		public string CreditCurrency{ get; set; }
		
		[DataMember]
		public string CreditAmount{ get; set; }
		
		[DataMember]
		public string QuestionCount{ get; set; }
		
		[DataMember]
		public string Language{ get; set; }
		
		[DataMember]
		public string Source{ get; set; }
		
		[DataMember]
		public Dictionary<string, string> UserPollStateDemographics { get; set; }

		[DataMember]
		public Dictionary<string, string> UserExistingDemographics { get; set; }

		[DataMember]
        public Dictionary<string, string> Metadata { get; set; }

		[DataMember]
		public ContextUserResponse CurrentUserResponse { get; set; }

		/// <summary>
		/// Not nullable, so an unset value is DateTime.MinValue rather than null.
		/// </summary>
		[DataMember]
		public DateTime NextCreditRetryTime { get; set; }

		[DataMember]
		public Nullable<int> RetryCount{ get; set; }
		
		[DataMember]
		public string SurveyType{ get; set; }

		[DataMember]
		public int? AppInstallQuestions { get; set; }
		
		[DataMember]
		public Nullable<long> DynamicRecipientListId{ get; set; }
		
		[DataMember]
		public List<ContextUserResponse> Responses { get; set; }

		/// <summary>
		/// Lazy LINQ query that reflects Responses at the moment it is enumerated. Null entries are
		/// skipped. Any State other than the exact, case-sensitive "Deleted", including null,
		/// counts as active. Responses must not be null, or Where throws.
		/// </summary>
		[JsonIgnore]
		[System.Runtime.Serialization.IgnoreDataMember]
		public IEnumerable<ContextUserResponse> ActiveResponses
        {
            get
            {
                return Responses.Where(r => r != null && r.State != "Deleted");
            }
        }

		/// <summary>
		/// Complement of ActiveResponses over the non-null entries. Together the two views cover
		/// every non-null response exactly once.
		/// </summary>
		[JsonIgnore]
		[System.Runtime.Serialization.IgnoreDataMember]
		public IEnumerable<ContextUserResponse> DeletedResponses
        {
            get
            {
                return Responses.Where(r => r != null && r.State == "Deleted");
            }
        }
		
		[DataMember]
		public string TaskType{ get; set; }
		
		[DataMember]
		public string TopupText{ get; set; }
		
		[DataMember]
		public string RunSource { get; set; }

		[DataMember]
		public Nullable<long> DRLId { get; set; }
		
		[DataMember]
		public int PollVersion{ get; set; }

		[DataMember]
		public string EnumeratorId { get; set; }

		[DataMember]
		public string AppVersion { get; set; }
		
		/// <summary>
		/// A set, so adding the same loop key twice leaves a single entry.
		/// </summary>
		[DataMember]
		public HashSet<string> AnsweredLoops { get; set; }

		[DataMember]
        public Dictionary<string, List<QuestionLoop>> QuestionLoops { get; set; }

		/// <summary>
		/// Held separately from the QuestionLoops dictionary, and nothing here keeps the two in
		/// step. The same holds for AnswerLoop and AnswerLoops.
		/// </summary>
		[DataMember]
		public QuestionLoop QuestionLoop {get; set;}
		
		[DataMember]
        public Dictionary<string, List<AnswerLoop>> AnswerLoops { get; set; }
		
		[DataMember]
		public AnswerLoop AnswerLoop {get; set;}

		[DataMember]
		public Dictionary<string, object> ClientData { get; set; }

        [DataMember]
        public bool? IsOffline { get; set; }

		[DataMember]
		public DateTime? CallDate { get; set; }

		[DataMember]
		public ContextAbortedAction AbortedAction { get; set; }

		[DataMember]
		public ResumeInfo ResumeInfo { get; set; }
		
		[DataMember]
		public List<PhoneCallStatus> PhoneCallStatuses { get; set; }

		[DataMember]
		public List<ReContact> ReContacts { get; set; }

		/// <summary>
		/// Deep copy by JSON round trip, limited to [DataMember] members. The copied responses keep
		/// their State, so the copy's ActiveResponses and DeletedResponses give the same split as
		/// the source.
		/// </summary>
		public ContextUserPollState Clone() => JsonConvert.DeserializeObject<ContextUserPollState>(JsonConvert.SerializeObject(this));
    }

	[Serializable]
    [DataContract]
    public class ResumeInfo
    {

        [DataMember]
        public DateTime ResumeDate { get; set; }

        [DataMember]
        public string CallbackId { get; set; }

        [DataMember]
        public string ResumedFromUserPollStateId { get; set; }

        /// <summary>
        /// Defaults to false when the value is absent from the JSON.
        /// </summary>
        [DataMember]
        public bool IsMidSurveyResume { get; set; } = false;
    }

	[Serializable]
    [DataContract]
    public class PhoneCallStatus
    {
        [DataMember]
        public DateTime TimeUtc { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

    }

	[Serializable]
	[DataContract]
    public class ContextUserResponse
    {
        /// <summary>
        /// Collections that have initializers (Matches, Metadata, GroupQuestionResponses) are
        /// already non-null before this empty body runs.
        /// </summary>
        public ContextUserResponse()
        {
        }

		#region Jsonmodels

        [DataMember]
        public bool _deleted { get; set; }
        [DataMember]
        public string _id { get; set; }
        [DataMember]
        public string _rev { get; set; }
        [DataMember]
        public string type { get; set; }

        #endregion

        [JsonIgnore]
        public string Revision
        {
            get { return _rev; }
            set { _rev = value; }
        }

        [DataMember]
		public string Id{ get; set; }

		[DataMember]
		public virtual int ResponseOrder{ get; set; }
		[DataMember]
		public virtual int QuestionOrder{ get; set; }
		[DataMember]
		public virtual string PollId{ get; set; }
		[DataMember]
		public virtual string UserId{ get; set; }
		[DataMember]
		public Nullable<System.DateTime> CreatedDate{ get; set; }
		[DataMember]
		public Nullable<System.DateTime> ModifiedDate{ get; set; }
		[DataMember]
		public long PollQuestionInstanceId{ get; set; }
		[DataMember]
		public long QuestionId{ get; set; }
		[DataMember]
		public string QuestionName{ get; set; }
		[DataMember]
		public string QuestionType{ get; set; }
		[DataMember]
		public string UserPollStateId{ get; set; }
		[DataMember]
		public string QuestionText{ get; set; }
		[DataMember]
		public string AnswerText{ get; set; }
		[DataMember]
		public string Notes{ get; set; }
		[DataMember]
		public bool IsDemographicData{ get; set; }
		[DataMember]
		public bool IsCallBackDemographic{ get; set; }
		[DataMember]
		public string DemographicField { get; set; }
		[DataMember]
		public string FormType { get; set; }

		/// <summary>
		/// A new response starts as "Open". Only the value "Deleted" changes the behaviour of
		/// QuestionAnswerTime and of the poll state's filtered views.
		/// </summary>
		[DataMember]
		public string State { get; set; } = "Open";

        /// <summary>
        /// Neither a data member nor written by JSON, so it is not persisted, and Clone resets it
        /// to 0.
        /// </summary>
        [JsonIgnore]
        public double DeletedResponseTime { get; set; }

        /// <summary>
        /// Answer time minus ask time, in seconds. Subtracting nullable DateTimes gives null when
        /// either side is null, which returns 0. For example, asked at 10:00:00 and answered at
        /// 10:00:45 gives 45. An answer time earlier than the ask time gives a negative number. The
        /// value is written to JSON but has no setter, so an incoming value is ignored and
        /// recomputed.
        /// </summary>
        [DataMember]
        public double TotalResponseTime
        {
            get
            {
                var answerTime = QuestionAnswerTime;
                var askTime = QuestionAskTime;
                var totalResponseTime = answerTime - askTime;
                return totalResponseTime == null ? 0 : totalResponseTime.GetValueOrDefault().TotalSeconds;
            }
        }

		/// <summary>
		/// Falls back to CreatedDate when AskTime is null. Not a data member, so it is always
		/// derived and never stored.
		/// </summary>
		public DateTime? QuestionAskTime
		{
			get { return AskTime ?? CreatedDate; }
		}

        /// <summary>
        /// A live response uses UpdatedDate, falling back to ModifiedDate. A "Deleted" response
        /// uses only ModifiedDate even when UpdatedDate is set. For example, with UpdatedDate 10:05
        /// and ModifiedDate 10:09, an open response yields 10:05 and a deleted one yields 10:09.
        /// </summary>
        public DateTime? QuestionAnswerTime
		{
			get { return State != "Deleted" ? UpdatedDate ?? ModifiedDate : ModifiedDate; }
		}
		
		[DataMember]
		public string OutgoingMessageGuid{ get; set; }
		[DataMember]
		public string OutgoingMessageId{ get; set; }
		[DataMember]
		public string MessageDeliveryState{ get; set; }
		[DataMember]
		public Nullable<long> AccountId{ get; set; }
		[DataMember]
		public Nullable<System.DateTime> ReceivedTime{ get; set; }
		[DataMember]
		public Nullable<System.DateTime> ExpireTime{ get; set; }
		[DataMember]
		public Nullable<System.DateTime> AskTime{ get; set; }
		[DataMember]
		public bool IsRandomizedAnswers{ get; set; }
		[DataMember]
		public string IncomingMessageGuid{ get; set; }
		[DataMember]
		public List<string> RandomizedAnswerCategories{ get; set; }
		[DataMember]
		public string ResponseGuid{ get; set; }
		[DataMember]
		public string AnswerLoopId{ get; set; }
		[DataMember]
		public string LoopId{ get; set; }
		[DataMember]
		public string Language{ get; set; }
		[DataMember]
		public Nullable<System.DateTime> UpdatedDate{ get; set; }
		[DataMember]
		public Dictionary<string, string> Household{ get; set; }
		[DataMember]
		public Nullable<bool> IsHHIdEnabled{ get; set; }
		/// <summary>
		/// Starts empty, but JSON holding an explicit null for this key replaces it with null.
		/// </summary>
		[DataMember]
		public List<Match> Matches{ get; set; } = new List<Match>();
		[DataMember]
		public Nullable<long> QuestionGroupId{ get; set; }
		[DataMember]
		public Dictionary<string, string> Metadata { get; set; } = new Dictionary<string, string>();
		/// <summary>
		/// Responses to the other questions of a shared-view group, kept with this one.
		/// </summary>
		[DataMember]
		public List<ContextUserResponse> GroupQuestionResponses { get; set; } = new List<ContextUserResponse>();

		/// <summary>
		/// The nested GroupQuestionResponses and Matches are copied recursively by the same round
		/// trip.
		/// </summary>
		public ContextUserResponse Clone() => JsonConvert.DeserializeObject<ContextUserResponse>(JsonConvert.SerializeObject(this));
    }

	/// <summary>
	/// Has no [DataContract], so all public properties are written, including the computed
	/// MatchedValue and MatchedKeyValue. On reading, those two have no setter and are ignored.
	/// </summary>
	public class Match
    {
        public string Category { get; set; }

        public string OriginalCategory { get; set; }

        public string OriginalQuestionName { get; set; }

        public string MatchedAnswerType { get; set; }

        public List<MatchedValue> MatchedValues { get; set; }

        public string QuestionType { get; set; }

        public bool QuestionOpenEnded { get; set; }

        /// <summary>
        /// The first matched value, and its "key::value" form when that value carries a key.
        /// </summary>
        public string MatchedValue => MatchedValues?.FirstOrDefault()?.Value;

        /// <summary>
        /// With a first entry of Key "A" and Value "yes" the result is "A::yes". A null Value gives
        /// "A::". An empty or missing key, or a null or empty MatchedValues list, gives null. The
        /// null check on the key runs first, so First() is only reached when at least one entry
        /// exists.
        /// </summary>
        public string MatchedKeyValue => string.IsNullOrEmpty(MatchedValues?.FirstOrDefault()?.Key) ? null : MatchedValues.First().Key + "::" + MatchedValue;
    }

    public class MatchedValue
    {
        public string Value { get; set; }
        public string ResultValue { get; set; }
        public string Key { get; set; }
    }

	/// <summary>
	/// Plain holder of a matched value, the user's responses and demographics. It has no behaviour
	/// of its own.
	/// </summary>
	public class QuaviVioJSContext
    {
        public string MatchedValue { get; set; }
        public List<ContextUserResponse> UserResponses { get; set; }
        public Dictionary<string, string> UserDemographics { get; set; }
    }

	public class QuavivioSurveyContext
    {
        public Poll Poll { get; set; }

        public List<QuestionModel> Questions { get; set; }

        public List<PollDisposition> PollDispositions { get; set; }

        public ContextUser User { get; set; }

        public ContextUserPollState UserPollState { get; set; }

        public InboundQuaviVioMessage InboundQuaviVioMessage { get; set; }
       
        /// <summary>
        /// Starts as an empty dictionary, so entries can be added without a null check.
        /// </summary>
        public Dictionary<string,int> EvenDistributionData { get; set; } = new Dictionary<string, int>();

        /// <summary>
        /// This class has no [DataContract], so every public property is written. Nested types
        /// still follow their own attributes, so values such as a response's DeletedResponseTime do
        /// not survive the copy.
        /// </summary>
        public QuavivioSurveyContext Clone() => JsonConvert.DeserializeObject<QuavivioSurveyContext>(JsonConvert.SerializeObject(this));
       
    }

	/// <summary>
	/// Inherits User from RuleContext and adds the response and demographic inputs plus the matched
	/// value.
	/// </summary>
	public class QuestionRuleContext : RuleContext
	{
		public IEnumerable<UserResponseRuleContext> UserResponseRuleContexts { get; set; }
		public IEnumerable<DemographicRuleContext> DemographicRuleContexts { get; set; }
		public string MatchedValue { get; set; }
	}
	public class RuleContext
	{
		public ContextUser User { get; set; }
	}

	/// <summary>
	/// All answer data is carried as strings. Answers and AnswerValues are single strings rather
	/// than lists.
	/// </summary>
	public class UserResponseRuleContext
	{
		public string QuestionName { get; set; }
		public long QuestionId { get; set; }
		public string QuestionType { get; set; }
		public string AnswerState { get; set; }
		public string Answers { get; set; }
		public string AnswerValues { get; set; }
		public string OriginalCategory { get; set; }
        public string AlteredQuestionName { get; set; }
        public string Category { get; set; }
    }

	public class DemographicRuleContext
	{
		public string DemographicName { get; set; }
		public string DemographicValue { get; set; }
	}

	/// <summary>
	/// Adds numeric user, poll and question-instance ids to the shared Message fields. Here they
	/// are longs, where the poll state and responses use strings for UserId and PollId.
	/// </summary>
	[Serializable]
    [DataContract]
    public class InboundQuaviVioMessage : Message
	{
		[DataMember]
		public long UserId { get; set; }

		[DataMember]
        public long PollId { get; set; }

		[DataMember]
        public long PollQuestionInstanceId { get; set; }
	}

	/// <summary>
	/// Data members are written under their property names. Answers is an IEnumerable, so a lazy
	/// sequence assigned to it is enumerated at the moment of serialization.
	/// </summary>
	[Serializable]
    [DataContract]
    public class OutboundQuaviVioMessage
	{
		[DataMember]
		public string Culture { get; set; }
		[DataMember]
		public IEnumerable<Answer> Answers { get; set; }

		[DataMember]
		public string QuestionType { get; set; }
		[DataMember]
		public string QuestionName { get; set; }
		[DataMember]
		public QuavivioOutgoingMessage Message { get; set; }

		[DataMember]
		public long PollQuestionInstanceId { get; set; }
		[DataMember]
		public string ResponseType { get; set; }
		[DataMember]
		public string FormType { get; set; }
		[DataMember]
		public Guid AccountIdentifier { get; set; }
		[DataMember]
		public DateTime SubmissionDate { get; set; }
		[DataMember]
		public long PreviousUserResponseId { get; set; }
		[DataMember]
		public Guid ClientIdentifier { get; set; }
		[DataMember]
		public Dictionary<string, string> BinaryMetadata { get; set; }
		[DataMember]
		public Dictionary<string, string> QuestionMetadata { get; set; }
		[DataMember]
		public Dictionary<string, string> GroupResponses { get; set; }
		[DataMember]
		public bool EnablePrevious { get; set; }
		[DataMember]
		public string AbortReason { get; set; }
    }

    /// <summary>
    /// MessageProtocol is a public field rather than a property. Its [DataMember] attribute still
    /// includes it alongside the inherited members.
    /// </summary>
    public class QuavivioOutgoingMessage : Message
    {
        [DataMember]
        public string MessageProtocol;
        [DataMember]
        public DateTime TransmitDate { get; set; }
    }


	[Serializable]
    [DataContract]
    public class Message
	{
		[DataMember]
		public string SourceAddress { get; set; }
		[DataMember]
		public string TargetAddress { get; set; }
		[DataMember]
		public string Text { get; set; }
		[DataMember]
		public Guid TransactionGUID { get; set; }
		[DataMember]
		public Dictionary<string,string> MetaData { get; set; }
		[DataMember]
		public string MessageType { get; set; }
		[DataMember]
		public DateTime CreatedDate{ get; set; }
        [DataMember]
        public string QuaviVioEventType { get; set; }
    }

	/// <summary>
	/// MaxValue and MinValue are non-nullable doubles, so an unset bound reads as 0 and cannot be
	/// told apart from an explicit zero.
	/// </summary>
	[Serializable]
    [DataContract]
    public class Answer
	{
		[DataMember]
		public int Order { get; set; }
		[DataMember]
		public string Category { get; set; }
		[DataMember]
		public string ResultCategory { get; set; }
		[DataMember]
		public string RuleType { get; set; }
		[DataMember]
		public double MaxValue { get; set; }
		[DataMember]
		public double MinValue { get; set; }
		[DataMember]
		public Dictionary<string, string> Metadata { get; set; }
		[DataMember]
		public List<string> Triggers { get; set; }
		[DataMember]
		public List<List<string>> AnswerSets { get; set; }
		[DataMember]
		public bool IsEvoked { get; set; }
		[DataMember]
		public string AnswerType { get; set; }
		[DataMember]
        public string Culture { get; set; }
	}

    /// <summary>
    /// The property names are lowercase and the [DataMember] attributes give no Name, so the JSON
    /// keys are exactly resumePastMidnight and verificationResource.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CallBackSettings
    {
        [DataMember]
        public bool resumePastMidnight { get; set; }
        /// <summary>
        /// Maps a string key to the introduction and confirmation texts in CallBackResource. A
        /// missing key means no entry, and the whole dictionary is null when absent from the JSON.
        /// </summary>
        [DataMember]
        public Dictionary<string, CallBackResource> verificationResource { get; set; }
    }

    [Serializable]
    [DataContract]
    public class CallBackResource
    {
        [DataMember]
        public string introductionText { get; set; }
        [DataMember]
        public string confirmationText { get; set; }
    }
}
