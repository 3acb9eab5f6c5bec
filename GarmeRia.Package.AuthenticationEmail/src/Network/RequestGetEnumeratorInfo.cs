/*
 * Defines a parameterless GET to api/enumerator/info whose reply is read as
 * ResponseGetEnumeratorInfo.
 */
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.AuthenticationEmail.Network
{
    public class RequestGetEnumeratorInfo: Request<ResponseGetEnumeratorInfo>
    {
        public const RequestType TYPE = RequestType.GET;
        public const string PATH = "api/enumerator/info";

        public RequestGetEnumeratorInfo() : base(TYPE, PATH, 0)
        {
        }
    }
}
