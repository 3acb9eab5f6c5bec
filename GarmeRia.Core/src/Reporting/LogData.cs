/*
 * Abstract base for a log entry. Level, message and source carry the serialization names "level",
 * "message" and "source", and each subclass supplies its own GetMessage.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace GarmeRia.Core.Reporting
{
	public abstract class LogData
	{
		[DataMember(Name = "level")]
		public string Level { get; set; }
		[DataMember(Name = "message")]
		public string Msg { get; set; }
		[DataMember(Name = "source")]
		public string Source { get; internal set; }

		public string Exception { get; set;}

		/// <summary>
		/// Extra entries are keyed by string, and adding an existing key overwrites its value.
		/// </summary>
		protected Dictionary<string, object> Extra { get; set; } = new Dictionary<string, object>();

		public abstract string GetMessage();
		public virtual void AddExtraData(string key, object property)
		{
			Extra[key] = property;
		}

		public virtual void RemoveExtraData(string key)
		{
			Extra.Remove(key);
		}

		public virtual IDictionary<string, object> GetExtraData()
		{
			// Returns a new dictionary copy, so changes made by a caller leave Extra untouched.
			return Extra.Keys.ToDictionary(d => d, d => Extra[d]);
		}
	}
}
