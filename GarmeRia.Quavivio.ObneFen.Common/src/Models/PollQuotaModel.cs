/*
 * Holds one poll quota as a JSON string with its poll id; nothing here parses the JSON.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class PollQuotaModel : BaseLongIdentityModel
    {
        [DataMember]
        public virtual string QuotaJson { get; set; }
        [DataMember]
        public virtual long PollId { get; set; }
    }
}
