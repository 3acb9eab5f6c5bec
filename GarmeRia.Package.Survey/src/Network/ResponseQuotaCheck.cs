using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Package.Survey.Network
{
    public class ResponseQuotaCheck : ResponseSelfParse
    {
        public bool IsQuotaReached { get; set; }

        public override bool ParseResponse(int httpCode, string body) {
            HttpCode = httpCode;
            // The body is parsed into a temporary instance and only the flag is copied over. A
            // null result (for example an empty body) leaves the flag false.
            var result = JsonSerializer.Deserialize<ResponseQuotaCheck>(body);
            IsQuotaReached = result != null && result.IsQuotaReached;
            return true;
        }
    }
}
