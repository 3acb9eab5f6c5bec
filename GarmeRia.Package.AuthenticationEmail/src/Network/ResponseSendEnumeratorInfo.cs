/*
 * The reply to a profile save, carrying a user id, a session token and an EnumeratorInfo as Model.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.AuthenticationEmail.Models;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Package.AuthenticationEmail.Network
{
    public class ResponseSendEnumeratorInfo : Response
    {
        public string UserId { get; set; }
        public string SessionToken { get; set; }
        public EnumeratorInfo Model { get; set; }
    }
}
