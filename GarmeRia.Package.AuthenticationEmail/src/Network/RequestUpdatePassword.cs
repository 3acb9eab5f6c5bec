/*
 * Defines the POST to api/enumerator/updatepassword, whose body pairs an email with a confirmation
 * code and the new password. The reply is read by the parser in ResponseUpdatePassword.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Package.AuthenticationEmail.Network
{
    public class RequestUpdatePassword : Request<ResponseUpdatePassword>
    {
        public static readonly RequestType TYPE = RequestType.POST;
        public static readonly string PATH = "api/enumerator/updatepassword";

        public class RequestData
        {
            public string Email { get; set; }
            public string ConfirmationCode { get; set; }
            public string Password { get; set; }
        }

        public RequestUpdatePassword() : base(TYPE, PATH, 0)
        {
        }
    }
}
