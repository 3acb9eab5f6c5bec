/*
 * Static access point for one shared ITracker. SetTracker installs an implementation, and
 * TrackEvent and GetSdkVersion forward their calls to it.
 */
using GarmeRia.Tracker.Common;
using System.Collections.Generic;

namespace GarmeRia.Core
{
    public static class Tracker
    {
        private static ITracker _trackerObject;

        public static ITracker TracknigObject
        {
            get
            {
                // When no tracker is set, or SetTracker was given null, a BaseTracker is created
                // on first access and kept.
                if (_trackerObject == null)
                {
                    _trackerObject = new BaseTracker();
                }
                return _trackerObject;
            }

            private set { _trackerObject = value; }
        }

        public static void SetTracker(ITracker tracker)
        {
            TracknigObject = tracker;
        }

        public static void TrackEvent(string eventName, IDictionary<string, string> keyValues)
        {
            TracknigObject.TrackEvent(eventName, keyValues);
        }

        public static string GetSdkVersion()
        {
            // The getter never returns null, so the fallback text appears only when the tracker's
            // own GetSdkVersion returns null.
            return TracknigObject?.GetSdkVersion() ?? "TrackingObject Not Set";
        }
    }
}
