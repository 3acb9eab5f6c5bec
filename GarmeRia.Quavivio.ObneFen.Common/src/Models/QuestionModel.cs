/*
 * Full description of one question. It holds its group, boolean behaviour flags, answer-count
 * limits, ids, names and types, metadata, per-language versions, tags, expiry settings, chart and
 * relationship ids, and answer paths as RuleModel records. Language-specific text and actions live
 * in the LanguageQuestionModel entries, while Paths holds rules at question level. Most members
 * are value types, so an unset int is 0 and an unset bool is false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class QuestionModel:BaseLongIdentityModel
    {
        /// <summary>
        /// Holds the whole group object, which has a PollId of its own besides this model's PollId;
        /// nothing here checks that the two match.
        /// </summary>
        [DataMember]
        public QuestionGroupModel QuestionGroup { get; set; }

        [DataMember]
        public bool IsVisual { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public bool IsDemographicData { get; set; }

        [DataMember]
        public bool IsCustomizeDemographicData { get; set; }

        [DataMember]
        public bool IsLbs { get; set; }

        [DataMember]
        public string DemographicField { get; set; }

        /// <summary>
        /// The required, maximum and minimum counts are independent ints; this class does not check
        /// that the minimum is at most the maximum.
        /// </summary>
        [DataMember]
        public int RequiredAnswerCount { get; set; }

        [DataMember]
        public int MaxAnswerCount { get; set; }

        [DataMember]
        public int MinAnswerCount { get; set; }

        [DataMember]
        public int RandomCategoryCount { get; set; }

        [DataMember]
        public bool IsRandomizable { get; set; }

        [DataMember]
        public bool IsScreening { get; set; }

        [DataMember]
        public bool IsEvokeEnabled { get; set; }

        [DataMember]
        public bool DisplayResultCategory { get; set; }

        [DataMember]
        public bool IsDynamicAnswers { get; set; }

        [DataMember]
        public bool IsAnchored { get; set; }

        [DataMember]
        public long PollId { get; set; }

        [DataMember]
        public string TempId { get; set; }

        [DataMember]
        public long PollQuestionInstanceId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string QuestionType { get; set; }

        [DataMember]
        public string FormType { get; set; }

        [DataMember]
        public Dictionary<string, string> Metadata { get; set; }

        [DataMember]
        public string State { get; set; }

        [DataMember]
        public int Order { get; set; }

        [DataMember]
        public List<LanguageQuestionModel> LanguageQuestions { get; set; }

        [DataMember]
        public List<TagModel> Tags { get; set; }

        /// <summary>
        /// Expiry is kept twice, as a TimeSpan and as whole minutes. The class does not keep them
        /// in step, so a 90-minute TimeSpan can sit beside an ExpirationMinutes of 0.
        /// </summary>
        [DataMember]
        public TimeSpan ExpirationTimeSpan { get; set; }

        [DataMember]
        public int ExpirationMinutes { get; set; }

        [DataMember]
        public string DefaultLanguage { get; set; }

        /// <summary>
        /// Nullable&lt;long&gt; is the same as long?, so null is distinct from 0 here.
        /// ParentQuestionId, a plain long, defaults to 0 instead.
        /// </summary>
        [DataMember]
        public Nullable<long> ChartTypeId { get; set; }
        
        [DataMember]
        public long ParentQuestionId { get; set; }

        [DataMember]
        public Nullable<long> QuestionRelationshipId { get; set; }

        [DataMember]
        public List<RuleModel> Paths { get; set; }

        [DataMember]
        public bool IsLoopMerge { get; set; }

        /// <summary>
        /// Other names of this question, separated by '|'.
        /// </summary>
        [DataMember]
        public string ExternalMappingIds { get; set; }
    }
}
