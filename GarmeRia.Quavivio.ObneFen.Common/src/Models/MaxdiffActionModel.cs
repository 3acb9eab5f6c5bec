/*
 * Maxdiff-style action that extends NextAction. It adds a list of attribute strings, label texts
 * keyed by string, a style name, counts for attributes, combinations, items per set and sets per
 * respondent, and default answer loops.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class MaxdiffActionModel:NextAction
    {
        [DataMember]
        public List<string> Attributes { get; set; }

        [DataMember]
        public IDictionary<string, string> LabelTexts { get; set; }

        [DataMember]
        public string Style { get; set; }

        /// <summary>
        /// Stored apart from Attributes, so nothing here keeps it equal to Attributes.Count.
        /// </summary>
        [DataMember]
        public int NoOfAttributes { get; set; }

        [DataMember]
        public int NoofCombinations { get; set; }

        [DataMember]
        public int NoOfItemsPerSet { get; set; }

        [DataMember]
        public int NoOfSetsPerRespondent { get; set; }

        [DataMember]
        public bool IsOwnCombination { get; set; }

        [DataMember]
        public bool EnsureNoUserContradiction { get; set; }

        [DataMember]
        public List<AnswerLoop> DefaultAnswerLoops { get; set; }
    }
}
