/*
 * Parses the poll-status reply by reading the whole body as a JSON array of PollServerStatus into
 * List, keeping the HTTP code and returning true.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.Survey.Models;
using System.Collections.Generic;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Package.Survey.Network
{
    public class ResponsePollStatus : ResponseSelfParse
    {
        public IList<PollServerStatus> List { get; private set; }
        public override bool ParseResponse(int httpCode, string body) {
            HttpCode = httpCode;
            List = JsonSerializer.Deserialize<IList<PollServerStatus>>(body);
            return true;
        }
    }
}
