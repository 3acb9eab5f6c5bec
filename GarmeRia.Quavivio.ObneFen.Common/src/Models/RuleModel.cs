/*
 * One answer rule or path. It is typed by ERuleType and EPathType and carries a category, flags,
 * order, answer type, triggers, numeric and length limits, an optional follow-up NextAction, an
 * expression rule, metadata, columns, evoke settings and a script string. Triggers appear twice,
 * as plain strings and as TriggerModel records, and the class does not keep the two lists in
 * agreement.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class RuleModel : BaseLongIdentityModel
    {
        [DataMember]
        public long QuestionPathId { get; set; }

        [DataMember]
        public ERuleType Discriminator { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public string DemographicValue { get; set; }

        [DataMember]
        public bool IsAnchored { get; set; }

        [DataMember]
        public bool IsEvoked { get; set; }

        [DataMember]
        public bool IsAnswered { get; set; }

        [DataMember]
        public bool IsExclude { get; set; }
        [DataMember]
        public bool IsNone { get; set; }

        [DataMember]
        public int Order { get; set; }

        [DataMember]
        public EAnswerType AnswerType { get; set; }

        [DataMember]
        public List<string> Triggers { get; set; }

        [DataMember]
        public List<TriggerModel> TriggerModels { get; set; }

        /// <summary>
        /// MinimumValue and MaximumValue are plain doubles that default to 0, so an unset bound
        /// cannot be told from 0. MinLength and MaxLength are int? and stay null when unset.
        /// </summary>
        [DataMember]
        public double MinimumValue { get; set; }

        [DataMember]
        public double MaximumValue { get; set; }

        [DataMember]
        public int? MinLength { get; set; }

        [DataMember]
        public int? MaxLength { get; set; }

        /// <summary>
        /// A single NextAction, which can itself hold nested follow-up actions.
        /// </summary>
        [DataMember]
        public NextAction NextAction { get; set; }

        [DataMember]
        public Rule ExpressionRule { get; set; }

        [DataMember]
        public string ResultCategory { get; set; }

        [DataMember]
        public string QuestionName { get; set; }

        [DataMember]
        public Dictionary<string, string> ImageMetadata { get; set; }

        [DataMember]
        public Dictionary<string, string> Metadata { get; set; }

        [DataMember]
        public List<RuleColumn> RuleColumns { get; set; }

        [DataMember]
        public List<EvokeRule> EvokeRules { get; set; }

        [DataMember]
        public EPathType PathType { get; set; }

        [DataMember]
        public bool DisplayResultCategory { get; set; }

        [DataMember]
        public string EvokeMatrixOption { get; set; }

        [DataMember]
        public List<string> EvokeMatrixOptionSelections { get; set; }

        [DataMember]
        public List<string> EvokeRestrictions { get; set; }

        [DataMember]
        public string OriginalQuestionName { get; set; }

        /// <summary>
        /// Kept as a string; nothing in this class parses or runs it.
        /// </summary>
        [DataMember]
        public string ScriptRule { get; set; }

        [DataMember]
        public bool IsBeforeQuestion { get; set; }
    }
}
