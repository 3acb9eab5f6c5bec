/*
 * Asks the server which version is current for a named app, sending version, language, platform
 * and an optional user id as query parameters, and reads back a version number, an update type and
 * a message.
 */
using System;
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Network.Common.Network
{
    /// <summary>
    /// This request requires the user to pass in the app, version, language and platform.
    /// </summary>
    public class RequestVersionCheck : Request<ResponseVersionCheck>
    {
        public new const RequestType TYPE = RequestType.Get;
        const string GENERIC_PATH = "api/application/version";

        public const string KEY_VERSION = "version", KEY_LANG = "language", KEY_PLATFORM = "platform", KEY_USER_ID = "userId";
        private string App { get; }

        public RequestVersionCheck(string app, int version, string lang, string platform, string userId = null)
            : base(RequestType.Get, GENERIC_PATH)
        {
            // Assigned after the base constructor has run; this works because Path below reads App
            // only when it is asked for, such as during GetUri.
            this.App = app ?? throw new ArgumentNullException(nameof(app));

            AddParameter(KEY_VERSION, version);
            AddParameter(KEY_LANG, lang);//Specified like nl-BE for Flemish-speaking Belgium
            AddParameter(KEY_PLATFORM, platform);

            if (!string.IsNullOrEmpty(userId))
            {
                AddParameter(KEY_USER_ID, userId);
            }
        }
        /// <summary>
        /// Replaces GENERIC_PATH, which only satisfies the base constructor's non-empty check.
        /// Example: app "demo", version 12, lang "nl-BE", platform "ios" gives
        /// api/application/demo/version?version=12&amp;language=nl-BE&amp;platform=ios.
        /// </summary>
        public override string Path => "api/application/" + App + "/version";
    }

    public class ResponseVersionCheck : Response
    {
        public int Version { get; set; }
        public UpdateType UpdateType { get; set; }
        public string Message { get; set; }
    }
}
