/*
 * One option of a loop action: its type, the kind and list of question fields, its order, a
 * placeholder tag, display and shuffle flags, and a maximum loop count.
 */
using System;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    [Serializable]
    [DataContract]
    public class LoopActionOption
    {
        [DataMember]
        public virtual string Type { get; set; }

        [DataMember]
        public virtual string QuestionFieldsType { get; set; }

        [DataMember]
        public virtual string[] Fields { get; set; }

        [DataMember]
        public virtual int Order { get; set; }

        [DataMember]
        public virtual bool ShowMaxLoops { get; set; }

        [DataMember]
        public virtual bool RandomizeLoopOrder { get; set; }
        /// <summary>
        /// Combinations made only of such options keep their place when loops are shuffled.
        /// </summary>
        [DataMember]
        public virtual bool NeverShuffle { get; set; }

        [DataMember]
        public virtual string PlaceholderTag { get; set; }

        /// <summary>
        /// Is 0 when unset; NextAction has a MaxLoops of its own, and this class does not relate
        /// the two.
        /// </summary>
        [DataMember]
        public virtual int MaxLoops { get; set; }
    }
}
