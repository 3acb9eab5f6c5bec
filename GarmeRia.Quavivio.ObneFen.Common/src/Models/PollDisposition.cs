/*
 * Disposition text for a poll in one language. It names the poll state it applies to, a flag for
 * requiring a comment, and a demographic name and value. It declares its own long Id instead of
 * deriving from BaseLongIdentityModel.
 */
using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class PollDisposition
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public long PollId { get; set; }

        [DataMember]
        public string DispositionText { get; set; }

        [DataMember]
        public string PollState { get; set; }

        [DataMember]
        public bool RequireComment { get; set; }

        [DataMember]
        public string DemographicName { get; set; }

        [DataMember]
        public string DemographicValue { get; set; }
    }
}
