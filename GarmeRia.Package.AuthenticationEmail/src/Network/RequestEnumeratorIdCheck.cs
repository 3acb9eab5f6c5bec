/*
 * Defines a GET to api/enumerator/id_check that sends an email as a parameter and reads a
 * ResponseEnumeratorIdCheck, along with numbered result codes.
 */
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.AuthenticationEmail.Network
{
    /// <summary>
    /// Explicit values fix each code to its number, from SUCCESS at 0 to IS_DEACTIVATED at 5.
    /// </summary>
    public enum RequestEnumeratorIdCodes
    {
        SUCCESS = 0,
        NO_PERMISSIONS = 1,
        NOT_SETUP = 2,
        NO_EMAIL = 3,
        IS_BLACKLISTED = 4,
        IS_DEACTIVATED = 5,
    }
    public class RequestEnumeratorIdCheck : Request<ResponseEnumeratorIdCheck>
    {
        public const RequestType TYPE = RequestType.GET;
        public const string PATH = "api/enumerator/id_check";

        public const string KEY_EMAIL = "email";

        /// <summary>
        /// The email is added under the "email" parameter key at construction, so each instance is
        /// bound to one address.
        /// </summary>
        public RequestEnumeratorIdCheck(string email) : base(TYPE, PATH, 0)
        {
            AddParameter(KEY_EMAIL, email);
        }
    }
}
