/*
 * Defines the POST to api/enumerator/saveprofile. Its body type is EnumeratorInfo itself with no
 * extra fields, and the reply is read as ResponseSendEnumeratorInfo.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.AuthenticationEmail.Models;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Package.AuthenticationEmail.Network
{
    public class RequestSendEnumeratorInfo : Request<ResponseSendEnumeratorInfo>
    {
        public const RequestType TYPE = RequestType.POST;
        public const string PATH = "api/enumerator/saveprofile";

        public RequestSendEnumeratorInfo() : base(TYPE, PATH, 0)
        {
        }

        public class RequestData : EnumeratorInfo
        {
        }
    }
}
