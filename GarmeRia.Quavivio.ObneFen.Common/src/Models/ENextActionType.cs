/*
 * Defines the next steps a poll can take, as a serializable data contract enum. Every member
 * carries EnumMember, so data contract serializers exchange values by member name, while any code
 * that casts them to integers depends on each member's position.
 */
using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    /// <summary>
    /// Ordinals are implicit. Inserting a member shifts every later value, which matters wherever
    /// values are stored as numbers.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum ENextActionType
    {
        /// <summary>
        /// EndPoll is 0, so a default or unset ENextActionType reads as EndPoll, not as None.
        /// </summary>
        [EnumMember]
        EndPoll,
        [EnumMember]
        SendQuestion,
        [EnumMember]
        SendNextQuestion,
        [EnumMember]
        SendRandomQuestion,
        [EnumMember]
        SendQuaviVioMessage,
        [EnumMember]
        ResendMessages,
        [EnumMember]
        SendMultiMatchMessages,
        [EnumMember]
        SendExceedMaxMessageAction,
        [EnumMember]
        SendExceedMinMessageAction,
        [EnumMember]
        TopupAction,
        [EnumMember]
        InitiateUserRandomPoll,
        [EnumMember]
        InitiatePollsAction,
        [EnumMember]
        InitiateUserPollAction,
        [EnumMember]
        UpdateDemographicAction,
        [EnumMember]
        OneReachEventAction,
        [EnumMember]
        ExternalAPIAction,
        [EnumMember]
        UpdateUserPollLanguageAction,
        [EnumMember]
        LbsOptinAction,
        [EnumMember]
        CopyFromPrev,
        [EnumMember]
        CopyFromPrevPrev,
        [EnumMember]
        ChangeLanguage,
        [EnumMember]
        RedirectToUrl,
        [EnumMember]
        RunQuotaCheckAction,
        [EnumMember]
        Maxdiff,
        [EnumMember]
        Conjoint,
        /// <summary>
        /// The two loop types are 25 and 26.
        /// </summary>
        [EnumMember]
        LoopQuestion,
        [EnumMember]
        LoopQuestionGroup,
        /// <summary>
        /// None is 27 because it follows the loop types, so it is not the default value.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        Unknown,
        [EnumMember]
        Empty,
        [EnumMember]
        Stop,
        [EnumMember]
        ErroredOut,
        [EnumMember]
        InvokeApi,
        [EnumMember]
        InvokeDetail,
        [EnumMember]
        InvokeHttpPost,
        /// <summary>
        /// QuotaReached is 35 here but 18 in UserPollInstanceState, so the two cannot be matched by
        /// number.
        /// </summary>
        [EnumMember]
        QuotaReached,
        [EnumMember]
        CreateUsers,
        [EnumMember]
        WriteToDataSource,
        [EnumMember]
        IntentSent,
        [EnumMember]
        BillUsersAction,
        /// <summary>
        /// The six loop-control members run from OpenQuestionLoop = 40 through ResetAnswerLoop =
        /// 45.
        /// </summary>
        [EnumMember]
        OpenQuestionLoop,
        [EnumMember]
        CloseQuestionLoop,
        [EnumMember]
        ResetQuestionLoop,
        [EnumMember]
        OpenAnswerLoop,
        [EnumMember]
        CloseAnswerLoop,
        [EnumMember]
        ResetAnswerLoop,
        [EnumMember]
        InterceptLoopQuestion,
        [EnumMember]
        FindNextQuestionInGroup,
        /// <summary>
        /// UserPollInstanceStateChange is the last member, at 48, so a member appended after it
        /// takes 49 and leaves all existing values unchanged.
        /// </summary>
        [EnumMember]
        UserPollInstanceStateChange
    }
}
