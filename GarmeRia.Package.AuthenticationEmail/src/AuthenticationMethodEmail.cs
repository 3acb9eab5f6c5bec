/*
 * Signs a user in with an email and a password by posting them to the login endpoint and turning
 * the reply into an AuthenticationResponse. Authenticate first checks that both keys are present.
 * It then sends the request through the injected REST service to the configured API endpoint and
 * copies the HTTP code and any network exception. When the session token is non-empty it reports
 * success, with a client token built by ConvertServerTokenToClientToken. Missing keys, an empty
 * token and a thrown exception each end in their own response code rather than escaping as
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using GarmeRia.Core.Extensions;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Authentication;
using AuthenticationResponse = GarmeRia.Package.Authentication.Network.AuthenticationResponse;
using AuthenticationResponseCode = GarmeRia.Package.Authentication.Network.AuthenticationResponseCode;
using GarmeRia.Package.AuthenticationEmail.Network;

namespace GarmeRia.Package.AuthenticationEmail
{
    public class AuthenticationMethodEmail : GarmeRia.Package.Authentication.IAuthenticationMethod
    {
        private readonly IAuthenticationProvider _authProvider;
        private readonly INetworkSettings _networkSettings;
        private readonly IAuthenticationSettings _authenticationSettings;
        private readonly IRestService _restService;

        /// <summary>
        /// Dictionary keys that callers use to pass credentials into Authenticate; GetAllKeys
        /// returns the same two.
        /// </summary>
        public static readonly string EmailKey = "Email";
        public static readonly string PasswordKey = "Password";

        /// <summary>
        /// Prefixes the server session token with "MOBILE " and a space, so "abc" becomes "MOBILE
        /// abc".
        /// </summary>
        public static string ConvertServerTokenToClientToken(string serverToken)
        {
            return "MOBILE " + serverToken;
        }

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException when the
        /// object is built rather than failing later inside Authenticate.
        /// </summary>
        public AuthenticationMethodEmail(IAuthenticationProvider authProvider, INetworkSettings networkSettings, IAuthenticationSettings authenticationSettings, IRestService restService)
        {

            _authProvider = authProvider ?? throw new ArgumentNullException(nameof(authProvider));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _authenticationSettings = authenticationSettings ?? throw new ArgumentNullException(nameof(authenticationSettings));
            _restService = restService ?? throw new ArgumentNullException("restService");
        }

        public async Task<AuthenticationResponse> Authenticate(Dictionary<string, string> keys, CancellationToken? cancel = null)
        {
            // Starts as Other with HttpCode -1, so a response returned before any request is sent
            // carries no real HTTP status.
            var response = new AuthenticationResponse()
            {
                ResponseCode = AuthenticationResponseCode.Other,
                HttpCode = -1
            };

            // If either key fails the check, no request is made and the result is
            // InvalidParameters with an explanatory message.
            if (!this.CheckForKey(keys, EmailKey) || !this.CheckForKey(keys, PasswordKey))
            {
                response.ResponseCode = AuthenticationResponseCode.InvalidParameters;
                response.ErrorMessage = "An " + EmailKey + " and a " + PasswordKey + " needs to be passed to the Authenticate method";
            }
            else
            {
                try
                {
                    var authRequest = new RequestAuthenticationByEmail();
                    var requestData = new RequestAuthenticationByEmail.Data()
                    {
                        Email = keys[EmailKey],
                        Password = keys[PasswordKey]
                    };

                    // Posts the credentials, passing the auth provider to the request along with
                    // the REST service and the API endpoint.
                    var networkResponse = await authRequest.DoRequestAsync<RequestAuthenticationByEmail.Data, AuthenticationEmailResponse>(requestData, 
                        _restService, _networkSettings.ApiEndpoint, _authProvider);

                    response.HttpCode = networkResponse.HttpCode;
                    response.NetworkEx = networkResponse.NetworkEx;

                    // A failed status and an empty token both count as BadCredentials; the early
                    // return skips the success fields, so Token and UserId stay unset while
                    // HttpCode and NetworkEx are already copied.
                    if (!networkResponse.IsSuccess() || string.IsNullOrEmpty(networkResponse?.SessionToken))
                    {
                        response.ResponseCode = AuthenticationResponseCode.BadCredentials;
                        response.ErrorMessage = "No value in Session Token";
                        return response;
                    }

                    response.ResponseCode = AuthenticationResponseCode.Success;
                    response.Token = ConvertServerTokenToClientToken(networkResponse.SessionToken);
                    response.UserId = networkResponse.UserId;
                }
                catch (Exception ex)
                {
                    // Any exception from building or sending the request is reported as
                    // NetworkError with its details and kept in NetworkEx, not rethrown.
                    response.ResponseCode = AuthenticationResponseCode.NetworkError;
                    response.ErrorMessage = "Exception: " + ex.GetDetails();
                    response.NetworkEx = ex;
                }
            }

            return response;
        }

        public IEnumerable<string> GetAllKeys()
        {
            return new List<string>()
            {
                EmailKey, PasswordKey,
            };
        }

        /// <summary>
        /// Returns a completed task with Ok for any input, without reading keys or contacting the
        /// server.
        /// </summary>
        public Task<RegisteredResponse> IsRegistered(Dictionary<string, string> keys)
        {
            return Task.FromResult(new RegisteredResponse
            {
                IsRegisteredResponse = IsRegisteredResponse.Ok
            });
        }
    }
}
