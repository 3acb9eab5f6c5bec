/*
 * Implements phone-number authentication as an IAuthenticationMethod. Callers pass a dictionary of
 * string credentials keyed by the public key constants. Each operation checks its required keys,
 * builds a request payload and sends it through the injected IRestService to the endpoint and auth
 * provider named in the network settings, then maps the HTTP outcome onto a response code. Login,
 * password reset and registration return an AuthenticationResponse whose token is the server
 * session token prefixed with "MOBILE ". The registration check makes two calls in order: a
 * carrier lookup, then a lookup of the number among registered users. Exceptions are caught and
 * turned into error codes instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.Core.Extensions;
using GarmeRia.Package.Authentication;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Authentication.Network;

namespace GarmeRia.Package.AuthenticationPhone
{
    /// <summary>
    /// Keeps only the three services injected at construction, and every method builds a new
    /// request object on each call.
    /// </summary>
    public class AuthenticationMethodPhone : IAuthenticationMethod
    {
        public static readonly string MobileNumberKey = "Mobile";

        public static readonly string PasswordKey = "Password";

        public static readonly string CountryKey = "Country";

        public static readonly string ReferralCodeKey = "ReferralCode"; // optional - may be passed in when registering

        /// <summary>
        /// Read only by RegisterUser, which sends its value as the device-uuid demographic. It is
        /// not among the keys GetAllKeys returns.
        /// </summary>
        public static readonly string UuidKey = "Uuid";

        /// <summary>
        /// Carries the confirmation code, not a repeated password: ResetPassword and RegisterUser
        /// both send its value as ConfirmationCode.
        /// </summary>
        public static readonly string ConfirmationPasswordKey = "ConfirmationPassword";

        private readonly Network.Common.Models.INetworkSettings _networkSettings;

        private readonly IAuthenticationSettings _authenticationSettings;

        private readonly IRestService _restService;

        public AuthenticationMethodPhone(Network.Common.Models.INetworkSettings networkSettings,
            IAuthenticationSettings authenticationSettings,
            IRestService restService)
        {
            // Fails fast at construction, so the methods below can use the settings and the
            // service without null checks.
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _authenticationSettings = authenticationSettings ?? throw new ArgumentNullException(nameof(authenticationSettings));
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
        }

        public IEnumerable<string> GetAllKeys()
        {
            // Builds a new list on each call, in this order. UuidKey is not included even though
            // RegisterUser reads it.
            return new List<string> { MobileNumberKey, PasswordKey, ConfirmationPasswordKey, CountryKey, ReferralCodeKey };
        }

        /// <summary>
        /// Logs in with the Mobile and Password keys. Every outcome, including a thrown exception,
        /// comes back as a response code and message instead of an exception.
        /// </summary>
        public async Task<AuthenticationResponse> Authenticate(Dictionary<string, string> keys, CancellationToken? cancel = null)
        {
            // NoCredentialsSupplied is only a starting value; every path below sets ResponseCode
            // again before the response is returned.
            var response = new AuthenticationResponse
            {
                ResponseCode = AuthenticationResponseCode.NoCredentialsSupplied
            };


            // Both keys are required. If either one is missing, the result is
            // InvalidCredentialsSupplied and no network call is made.
            if (!this.CheckForKey(keys, MobileNumberKey) ||
                !this.CheckForKey(keys, PasswordKey))
            {
                response.ResponseCode = AuthenticationResponseCode.InvalidCredentialsSupplied;
                response.ErrorMessage = $"A {MobileNumberKey} and a {PasswordKey} must be passed into this method.";
            }
            else
            {
                try
                {
                    var mobileNumber = keys[MobileNumberKey];
                    var password = keys[PasswordKey];


                    RequestionAuthenticationByPhone requestAuthenticationPhone = new RequestionAuthenticationByPhone();

                    // An anonymous object with MobileNumber and Password properties, passed to
                    // DoRequestAsync as the request data.
                    var loginData = new
                    {
                        MobileNumber = mobileNumber,
                        Password = password
                    };


                    var authResponse =
                        await requestAuthenticationPhone.DoRequestAsync(
                            loginData,
                            _restService,
                            _networkSettings.ApiEndpoint,
                            _networkSettings.AuthProvider);

                    // The 404 test runs before IsSuccess, so a 404 maps to
                    // IssueWithAuthCredentials and not to the general failure codes below.
                    if (authResponse.HttpCode == 404)
                    {
                        response.ResponseCode = AuthenticationResponseCode.IssueWithAuthCredentials;
                        response.ErrorMessage = "404 from server";
                        return response;
                    }


                    // A failure splits on NetworkEx. When an exception is present the result is
                    // FailedToAuthenticate with its details; otherwise the HTTP code goes into the
                    // message, so a 500 gives "Http Code 500".
                    if (!authResponse.IsSuccess())
                    {
                        if (authResponse.NetworkEx != null)
                        {
                            response.ResponseCode = AuthenticationResponseCode.FailedToAuthenticate;
                            response.ErrorMessage = authResponse.NetworkEx.GetDetails();
                            return response;
                        }

                        response.ResponseCode = AuthenticationResponseCode.NoCredentialsSupplied;
                        response.ErrorMessage = $"Http Code {authResponse.HttpCode}";
                        return response;
                    }

                    // A successful reply without a session token is still refused, because the
                    // token is what the caller receives.
                    if (string.IsNullOrEmpty(authResponse?.SessionToken))
                    {
                        response.ResponseCode = AuthenticationResponseCode.IssueWithAuthCredentials;
                        response.ErrorMessage = "No value in Session Token";
                        return response;
                    }

                    response.ResponseCode = AuthenticationResponseCode.Success;
                    // Example: a session token abc123 gives Token "MOBILE abc123".
                    response.Token = $"MOBILE {authResponse.SessionToken}"; //Just for backwards compatibility for clients that pass what's in the response
                    response.UserId = authResponse.UserId;
                }
                catch (Exception e)
                {


                    // Any exception raised while sending the request or reading its reply becomes
                    // UnknownError, with the exception details in the message.
                    response.ResponseCode = AuthenticationResponseCode.UnknownError;
                    response.ErrorMessage = $"Exception: {e.GetDetails()}";
                }
            }
            return response;
        }

        /// <summary>
        /// A missing Mobile key is reported as UnkownNetworkError. CarrierId and CarrierName are
        /// filled in only for the NotRegistered and Registered outcomes.
        /// </summary>
        public async Task<RegisteredResponse> IsRegistered(Dictionary<string, string> keys)
        {
            var response = new RegisteredResponse();

            if (!this.CheckForKey(keys, MobileNumberKey))
            {
                response.IsRegisteredResponse = IsRegisteredResponse.UnkownNetworkError;
                return response;
            }
            else
            {
                try
                {
                    var mobileNumber = keys[MobileNumberKey];

                    //Check carrier type
                    var carrierLookupResponse = await
                        (new RequestCarrierLookup(mobileNumber)).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

                    // Here a 404 from the carrier lookup means ServicesUnavailable. A 404 from the
                    // registration lookup below means NotRegistered instead.
                    if (carrierLookupResponse.HttpCode == 404)
                    {
                        response.IsRegisteredResponse = IsRegisteredResponse.ServicesUnavailable;
                        return response;
                    }

                    if (!carrierLookupResponse.IsSuccess())
                    {
                        if (carrierLookupResponse.NetworkEx != null)
                        {
                            response.IsRegisteredResponse = IsRegisteredResponse.NoNetworkConnection;
                            return response;
                        }

                        response.IsRegisteredResponse = IsRegisteredResponse.UnkownNetworkError;
                        return response;
                    }

                    // A number is rejected only when its type is not "mobile" and its network code
                    // is exactly "0". A null Carrier fails the type test but also fails the "0"
                    // test, so the flow goes on, as it does for every other type.
                    if (!"mobile".Equals(carrierLookupResponse.Carrier?.Type, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if ("0".Equals(carrierLookupResponse.Carrier?.MobileNetworkCode))
                        {
                            response.IsRegisteredResponse = IsRegisteredResponse.InvalidMobileNumberFormat;
                            return response;
                        }
                    }


                    // Runs only after a successful carrier lookup, whose carrier id and name are
                    // reused in the result.
                    var getByMobileNumber = await
                        (new RequestRegisteredPhoneNumberInfo(mobileNumber)).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

                    // A 404 is the not-registered signal.
                    // RequestRegisteredPhoneNumberInfoResponse.ParseResponse also sets 404 when
                    // the body is the literal "null", so that reply lands here too.
                    if (getByMobileNumber.HttpCode == 404)
                    {
                        response.IsRegisteredResponse = IsRegisteredResponse.NotRegistered;
                        response.CarrierId = carrierLookupResponse.InternalCarrierId;
                        response.CarrierName = carrierLookupResponse.Carrier?.Name;

                        return response;
                    }


                    if (!getByMobileNumber.IsSuccess())
                    {
                        if (getByMobileNumber.NetworkEx != null)
                        {
                            response.IsRegisteredResponse = IsRegisteredResponse.NoNetworkConnection;
                            return response;
                        }

                        response.IsRegisteredResponse = IsRegisteredResponse.UnkownNetworkError;
                        return response;
                    }


                    // None of the user data from getByMobileNumber is returned; only the carrier
                    // lookup fields go into the result.
                    response.IsRegisteredResponse = IsRegisteredResponse.Registered;
                    response.CarrierId = carrierLookupResponse.InternalCarrierId;
                    response.CarrierName = carrierLookupResponse.Carrier?.Name;
                    return response;
                }
                catch (Exception e)
                {
                    // The exception is logged and then mapped to UnkownNetworkError, so the caller
                    // gets a result and never sees the exception.
                    Log.Critical("Exception occurred while checking to see if the phone number is registered", e);

                    response.IsRegisteredResponse = IsRegisteredResponse.UnkownNetworkError;
                    return response;
                }
            }
        }

        /// <summary>
        /// Sends the confirmation code together with the mobile number and the new password. On
        /// success it signs the user in just as Authenticate does, returning a MOBILE-prefixed
        /// token and the user id.
        /// </summary>
        public async Task<AuthenticationResponse> ResetPassword(Dictionary<string, string> keys)
        {
            // HttpCode -1 means no response was received. It stays -1 when keys are missing or
            // when an exception is thrown before the request returns.
            var response = new AuthenticationResponse
            {
                ResponseCode = AuthenticationResponseCode.NoCredentialsSupplied,
                HttpCode = -1
            };


            if (!this.CheckForKey(keys, MobileNumberKey) ||
                !this.CheckForKey(keys, ConfirmationPasswordKey) ||
                !this.CheckForKey(keys, PasswordKey))
            {
                response.ResponseCode = AuthenticationResponseCode.InvalidCredentialsSupplied;
                response.ErrorMessage = $"A {ConfirmationPasswordKey}, a {MobileNumberKey}, and a {PasswordKey} must be passed into this method.";
            }
            else
            {
                try
                {
                    var resetPasswordData = new ResetPasswordData
                    {
                        ConfirmationCode = keys[ConfirmationPasswordKey],
                        User = new ResetPasswordUserData
                        {
                            MobileNumber = keys[MobileNumberKey],
                            Password = keys[PasswordKey]
                        }
                    };

                    var resetResponse = await
                        (new RequestResetPassword()).DoRequestAsync<ResetPasswordData, ResponseAuthenticationPhone>(resetPasswordData, _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);


                    // The HTTP code and network exception are copied before the checks, so callers
                    // can see them on failures as well.
                    response.HttpCode = resetResponse.HttpCode;
                    response.NetworkEx = resetResponse.NetworkEx;
                    // Both a non-success reply and a success without a token are reported as
                    // IssueWithAuthCredentials.
                    if (!resetResponse.IsSuccess() || string.IsNullOrEmpty(resetResponse?.SessionToken))
                    {
                        response.ResponseCode = AuthenticationResponseCode.IssueWithAuthCredentials;
                        response.ErrorMessage = "No value in Session Token, temp password is wrong";
                        return response;
                    }

                    response.ResponseCode = AuthenticationResponseCode.Success;
                    response.Token = $"MOBILE {resetResponse.SessionToken}"; //Just for backwards compatibility for clients that pass what's in the response
                    response.UserId = resetResponse.UserId;
                }
                catch (Exception e)
                {
                    response.ResponseCode = AuthenticationResponseCode.UnknownError;
                    response.ErrorMessage = $"Exception: {e.GetDetails()}";

                    // Stores the caught exception in NetworkEx, replacing any value copied from
                    // the response, so callers can inspect it.
                    response.NetworkEx = e;
                }
            }

            return response;
        }

        /// <summary>
        /// Requires the confirmation code, mobile number, password and country. ReferralCode and
        /// Uuid are optional.
        /// </summary>
        public async Task<AuthenticationResponse> RegisterUser(Dictionary<string, string> keys)
        {
            var response = new AuthenticationResponse
            {
                ResponseCode = AuthenticationResponseCode.NoCredentialsSupplied,
                HttpCode = -1
            };

            if (!this.CheckForKey(keys, ConfirmationPasswordKey) ||
                !this.CheckForKey(keys, MobileNumberKey) ||
                !this.CheckForKey(keys, PasswordKey) ||
                !this.CheckForKey(keys, CountryKey))
            {
                response.ResponseCode = AuthenticationResponseCode.InvalidCredentialsSupplied;
                response.ErrorMessage = $"A {ConfirmationPasswordKey}, a {CountryKey}, a {MobileNumberKey} and a {PasswordKey} must be passed into this method.";
            }
            else
            {
                try
                {
                    // An absent referral code is sent as null, while an absent Uuid is sent as an
                    // empty string under device-uuid in Demographics.
                    var referralCode = keys.ContainsKey(ReferralCodeKey) ? keys[ReferralCodeKey] : null;
                    var uuid = keys.ContainsKey(UuidKey) ? keys[UuidKey] : string.Empty;

                    var registerData = new RegisterUserData
                    {
                        ConfirmationCode = keys[ConfirmationPasswordKey],
                        ReferralCode = referralCode,
                        User = new RegisterUserUserData
                        {
                            MobileNumber = keys[MobileNumberKey],
                            Password = keys[PasswordKey],
                            Country = keys[CountryKey],
                            Demographics = new Dictionary<string, object>
                            {
                                { "device-uuid", uuid}
                            }
                        }
                    };

                    var registerResponse =
                        await (new RequestRegisterUser()).DoRequestAsync<RegisterUserData, ResponseAuthenticationPhone>(registerData, _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);


                    // Copied before the checks so that every later return carries the server's
                    // code and exception.
                    response.HttpCode = registerResponse.HttpCode;
                    response.NetworkEx = registerResponse.NetworkEx;


                    //GALLAREL-3287
                    if (registerResponse.HttpCode == 400)
                    {
                        //In GALLAREL-3302 for socket connections, set the response as 200
                        response.HttpCode = 200;
                        // Even though HttpCode has just been rewritten from 400 to 200, the
                        // outcome is still a failure. The server's Message is used when present,
                        // otherwise a fixed text.
                        response.ResponseCode = AuthenticationResponseCode.IssueWithAuthCredentials;
                        response.ErrorMessage = registerResponse.Message ?? "Confirmation token has to be wrong";
                        return response;
                    }

                    // Apart from the 400 case there is no IsSuccess check: any reply without a
                    // session token, whatever its code, is reported as a wrong confirmation token.
                    if (string.IsNullOrEmpty(registerResponse?.SessionToken))
                    {
                        response.ResponseCode = AuthenticationResponseCode.IssueWithAuthCredentials;
                        response.ErrorMessage = "Confirmation token has to be wrong";
                        return response;
                    }

                    response.ResponseCode = AuthenticationResponseCode.Success;
                    // Example: a session token xyz gives Token "MOBILE xyz".
                    response.Token = $"MOBILE {registerResponse.SessionToken}";
                    response.UserId = registerResponse.UserId;
                }
                catch (Exception e)
                {

                    response.ResponseCode = AuthenticationResponseCode.UnknownError;
                    response.ErrorMessage = $"Exception: {e.GetDetails()}";

                    response.NetworkEx = e;
                }
            }
            return response;
        }



    }

}
