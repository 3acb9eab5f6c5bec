/*
 * Result of an authentication attempt: a status code, an error message, and on success the token
 * and user id. The code enum gives several alias names to each of a few shared values.
 */
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Authentication.Network
{
    public class AuthenticationResponse : Response
    {
        public AuthenticationResponseCode ResponseCode { get; set; }
        public string ErrorMessage { get; set; }
        public string Token { get; set; }
        public string UserId { get; set; }
    }

    public enum AuthenticationResponseCode
    {
        /// <summary>
        /// Because Success is 0, a new AuthenticationResponse reports Success until ResponseCode is
        /// assigned.
        /// </summary>
        Success = 0,
        NoInternet,
        MalFormed,
        LoginPasswordMismatch,
        Exception = int.MaxValue - 1,
        Unknown = int.MaxValue,
        // The names the authentication methods and the login views use for the codes above.
        InvalidLogin = LoginPasswordMismatch, BadTempPassword = LoginPasswordMismatch, IssueWithAuthCredentials = LoginPasswordMismatch, BadCredentials = LoginPasswordMismatch,
        /// <summary>
        /// All four names here equal NoInternet, so code that checks for FailedToAuthenticate also
        /// matches a plain network failure.
        /// </summary>
        NoNetwork = NoInternet, Unavailable = NoInternet, FailedToAuthenticate = NoInternet, NetworkError = NoInternet,
        Malformed = MalFormed, PreconditionFailed = MalFormed, InvalidCredentialsSupplied = MalFormed, InvalidParameters = MalFormed,
        UnknownException = Exception, UnknownError = Exception,
        NoCredentialsSupplied = Unknown, Other = Unknown
    }
}
