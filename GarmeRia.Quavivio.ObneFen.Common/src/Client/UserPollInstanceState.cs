/*
 * Outcomes of a user's poll instance, serialized by member name through data contracts. Ordinals
 * follow declaration order until the one explicit value.
 */
using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Client
{
    [Serializable]
    [DataContract]
    public enum UserPollInstanceState
    {
        [EnumMember]
        Running,
        [EnumMember]
        Completed,
        [EnumMember]
        Expired,
        [EnumMember]
        Declined,
        [EnumMember]
        UnmatchedRejected,
        [EnumMember]
        Undeliverable,
        [EnumMember]
        Ineligible,
        [EnumMember]
        Canceled,
        [EnumMember]
        ErrorRejected,
        [EnumMember]
        MultiMatchRejected,
        [EnumMember]
        Blacklisted,
        [EnumMember]
        InQueue,
        [EnumMember]
        Pending,
        [EnumMember]
        MaxExceedRejected,
        [EnumMember]
        MinExceedRejected,
        [EnumMember]
        PendingReview,
        [EnumMember]
        PartialComplete,
        [EnumMember]
        Rejected,
        [EnumMember]
        QuotaReached,
        [EnumMember]
        NoAnswer,
        [EnumMember]
        AnsweringMachine,
        [EnumMember]
        Disconnected,
        [EnumMember]
        Refusal,
        [EnumMember]
        CallBack,
        [EnumMember] 
        UnderReview,
        [EnumMember] 
        BlacklistedTopup,
        [EnumMember]
        CompletedBlacklisted,
        [EnumMember]
        Redirected,
        /// <summary>
        /// The explicit 29 leaves 28 unused, because Redirected is 27. The four members after it
        /// take 30 to 33. Inserting or reordering members above this one shifts every implicit
        /// value before it.
        /// </summary>
        [EnumMember]
        UnMatchedDemographic = 29,
        [EnumMember]
        EndPollNoAction, //invoked when universal exitpoll action has no standalone nextaction specific
        [EnumMember]
        CompletedRegistration,
        [EnumMember]
        NonWorkingNumber,
        [EnumMember]
        IneligibleTopUp
    }
}
