/*
 * Pairs an array of attribute strings with an array of level strings; nothing here ties the
 * lengths of the two arrays together.
 */
using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class ConjointActionExemptionOption
    {
        [DataMember]
        public virtual string[] Attributes { get; set; }

        [DataMember]
        public virtual string[] Levels { get; set; }
    }
}
