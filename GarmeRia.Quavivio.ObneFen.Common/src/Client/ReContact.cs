/*
 * A scheduled re-contact, serialized by data contract. It holds the re-contact kind, links to a
 * parent re-contact and to poll state ids, dialer values, UTC times, the poll id and version,
 * location, free-form metadata and a list of activities.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Client
{
    [Serializable]
    [DataContract]
    public class ReContact
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public EReContactType ReContactType { get; set; }
        [DataMember]
        public string EnumeratorId { get; set; }
        [DataMember]
        public string UserPollStateId { get; set; }
        [DataMember]
        public string ParentReContactId { get; set; }
        [DataMember]
        public string ParentUserPollStateId { get; set; }
        [DataMember]
        public string DialerSampleType { get; set; }
        [DataMember]
        public string DialerValue { get; set; }
        [DataMember]
        public string DialerInternationalValue { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        /// <summary>
        /// These times are nullable, so an unset time is serialized as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? ReContactDateTimeUtc { get; set; }
        [DataMember]
        public DateTime? ApproachedDateTimeUTC { get; set; }
        [DataMember]
        public DateTime? ExpiresDateTimeUtc { get; set; }
        [DataMember]
        public long PollId { get; set; }
        [DataMember]
        public long PollVersion { get; set; }
        [DataMember]
        public bool IsRecording { get; set; }
        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// Unlike the times above, this is not nullable and defaults to DateTime.MinValue; nothing
        /// here forces its Kind to UTC.
        /// </summary>
        [DataMember]
        public DateTime CreatedDateUTC { get; set; }
        /// <summary>
        /// Values are typed as object, so the data contract serializer must know each runtime type
        /// or serialization fails.
        /// </summary>
        [DataMember]
        public Dictionary<string, object> Metadata { get; set; }
        [DataMember]
        public string Lng { get; set; }
        [DataMember]
        public string Lat { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public int Sequence { get; set; }  // 0 by default
        /// <summary>
        /// Null until assigned; no constructor creates the list.
        /// </summary>
        [DataMember]
        public List<ReContactActivity> Activities { get; set; }
    }

    [Serializable]
    [DataContract]
    public class ReContactActivity
    {
        /// <summary>
        /// Each activity pairs a resume time with a user response id.
        /// </summary>
        [DataMember]
        public DateTime ResumeDateTimeUtc { get; set; }
        [DataMember]
        public string UserResponseId { get; set; }
    }
}
