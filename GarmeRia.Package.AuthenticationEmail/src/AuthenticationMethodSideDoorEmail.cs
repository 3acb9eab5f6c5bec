/*
 * Signs a user in through the backdoor login endpoint with an email, a password and a backdoor
 * email, and turns the reply into an AuthenticationResponse. Authenticate requires all three keys
 * and posts them through the injected REST service to the configured API endpoint. It copies the
 * HTTP code and any network exception from the reply. When the session token is non-empty it
 * reports success, with a client token from ConvertServerTokenToClientToken. Missing keys, an
 * empty token and a thrown exception each map to their own response code rather than escaping as
 * exceptions.
 */
using GarmeRia.Network.Common.Services;
using GarmeRia.Network.Common.Models;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GarmeRia.Core.Extensions;
using GarmeRia.Package.Authentication;
using AuthenticationResponse = GarmeRia.Package.Authentication.Network.AuthenticationResponse;
using AuthenticationResponseCode = GarmeRia.Package.Authentication.Network.AuthenticationResponseCode;
using GarmeRia.Package.AuthenticationEmail.Network;


namespace GarmeRia.Package.AuthenticationEmail
{
    public class AuthenticationMethodSideDoorEmail : GarmeRia.Package.Authentication.IAuthenticationMethod
    {
        private readonly IAuthenticationProvider _authProvider;
        private readonly INetworkSettings _networkSettings;
        private readonly IAuthenticationSettings _authenticationSettings;
        private readonly IRestService _restService;

        /// <summary>
        /// Keys that Authenticate reads from the dictionary; BackdoorEmail is both a key name here
        /// and a body field of the request, and GetAllKeys returns all three.
        /// </summary>
        public static readonly string EmailKey = "Email";
        public static readonly string PasswordKey = "Password";
        public static readonly string BackdoorEmail = "BackdoorEmail";

        /// <summary>
        /// Prefixes "MOBILE " to the server token, so "abc" becomes "MOBILE abc", the same result
        /// AuthenticationMethodEmail gives.
        /// </summary>
        public static string ConvertServerTokenToClientToken(string serverToken)
        {
            return "MOBILE " + serverToken;
        }

        /// <summary>
        /// Each dependency is required, and a null argument throws ArgumentNullException when the
        /// object is built.
        /// </summary>
        public AuthenticationMethodSideDoorEmail(IAuthenticationProvider authProvider, INetworkSettings networkSettings, IAuthenticationSettings authenticationSettings, IRestService restService)
        {

            _authProvider = authProvider ?? throw new ArgumentNullException(nameof(authProvider));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _authenticationSettings = authenticationSettings ?? throw new ArgumentNullException(nameof(authenticationSettings));
            _restService = restService ?? throw new ArgumentNullException("restService");
        }

        public async Task<AuthenticationResponse> Authenticate(Dictionary<string, string> keys, CancellationToken? cancel = null)
        {
            // Defaults to Other with HttpCode -1, which is what callers see when validation stops
            // the call before any request is sent.
            var response = new AuthenticationResponse()
            {
                ResponseCode = AuthenticationResponseCode.Other,
                HttpCode = -1

            };

            // All three keys must pass the check; a single failure is enough to return
            // InvalidParameters without a network call.
            if (!this.CheckForKey(keys, EmailKey) || !this.CheckForKey(keys, PasswordKey) || !this.CheckForKey(keys, BackdoorEmail))
            {
                response.ResponseCode = AuthenticationResponseCode.InvalidParameters;
                response.ErrorMessage = "An " + EmailKey + ", " + PasswordKey + " and a " + BackdoorEmail + " needs to be passed to the Authenticate method";
            }
            else
            {
                try
                {
                    var authRequest = new RequestAuthenticateByEmailBackdoor();
                    var requestData = new RequestAuthenticateByEmailBackdoor.Data()
                    {
                        Email = keys[EmailKey],
                        Password = keys[PasswordKey],
                        BackdoorEmail = keys[BackdoorEmail],
                    };

                    // Sends the three values to the backdoor login path and reads the reply as the
                    // same AuthenticationEmailResponse that the normal login uses.
                    var networkResponse = await authRequest.DoRequestAsync<RequestAuthenticateByEmailBackdoor.Data, AuthenticationEmailResponse>(requestData,
                        _restService, _networkSettings.ApiEndpoint, _authProvider);

                    response.HttpCode = networkResponse.HttpCode;
                    response.NetworkEx = networkResponse.NetworkEx;

                    // A non-success status or an empty token yields BadCredentials and returns
                    // early, leaving Token and UserId unset while HttpCode and NetworkEx are
                    // already copied.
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
                    // Any exception during the request becomes NetworkError with its details, and
                    // the exception itself is kept in NetworkEx.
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
                EmailKey, PasswordKey, BackdoorEmail
            };
        }

        /// <summary>
        /// Answers Ok for every input, without using keys or the network.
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
