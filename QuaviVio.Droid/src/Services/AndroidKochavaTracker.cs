/*
 * Sends the app's tracking calls to the Kochava SDK. Configure registers the app key and starts
 * the tracker, and TrackEvent sends named events with string attributes. Errors in either method
 * are caught and logged instead of being passed to the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Kochava;
using Xamarin.Forms;
using GarmeRia.Tracker.Common;
using GarmeRia.Core;

namespace QuaviVio.Driod.Services
{
    public class AndroidKochavaTracker : BaseTracker
    {
        public AndroidKochavaTracker()
        {
        }

        public override void Configure(IDictionary<string, string> configData)
        {
            try
            {
                // A null map, or a missing or empty "key", leaves the tracker unregistered and not
                // started, with no error logged.
                string key = configData != null && configData.ContainsKey("key") ? configData["key"] : "";

                if (!string.IsNullOrEmpty(key))
                {
                    KochavaTracker.Instance.RegisterAndroidAppGuid(key);
                    KochavaTracker.Instance.Start();
                }

            }
            catch (Exception e)
            {
                Log.Error("Error in AndroidKochavaTrackerConfigure", e);
            }
        }

        public override void TrackEvent(string eventName, IDictionary<string, string> keyValues)
        {
            try
            {
                KochavaTrackerEvent kochavaEvent = KochavaTracker.Instance.BuildEventWithEventName(eventName);

                if (keyValues != null)
                {
                    foreach (string key in keyValues.Keys)
                    {
                        kochavaEvent.SetCustomStringValue(key, keyValues[key]);
                    }
                }

                kochavaEvent.Send();
            }
            catch (Exception e)
            {
                // The failure log lists the attributes as {"k", "v"} pairs joined by ", ". For
                // example, {a:1, b:2} is logged as {"a", "1"}, {"b", "2"} inside an outer pair of
                // braces.
                StringBuilder builder = new StringBuilder();
                if (keyValues != null)
                {
                    foreach (KeyValuePair<string, string> keyAndValue in keyValues)
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(", ");
                        }

                        builder.Append("{\"").Append(keyAndValue.Key).Append("\", \"").Append(keyAndValue.Value).Append("\"}");
                    }
                }
                Log.Error($"Error in {nameof(AndroidKochavaTracker)}{nameof(TrackEvent)}, {eventName} {{{builder}}}", e);
            }
        }

        public override string GetSdkVersion()
        {
            // A fixed string, not read from the SDK at run time.
            return "4.2.0";
        }
    }
}
