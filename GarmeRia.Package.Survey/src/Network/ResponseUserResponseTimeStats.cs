using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;
using System.Collections.Generic;

namespace GarmeRia.Package.Survey.Network
{
    public class ResponseUserResponseTimeStats : ResponseSelfParse
    {
        public IList<UserResponseTimeStatsItem> List { get; private set; }

        public override bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode;
            // The body is a top-level array of stats items, one per task type, question type and
            // language.
            List = JsonSerializer.Deserialize<IList<UserResponseTimeStatsItem>>(body);
            return true;
        }
    }
}
