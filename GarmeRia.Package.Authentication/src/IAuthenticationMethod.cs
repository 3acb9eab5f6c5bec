/*
 * Defines the contract each authentication method meets: authenticate from a dictionary of named
 * values, check registration, and list the key names it uses. Also defines the registration status
 * codes, several of which are aliases sharing one value.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace GarmeRia.Package.Authentication
{
    public interface IAuthenticationMethod
    {
        #region Identifier

        /// <summary>
        /// The cancel parameter is nullable, so a caller that passes nothing supplies null rather
        /// than CancellationToken.None.
        /// </summary>
        Task<Network.AuthenticationResponse> Authenticate(Dictionary<string, string> keys, CancellationToken? cancel = null);
        Task<RegisteredResponse> IsRegistered(Dictionary<string, string> keys);
        IEnumerable<string> GetAllKeys();
    }

    #endregion

    public enum IsRegisteredResponse
    {
        Registered = 0,
        NotRegistered = 1,
        Error_NoNetworkError = 2,
        Error_InvalidNumber = 3,
        Error_NotMobileNumber = 4,
        /// <summary>
        /// Set to int.MaxValue, so it ranks above every other status numerically.
        /// </summary>
        Error_Unknown = int.MaxValue,
        // The names the authentication methods and the login views use for the values above.
        Ok = Registered, NoNetwork = Error_NoNetworkError, NoNetworkConnection = Error_NoNetworkError,
        /// <summary>
        /// Aliases share numbers, e.g. ServicesUnavailable and InvalidNumber are both 3. A switch
        /// cannot tell them apart, and ToString on a shared value may return any of its names.
        /// </summary>
        InvalidNumber = Error_InvalidNumber, ServicesUnavailable = Error_InvalidNumber,
        NotMobile = Error_NotMobileNumber, InvalidMobileNumberFormat = Error_NotMobileNumber,
        Unknown = Error_Unknown, UnkownNetworkError = Error_Unknown
    }
}
