/*
 * Describes the running app for reporting: its name, debug flag, store and version, plus an Extra
 * dictionary that always exists for free-form key/value data.
 */
using System.Collections.Generic;

namespace GarmeRia.Core.Reporting
{
    public class AppInfo
    {
        public string App { get; set; }
        public bool Debug { get; set; }
        public string Store { get; set; }
        public string Version { get; set; }
        public IDictionary<string, string> Extra { get; } = new Dictionary<string, string>();
    }
}
