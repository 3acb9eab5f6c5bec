/*
 * Per-language form of a question. It holds the language, several text variants, an optional
 * binary reference with metadata, the answer rules, and a separate list of NextAction objects for
 * each situation a question can trigger. Conjoint and maxdiff actions are NextAction subclasses,
 * but they sit in their own lists typed to the subclass, so each element serializes with its
 * concrete members.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class LanguageQuestionModel:BaseLongIdentityModel
    {
        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public string QuestionText { get; set; }

        [DataMember]
        public string AppQuestionText { get; set; }

        [DataMember]
        public string ComputedQuestionText { get; set; }

        /// <summary>
        /// String is the same type as string. This property and BinaryMetadata are virtual, while
        /// the other members are not.
        /// </summary>
        [DataMember]
        public virtual String BinaryAddress { get; set; }

        [DataMember]
        public virtual Dictionary<string, string> BinaryMetadata { get; set; }

        [DataMember]
        public List<RuleModel> Answers { get; set; }

        [DataMember]
        public List<NextAction> DefaultActions { get; set; }

        [DataMember]
        public List<NextAction> MultiMatchActions { get; set; }

        [DataMember]
        public List<NextAction> ExceedMaxActions { get; set; }

        [DataMember]
        public List<NextAction> ExceedMinActions { get; set; }

        [DataMember]
        public List<NextAction> RunQuotaCheckActions { get; set; }

        [DataMember]
        public List<NextAction> ExpiredActions { get; set; }

        [DataMember]
        public List<NextAction> LoopActions { get; set; }

        [DataMember]
        public List<ConjointActionModel> ConjointActions { get; set; }

        [DataMember]
        public List<MaxdiffActionModel> MaxdiffActions { get; set; }
    }
}
