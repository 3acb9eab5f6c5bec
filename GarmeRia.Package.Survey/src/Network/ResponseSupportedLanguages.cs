/*
 * Parses the languages reply by reading the whole body as a JSON array of SurveyLanguage into
 * List, storing the HTTP code and returning true.
 */
using GarmeRia.Network.Common.Models;
using System.Collections.Generic;
using GarmeRia.Package.Survey.Models;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Package.Survey.Network
{
    public class ResponseSupportedLanguages : ResponseSelfParse
    {
        public IList<SurveyLanguage> List { get; set; }

        public override bool ParseResponse(int httpCode, string body) {
            HttpCode = httpCode;
            List = JsonSerializer.Deserialize<IList<SurveyLanguage>>(body);
            return true;
        }
    }
}
