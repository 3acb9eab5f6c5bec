/*
 * Message text for a poll, linked to a dynamic recipient list and a PollMessageEvent value. All
 * properties are virtual, and it inherits a long Id.
 */
using System;
using System.Runtime.Serialization;
namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class PollMessageModel : BaseLongIdentityModel
    {
        [DataMember]
        public virtual long DynamicRecipientListId { get; set; }

        [DataMember]
        public virtual string MessageText { get; set; }

        [DataMember]
        public virtual long PollId { get; set; }

        [DataMember]
        public virtual PollMessageEvent PollMessageEvent { get; set; }
    }
}
