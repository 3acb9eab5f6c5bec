/*
 * Defines a POST to api/enumerator/sendconfirmationcode whose body carries only an email; the
 * reply is read as a ResponseGeneric.
 */
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.AuthenticationEmail.Network
{
    public class RequestConfirmationCode : Request<ResponseGeneric>
    {
        public static readonly RequestType TYPE = RequestType.POST;
        public static readonly string PATH = "api/enumerator/sendconfirmationcode";

        public class RequestData
        {
            public string Email { get; set; }
        }

        public RequestConfirmationCode() : base(TYPE, PATH, 0)
        {
        }
    }
}
