/*
 * General action record tied to a question instance, typed by ENextActionType. It has fields for
 * messages, limits, top-ups, a URL, external trigger settings, follow-up poll ids and loop
 * options. It refers to itself through NextActions, SuccessAction and FailAction, so actions form
 * trees. Without reference preservation, DataContractSerializer writes a shared action once for
 * each reference and cannot serialize a cycle. ConjointActionModel and MaxdiffActionModel derive
 * from it, and this class does not check which fields a given NextActionType needs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class NextAction : BaseLongIdentityModel
    {
        /// <summary>
        /// The value-type members default to 0 or false when not set.
        /// </summary>
        [DataMember]
        public int IntervalMin { get; set; }

        [DataMember]
        public int MaxCompletes { get; set; }

        [DataMember]
        public string UserDemographicField { get; set; }

        [DataMember]
        public bool UseMatchedValue { get; set; }

        [DataMember]
        public bool IsUnlimited { get; set; }

        [DataMember]
        public ENextActionType NextActionType { get; set; }

        [DataMember]
        public string TempId { get; set; }

        [DataMember]
        public long PollQuestionInstanceId { get; set; }

        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// Keyed by string, while the four message dictionaries below are keyed by int.
        /// </summary>
        [DataMember]
        public Dictionary<string,string> LangMessages { get; set; }

        [DataMember]
        public string UserPollInstanceState { get; set; }

        [DataMember]
        public Dictionary<int,string> ResendMessages { get; set; }

        [DataMember]
        public Dictionary<int, string> MultiMatchMessages { get; set; }

        [DataMember]
        public Dictionary<int, string> ExceedMaxMessages { get; set; }

        [DataMember]
        public Dictionary<int, string> ExceedMinMessages { get; set; }

        [DataMember]
        public List<NextAction> NextActions { get; set; }

        [DataMember]
        public List<BillUserActionCarrierTopupModel> CarrierTopups { get; set; }

        [DataMember]
        public NextAction SuccessAction { get; set; }

        [DataMember]
        public NextAction FailAction { get; set; }

        [DataMember]
        public double TopupAmount { get; set; }

        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public string Culture { get; set; }

        [DataMember]
        public string Url { get; set; }

        /// <summary>
        /// Nullable, so null can be told apart from an explicit false.
        /// </summary>
        [DataMember]
        public bool? IsEndPollMessage { get; set; }

        [DataMember]
        public Dictionary<string, string> OneReachTriggerFields { get; set; }

        [DataMember]
        public string OneReachApiUrl { get; set; }

        [DataMember]
        public string AccountId { get; set; }

        [DataMember]
        public string ApiKey { get; set; }

        [DataMember]
        public bool Optin { get; set; }

        /// <summary>
        /// This list and InitiateUserPollIntervalMins are parallel lists; nothing here keeps their
        /// lengths equal or pairs entries by index.
        /// </summary>
        [DataMember]
        public List<long> InitiateUserPollIds { get; set; }

        [DataMember]
        public List<int> InitiateUserPollIntervalMins { get; set; }

        [DataMember]
        public List<LoopActionOption> LoopActionOptions { get; set; }

        [DataMember]
        public bool Randomize { get; set; }

        [DataMember]
        public int MaxLoops { get; set; }
    }
}
