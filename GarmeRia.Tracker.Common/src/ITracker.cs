/*
 * Contract for trackers: configure from string settings, record named events with string
 * properties, report SDK version.
 */
using System.Collections.Generic;

namespace GarmeRia.Tracker.Common
{
    public interface ITracker
    {
        void Configure(IDictionary<string, string> configData);

        void TrackEvent(string eventName, IDictionary<string, string> keyValues);

        string GetSdkVersion();
    }
}
