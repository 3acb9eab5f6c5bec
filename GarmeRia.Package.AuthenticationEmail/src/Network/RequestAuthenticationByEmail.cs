/*
 * Defines the POST request to api/enumerator/login with an email and password body. Its reply is
 * read as AuthenticationEmailResponse and used by AuthenticationMethodEmail.
 */
using GarmeRia.Core.Extensions;
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.AuthenticationEmail.Models;


namespace GarmeRia.Package.AuthenticationEmail.Network
{
    public class RequestAuthenticationByEmail : Request<AuthenticationEmailResponse>
    {
        public static readonly RequestType TYPE = RequestType.POST;
        public static readonly string PATH = "api/enumerator/login";

        public class Data
        {
            public string Email { get; set; }
            public string Password { get; set; }
        }

        public RequestAuthenticationByEmail() : base(TYPE, PATH, 0)
        {

        }
    }
}
