using GarmeRia.Network.Common.Models;
using GarmeRia.Package.Survey.Models;

namespace GarmeRia.Package.Survey.Network
{
    public class RequestSurveyLanguages : Request<ResponseSupportedLanguages>
    {
        public const RequestType TYPE = RequestType.GET;
        public const string PATH = "api/config/languages";

        public const string KEY_ACTIVE = "active";
        public const string KEY_AMD = "isamd";

        /// <summary>
        /// we can request all supported languages (by default we get all active languages).
        /// </summary>
        /// <param name="isActive">If set to <c>false</c> Supports languages that are supported. versus active means that its actively being used during the interview.</param>
        /// <param name="isAmd">If set to <c>true</c> is source_language_file_amd (audio) file.</param>
        public RequestSurveyLanguages(bool isActive = true, bool isAmd = false) : base (TYPE, PATH, 0) {
            // Both flags are always sent as query parameters, including their default values.
            AddParameter(KEY_ACTIVE, isActive);
            AddParameter(KEY_AMD, isAmd);
        }
    }
}
