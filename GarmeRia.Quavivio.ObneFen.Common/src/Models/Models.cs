/*
 * Declares serializable data models for survey loops, answer-grid columns, evoke rules, cascading
 * option trees and nested rule trees. It also declares a plain LoopComboItem that pairs a loop
 * choice with the response it came from. Every type except LoopComboItem is a data contract read
 * and written by serializers. Rule and CascadingData hold lists of their own type, so each can
 * form a tree. AnswerLoop rewrites State on assignment, so the value read back can differ from the
 * one written.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GarmeRia.Quavivio.ObneFen.Common.Models
{
    /// <summary>
    /// One pass through an answer loop; the wrapping State setter means deletion cannot be recorded
    /// through this property.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AnswerLoop
	{
		/// <summary>
		/// Backing field for State; the getter returns it as is, so it holds whatever the setter
		/// stored.
		/// </summary>
		string state;

		[DataMember]
		public int Order { get; set; }
		[DataMember]
		public string SetName 
		{
			get { return LoopId;}
			set { LoopId = value; }
		}
		[DataMember]
		public string LoopId { get; set; }
		[DataMember]
        public string State
        {         
			get{ return state;}
            // Assigning "Deleted" stores "Open", so a loop read back never reports "Deleted"; any
            // other value, null included, is kept as given.
            set { state = value == "Deleted" ? "Open" : value; }
        }
		[DataMember]
		public string QuestionLoopId { get; set; }
		[DataMember]
		public List<string> Answers { get; set; }
		[DataMember]
		public List<List<string>> AnswerSets { get; set; }
	}

	/// <summary>
	/// Plain carrier with no data contract attributes, so it is not part of the serialized state.
	/// </summary>
	public class LoopComboItem
	{
		string category;

		public LoopComboItem()
		{
		}

		/// <summary>
		/// MatchedKeyValue stays null here, so with a null category the Category getter falls
		/// through to matchedValue: new LoopComboItem(null, "A", "Red", o).Category is "Red".
		/// </summary>
		public LoopComboItem(string category, string originalCategory, string matchedValue, LoopActionOption loopOption)
		{
			Category = category;
			OriginalCategory = originalCategory;
			MatchedValue = matchedValue;
			LoopOption = loopOption;
		}

		public LoopActionOption LoopOption { get; set; }
		public string OriginalCategory { get; set; }
		/// <summary>
		/// With no category given, the matched key value and then the matched value stand for it.
		/// </summary>
		public string Category { get => category ?? MatchedKeyValue ?? MatchedValue; set => category = value; }
		public string MatchedValue { get; set; }
		public string MatchedKeyValue { get; set; }
		public int Order { get; set; }
		public long QuestionId { get; set; }
		public string QuestionType { get; set; }
		public bool QuestionOpenEnded { get; set; }
		public List<Client.ContextUserResponse> GroupResponses { get; set; }
		public Client.ContextUserResponse Full { get; set; }
	}

	[Serializable]
	[DataContract]
	public class RuleColumn
	{
		[DataMember]
		public string Column { get; set; }
		[DataMember]
		public Dictionary<string, string> ColumnImageMetadata { get; set; }
		[DataMember]
		public int Order { get; set; }
		[DataMember]
		public bool IsAnchored { get; set; }
		[DataMember]
		public string ResultColumn { get; set; }
		[DataMember]
		public string ResultCodeColumn { get; set; }
		[DataMember]
		public bool IsNone { get; set; }
        [DataMember]
        public bool IsOther { get; set; }
    }

	[Serializable]
	[DataContract]
	public class EvokeRule
	{
		[DataMember]
		public bool IsExclude { get; set; }
		[DataMember]
		public bool IsAnswered { get; set; }
		[DataMember]
		public string QuestionName { get; set; }
		[DataMember]
		public string EvokeMatrixOption { get; set; }
		[DataMember]
		public List<string> EvokeMatrixOptionSelections { get; set; }
		[DataMember]
		public List<string> EvokeRestrictions { get; set; }
	}

	[Serializable]
	[DataContract]
	public class CascadingData
	{
		[DataMember]
		public string Data { get; set; }
		[DataMember]
		public string ResultData { get; set; }
		[DataMember]
		public string Label { get; set; }
		/// <summary>
		/// Each child is itself a CascadingData, so options nest to any depth.
		/// </summary>
		[DataMember]
		public List<CascadingData> Children { get; set; }
	}
    
    [Serializable]
    [DataContract]
    public class Rule
    {
        [DataMember]
        public virtual string MemberName { get; set; }
        [DataMember]
        public virtual string Operator { get; set; }
        [DataMember]
        public virtual string TargetValue { get; set; }
        /// <summary>
        /// Child rules of the same type let one rule carry a whole subtree.
        /// </summary>
        [DataMember]
        public virtual IEnumerable<Rule> Rules { get; set; }
        [DataMember]
        public virtual IEnumerable<object> Inputs { get; set; }
    }

    [Serializable]
    [DataContract]
    public class RuleValue<T>
    {
        [DataMember]
        public T Value { get; set; }
        [DataMember]
        public IEnumerable<Rule> Rules { get; set; }
    }

    /// <summary>
    /// Fixes T to string so callers and serializers can name a non-generic type.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RuleValue : RuleValue<string>
    {
    }
}
