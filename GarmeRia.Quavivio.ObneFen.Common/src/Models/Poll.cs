/*
 * Serializable record of a poll. It holds version numbers, creation, start and expiry dates,
 * titles, many nullable flags, account and related ids, languages, state, messages, quotas,
 * recipient list ids, metadata, top-up settings and country data. Its child lists hold
 * PollMessageModel and PollQuotaModel records, and each of those also carries a PollId of its own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class Poll:BaseLongIdentityModel
    {
        [DataMember]
        public long Version { get; set; }

        [DataMember]
        public long QuestionsVersion { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so an unset value is DateTime.MinValue. StartDate and
        /// ExpireDate, by contrast, stay null.
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string PublicName { get; set; }

        [DataMember]
        public string SalesforceId { get; set; }

        /// <summary>
        /// The bool? flags keep null apart from false, so readers must handle null explicitly.
        /// Featured and HasPollQuota further down are plain bools that default to false.
        /// </summary>
        [DataMember]
        public bool? IsTopupPoll { get; set; }

        [DataMember]
        public bool? AllowAnonymous { get; set; }

        [DataMember]
        public bool? IsRandomQuestions { get; set; }

        [DataMember]
        public bool? IsReminderEnabled { get; set; }

        [DataMember]
        public bool? IsTemplate { get; set; }

        [DataMember]
        public bool? IsOpenQuota { get; set; }

        [DataMember]
        public bool? IsClosePollMessageEnabled { get; set; }

        [DataMember]
        public long? AccountId { get; set; }

        [DataMember]
        public long? FinancialOptionId { get; set; }

        [DataMember]
        public long? IndustryId { get; set; }

        [DataMember]
        public string PollMethod { get; set; }

        [DataMember]
        public DateTime? StartDate { get; set; }

        [DataMember]
        public string DefaultLanguage { get; set; }

        [DataMember]
        public List<string> PollLanguages { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public List<PollMessageModel> PollMessages { get; set; }

        [DataMember]
        public List<PollQuotaModel> PollQuotas { get; set; }

        [DataMember]
        public List<long> DynamicRecipientListIds { get; set; }

        /// <summary>
        /// Declared as the IDictionary interface, so whatever object is assigned decides the
        /// concrete dictionary type in memory.
        /// </summary>
        [DataMember]
        public IDictionary<string, string> PollMetadata { get; set; }

        [DataMember]
        public double? TopUpAmount { get; set; }

        [DataMember]
        public string TopUpCurrency { get; set; }

        [DataMember]
        public string ShortCode { get; set; }

        [DataMember]
        public string Country { get; set; }

        [DataMember]
        public DateTime? ExpireDate { get; set; }

        [DataMember]
        public int DrlTargetLimit { get; set; }

        [DataMember]
        public string DisplayTopupText { get; set; }

        [DataMember]
        public string TaskType { get; set; }

        [DataMember]
        public List<int> PollVisualizationIds { get; set; }

        [DataMember]
        public List<string> Countries { get; set; }

        [DataMember]
        public bool Featured { get; set; }

        /// <summary>
        /// Stored separately from PollQuotas; this class does not derive it from that list.
        /// </summary>
        [DataMember]
        public bool HasPollQuota { get; set; }

        /// <summary>
        /// Sets nothing, so every list and reference stays null until assigned.
        /// </summary>
        public Poll()
        {
        }
    }
}
