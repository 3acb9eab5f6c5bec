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
        /// The two loop types are the last members, 25 and 26.
        /// </summary>
        [EnumMember]
        LoopQuestion,
        [EnumMember]
        LoopQuestionGroup
    }
}
