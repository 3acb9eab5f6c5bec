/*
 * Conjoint-style action that extends NextAction. It carries every NextAction member plus lists of
 * attribute options, exemptions and default answer loops, and integer counts for cards, sets and
 * versions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class ConjointActionModel:NextAction
    {
        [DataMember]
        public List<ConjointActionOption> Attributes { get; set; }

        [DataMember]
        public List<ConjointActionExemptionOption> Exemptions { get; set; }

        [DataMember]
        public List<AnswerLoop> DefaultAnswerLoops { get; set; }

        [DataMember]
        public bool EnableVersioning { get; set; }

        /// <summary>
        /// The four counts default to 0, and this class does not check them against each other.
        /// </summary>
        [DataMember]
        public int CardsPerSet { get; set; }

        [DataMember]
        public int SetsPerUser { get; set; }

        [DataMember]
        public int SetsPerVersion { get; set; }

        [DataMember]
        public int VersionsPerUser { get; set; }
    }
}
