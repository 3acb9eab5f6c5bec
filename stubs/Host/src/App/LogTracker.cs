// Stands in for QuaviVio.Droid's AndroidKochavaTracker (Kochava SDK): the tracked events go to the app's log.
using System.Collections.Generic;
using System.Linq;
using GarmeRia.Core;
using GarmeRia.Tracker.Common;

namespace Host.App
{
	public class LogTracker : BaseTracker
	{
		public override void Configure(IDictionary<string, string> configData)
		{
			Log.Info("Tracker configured" + (configData != null && configData.ContainsKey("key") ? " with key " + configData["key"] : ""));
		}

		public override void TrackEvent(string eventName, IDictionary<string, string> keyValues)
		{
			Log.Info("Tracker event " + eventName + (keyValues == null ? "" : " {" + string.Join(", ", keyValues.Select(kv => kv.Key + "=" + kv.Value)) + "}"));
		}

		public override string GetSdkVersion() => "host log tracker";
	}
}
