/*
 * Models one user's assignment to a poll: its identifiers, versions, titles, reward amount and
 * currency, and a free-text state. PollState and TopupState are plain strings, and the STATE_
 * constants name the values this class lists for them, but nothing here restricts either property
 * to those values. The Poll-based constructor copies the poll's id, versions, title, task type and
 * expiry. Every other field, including Id, UserId and PollState, keeps its default until a caller
 * assigns it.
 */
using System;

namespace GarmeRia.Package.Survey.Models
{
    public class PollUserPoll
    {
        /// <summary>
        /// Some values differ from their identifiers (STATE_PARTIAL holds "PartialComplete",
        /// STATE_NO_CONTACT_END holds "NoContactEnded"), so use the constant rather than retyping
        /// the text.
        /// </summary>
        public const string STATE_RUNNING = "Running";
        public const string STATE_COMPLETED = "Completed";
        public const string STATE_PARTIAL = "PartialComplete";
        public const string STATE_NO_CONTACT_REVISIT = "NoContactRevisit";
        public const string STATE_NO_CONTACT_END = "NoContactEnded";
        public const string STATE_INELIGIBLE = "Ineligible";
        public const string STATE_INELIGIBLE_TOPUP = "IneligibleTopUp";
        public const string STATE_UNMATCHED_REJECTED = "UnmatchedRejected";
        public const string STATE_REFUSAL = "Refusal";
        public const string STATE_CALLBACK = "CallBack";
        public const string STATE_NONWORKINGNUMBER = "NonWorkingNumber";
        public const string STATE_CALL_DROPPED = "CallDropped";
        public const string STATE_ANSWERING_MACHINE = "AnsweringMachine";
        public const string STATE_NO_ANSWER = "NoAnswer";
        public const string STATE_DECLINED = "Declined";
        public const string STATE_QUOTAREACHED = "QuotaReached";
        public const string STATE_EXPIRED = "Expired";
        public const string STATE_MINEXCEEDREJECTED = "MinExceedRejected";
        public const string STATE_REJECTED = "Rejected";
        public const string STATE_LANGUAGE_PROBLEM = "LanguageProblem";
        public const string STATE_REFUSED_HOUSEHOLDS = "RefusedHouseholds";
        public const string STATE_REFUSED_TO_TAKE_PART = "RefusedToTakePart";
        public const string STATE_REFUSAL_PROXY_RESPONDENT_SELECTION = "RefusalProxyRespondentSelection";
        public const string STATE_REFUSAL_PROXY = "RefusalProxy";
        public const string STATE_REFUSAL_INTERVIEW = "RefusalInterview";
        public const string STATE_CONSENT_REFUSED = "ConsentRefused";
        public const string STATE_OTHER_NONRESPONSE = "OtherNonResponse";
        public const string STATE_LOST_INTERVIEW = "LostInterview";
        public const string STATE_FULL_INTERVIEW_DELETED = "FullInterviewDeleted";
        public const string STATE_PARTIAL_INTERVIEW_DELETED = "PartialInterviewDeleted";
        public const string STATE_FULL_INTERVIEW_QUALITY = "FullInterviewQuality";
        public const string STATE_PARTIAL_INTERVIEW_QUALITY = "PartialInterviewQuality";
        public const string STATE_FAILED_QUALITY_CONTROL = "FailedQualityControl";
        public const string STATE_ADDRESS_DELETED_QUALITY_CONTROL = "AddressDeletedQualityControl";
        public const string STATE_OTHER_UNKNOWN_ELIGIBILITY = "OtherUnknownEligibility";
        public const string STATE_UNKNOWN_ELIGIBILITY = "UnknownEligibility";
        public const string STATE_SUSPENDED_INTERVIEW = "SuspendedInterview";
        public const string STATE_APPOINTMENT_MADE = "AppointmentMade";
        public const string STATE_OTHER_SPECIFY = "OtherSpecify";
        /// <summary>
        /// Unlike the other entries, this one has no STATE_ prefix and its value contains a space.
        /// </summary>
        public const string SAMPLE_EXCHANGE = "Sample Exchange";
        public const string STATE_UNDER_REVIEW = "UnderReview";
        public const string STATE_DISCONNECTED = "Disconnected";


        /// <summary>
        /// Leaves every property at its default so callers can fill them with object initializers.
        /// </summary>
        public PollUserPoll()
        {
        }

        /// <summary>
        /// poll is dereferenced directly, so it must not be null. Title goes into ClientTitle, not
        /// PollTitle, and ExpireDate goes into ExpireTime; PollTitle, Id, UserId, PollState, Amount
        /// and Currency stay unset.
        /// </summary>
        public PollUserPoll(Poll poll)
        {
            PollId = poll.PollId;
            PollVersion = poll.PollVersion;
            QuestionsVersion = poll.QuestionsVersion;
            ClientTitle = poll.Title;
            TaskType = poll.TaskType;
            ExpireTime = poll.ExpireDate;
        }


        public string Id { get; set; }
        public long PollId { get; set; }
        public int PollVersion { get; set; }
        public long QuestionsVersion { get; set; }
        public string ClientTitle { get; set; }
        public string TaskType { get; set; }
        /// <summary>
        /// Stays null unless assigned directly or copied from the poll's ExpireDate.
        /// </summary>
        public DateTime? ExpireTime { get; set; }
        public string PollTitle { get; set; }
        public DateTime? CreatedDate { get; set; }
        public long UserId { get; set; }
        public long DynamicRecipientListId { get; set; }
        public string Language { get; set; }
        public string UserGuid { get; set; }
        /// <summary>
        /// Expected to hold one of the STATE_ constants above, though any string, including null,
        /// is accepted.
        /// </summary>
        public string PollState { get; set; }
        public int QuestionCount { get; set; }
        /// <summary>
        /// A bare double paired with the Currency string; no rounding or currency validation
        /// happens in this class.
        /// </summary>
        public double Amount { get; set; }
        public string Currency { get; set; }

        public int AppInstallQuestions { get; set; }

        public string TopUpText { get; set; }

        /// <summary>
        /// Kept separately from PollState.
        /// </summary>
        public string TopupState { get; set; }

        public string ProjectCategory { get; set; }
    }
}
