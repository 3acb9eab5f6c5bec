/*
 * A trigger value string with ids of a question path and a rule, plus its own inherited long Id.
 */
using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class TriggerModel: BaseLongIdentityModel
    {
        [DataMember]
        public long QuestionPathId { get; set; }

        [DataMember]
        public long RuleId { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
