using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Package.Survey.Network
{
    /// <summary>
    /// get quota result (not static)
    /// Used during an interview to determine if we should close the survey.. by doing a check after every answer.
    /// This is a direct server call we must be online for it to work.
    /// </summary>
    public class RequestQuotaCheck : Request<ResponseQuotaCheck>
    {
        /// <summary>
        /// A longer 10000 ms timeout is used, since the quota calculation can take several seconds.
        /// </summary>
        public const RequestType TYPE = RequestType.PUT;
        public const string PATH = "api/quota/check";

        // the standard timeout for the server calculation is 5 seconds so we added some more gaps.
        public RequestQuotaCheck() : base(TYPE, PATH, 10000) {

        }
    }
}
