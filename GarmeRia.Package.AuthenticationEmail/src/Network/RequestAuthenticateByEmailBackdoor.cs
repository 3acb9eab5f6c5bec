/*
 * Defines the POST request to api/enumerator/backdoorlogin, whose body holds a backdoor email, an
 * email and a password. The reply is read as AuthenticationEmailResponse.
 */
using GarmeRia.Core.Extensions;
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.AuthenticationEmail.Models;

namespace GarmeRia.Package.AuthenticationEmail.Network
{
    public class RequestAuthenticateByEmailBackdoor : Request<AuthenticationEmailResponse>
    {
        public static readonly RequestType TYPE = RequestType.POST;
        public static readonly string PATH = "api/enumerator/backdoorlogin";

        public class Data
        {
            public string BackdoorEmail { get; set; }
            public string Email { get; set; }
            public string Password { get; set; }
        }

        public RequestAuthenticateByEmailBackdoor() : base(TYPE, PATH, 0)
        {

        }
    }
}
