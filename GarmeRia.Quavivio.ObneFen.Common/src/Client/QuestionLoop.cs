/*
 * A node in a tree of question loops: each loop links to its parent and its children. Only the
 * data members are serialized, and JSON skips the parent and child links, so a deserialized loop
 * comes back without its tree.
 */
using GarmeRia.Quavivio.ObneFen.Common.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Client
{
    [Serializable]
    [DataContract]
    public class QuestionLoop
    {
        #region Properties

        [JsonIgnore]
        public QuestionLoop ParentLoop { get; set; }
        [JsonIgnore]
        public List<QuestionLoop> ChildrenLoops { get; set; }
        [DataMember]
        public string LoopId { get; set; }
        [DataMember]
        public string LoopLevel { get; set; }
        [DataMember]
        public string QuestionText { get; set; }
        [DataMember]
        public string QuestionName { get; set; }
        [DataMember]
        public List<string> PlaceholderTags { get; set; }
        [DataMember]
        public List<string> PlaceholderTagValues { get; set; }
        private string state;
        [DataMember]
        public string State
        {
            get => state;
            // Writing "Deleted" stores "Open", so the state never reads as Deleted; any other
            // value, including null, is stored as given.
            set => state = value == "Deleted" ? "Open" : value;
        }
        [DataMember]
        public NextAction NextAction { get; set; }
        [DataMember]
        public int Order { get; set; }
        [DataMember]
        public long Id { get; set; }
        #endregion
        #region Construtor
        public QuestionLoop() : this(null)
        {

        }
        public QuestionLoop(QuestionLoop parentLoop)
        {
            this.ChildrenLoops = new List<QuestionLoop>();
            this.ParentLoop = parentLoop;
            if (parentLoop != null)
            {
                // Adds this loop to its parent's children; the null check covers a parent with no
                // child list.
                parentLoop.ChildrenLoops?.Add(this);
            }
        }
        #endregion

        #region ToString override
        public override string ToString()
        {
            // Recurses through children, e.g. "2,L1,Open, [3,L2,Open, []]"; a null child list
            // prints as "[]".
            return string.Format("{0},{1},{2}, [{3}]", this.Order, this.LoopId, this.State, string.Join(";", this.ChildrenLoops?.Select(l => l.ToString()) ?? new string[] { "" }));
        }

        #endregion
    }
}
