/*
 * Describes one conjoint attribute: its order, type, name, level strings and a flag for shuffling
 * the levels. Every property is virtual and serialized.
 */
using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class ConjointActionOption
    {
        [DataMember]
        public virtual int Order { get; set; }
        [DataMember]
        public virtual string AttributeType { get; set; }
        [DataMember]
        public virtual string AttributeName { get; set; }
        [DataMember]
        public virtual string[] Levels { get; set; }
        [DataMember]
        public virtual bool RandomizeLevelsOrder { get; set; }
    }
}
