/*
 * Group of questions in a poll, with a name, an order, nullable behaviour flags and a list of loop
 * actions stored as NextAction records.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class QuestionGroupModel : BaseLongIdentityModel
    {
        [DataMember]
        public virtual string Name { get; set; }

        /// <summary>
        /// Each flag is bool?, so null means unset rather than false.
        /// </summary>
        [DataMember]
        public virtual bool? IsRandomQuestions { get; set; }

        [DataMember]
        public virtual bool? IsEvenDistribution { get; set; }

        [DataMember]
        public virtual bool? IsAnchored { get; set; }

        [DataMember]
        public virtual bool? IsLoopMerge { get; set; }

        [DataMember]
        public virtual bool? IsSharedView { get; set; }

        [DataMember]
        public virtual bool? IsHHIdEnabled { get; set; }

        /// <summary>
        /// Unlike the other members, this list is not virtual.
        /// </summary>
        [DataMember]
        public List<NextAction> LoopActions { get; set; }

        [DataMember]
        public virtual int Order { get; set; }

        [DataMember]
        public virtual long PollId { get; set; }

    }
}
