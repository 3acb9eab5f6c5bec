/*
 * Describes the GET request that fetches an app's translations, and the response that carries them
 * keyed by culture and then by "group.key". The app name is appended to the path, and an optional
 * since time is sent as a parameter.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GarmeRia.Package.TranslatorFamilyLocalizations.Network
{
    public class RequestFamilyLocalizations : Request<ResponseFamilyLocalizations>
    {
        public static readonly RequestType TYPE = RequestType.Get;

        public static readonly string PATH = "api/config/localizations/family";
        public static readonly int TIMEOUT = 60 * 1000; //60 seconds

        private string _app;

        public RequestFamilyLocalizations(string app, DateTime? since = default(DateTime?), bool cache = true) : base(TYPE, PATH, TIMEOUT)
        {
            _app = app ?? throw new ArgumentNullException("app");
            if (since.HasValue)
            {
                // Uses the invariant culture and 24-hour time with no leading zero on the hour,
                // e.g. 9 AM gives "9:00:00" and 2:05:09 PM gives "14:05:09".
                AddParameter("since", since.Value.ToString("yyyy-MM-dd H:mm:ss", CultureInfo.InvariantCulture));
            }
            AddParameter("chache", cache);
        }

        /// <summary>
        /// Built per instance, so the shared PATH stays unchanged.
        /// </summary>
        public override string Path => PATH + "/" + _app;
    }

    public class ResponseFamilyLocalizations : Response
    {
        public
        Dictionary<string, Dictionary<string, string>> Resources { get; set; }
    }
}
