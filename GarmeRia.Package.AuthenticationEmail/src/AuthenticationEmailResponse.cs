/*
 * Holds the session token and user id that the email login endpoints send back on success.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.AuthenticationEmail.Models;

namespace GarmeRia.Package.AuthenticationEmail
{
    public class AuthenticationEmailResponse : Response
    {
        public string SessionToken { get; set; }
        public string UserId { get; set; }
    }
}
