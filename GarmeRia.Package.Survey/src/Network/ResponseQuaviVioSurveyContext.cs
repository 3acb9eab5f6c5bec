using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using System.Collections.Generic;

namespace GarmeRia.Package.Survey.Network
{
    public class ResponseQuaviVioSurveyContext : ResponseSelfParse
    {
        public IList<QuavivioSurveyContext> List { get; private set; }

        public override bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode;
            // The body is a JSON array of survey contexts; a poll download gives one.
            List = JsonSerializer.Deserialize<IList<QuavivioSurveyContext>>(body);
            return List != null;
        }
    }
}
