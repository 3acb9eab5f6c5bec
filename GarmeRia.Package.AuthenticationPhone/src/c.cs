/*
 * Defines the request, payload and response types used by phone authentication. Each request class
 * fixes its HTTP method and path and passes them with 0 to the Request base, adding the mobile
 * number as a parameter through AddParameter where the endpoint needs it. Payload classes are
 * plain property bags that callers hand to DoRequestAsync. Response classes take the replies
 * either through Newtonsoft JsonProperty mappings of snake_case fields or, for the
 * registered-number lookup, by parsing the body themselves.
 */
using System.Collections.Generic;
using GarmeRia.Core.Extensions;
using GarmeRia.NewtonSoft;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;

namespace GarmeRia.Package.AuthenticationPhone
{


    /// <summary>
    /// POST login. Its typed response carries the session token and user id that Authenticate
    /// reads.
    /// </summary>
    public class RequestionAuthenticationByPhone : Request<ResponseAuthenticationPhone>
    {
        public static readonly RequestType TYPE = RequestType.POST;
        public static readonly string PATH = "api/users/login";

        public RequestionAuthenticationByPhone() : base(TYPE, PATH, 0) { }
    }


    /// <summary>
    /// GET carrier lookup. The number is sent as the mobilenumber parameter, not in a body.
    /// </summary>
    public class RequestCarrierLookup : Request<RequestCarrierLookupResponse>
    {
        public static readonly RequestType TYPE = RequestType.GET;
        public static readonly string PATH = "api/carrier/lookup";

        public static readonly string KEY_PHONE_NUMBER = "mobilenumber";

        public RequestCarrierLookup(string mobileNumber) : base(TYPE, PATH, 0)
        {
            AddParameter(KEY_PHONE_NUMBER, mobileNumber);
        }
    }

    /// <summary>
    /// The attributes map each property to a snake_case field of the reply. IsCashoutSupported has
    /// no JsonProperty, so Newtonsoft matches it by its own name.
    /// </summary>
    public class RequestCarrierLookupResponse : Response
    {
        [Newtonsoft.Json.JsonProperty("internal_carrierid")]
        public int InternalCarrierId { get; set; }

        [Newtonsoft.Json.JsonProperty("country_code")]
        public string CountryCode { get; set; }

        [Newtonsoft.Json.JsonProperty("phone_number")]
        public string PhoneNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("national_format")]
        public string NationalFormat { get; set; }

        [Newtonsoft.Json.JsonProperty("carrier")]
        public CarrierInfo Carrier { get; set; }

        public bool IsCashoutSupported { get; set; }
    }

    /// <summary>
    /// Type and MobileNetworkCode are the two fields that IsRegistered checks before rejecting a
    /// number.
    /// </summary>
    public class CarrierInfo
    {
        [Newtonsoft.Json.JsonProperty("mobile_country_code")]
        public string MobileCountryCode { get; set; }

        [Newtonsoft.Json.JsonProperty("mobile_network_code")]
        public string MobileNetworkCode { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("type")]
        public string Type { get; set; }

        [Newtonsoft.Json.JsonProperty("error_code")]
        public string ErrorCode { get; set; }
    }


    public class RequestRegisteredPhoneNumberInfo : Request<RequestRegisteredPhoneNumberInfoResponse>
    {
        public const RequestType TYPE = RequestType.GET;
        public const string PATH = "api/users/getbymobilenumber";

        /// <summary>
        /// Spelled with a capital N, unlike the carrier lookup's mobilenumber key.
        /// </summary>
        public const string KEY_MOBILE_NUMBER = "mobileNumber";

        public RequestRegisteredPhoneNumberInfo(string mobileNumber) : base(TYPE, PATH, 0)
        {

            AddParameter(KEY_MOBILE_NUMBER, mobileNumber);
        }
    }

    /// <summary>
    /// Parses its own body so that a literal null reply can be turned into a 404.
    /// </summary>
    public class RequestRegisteredPhoneNumberInfoResponse : ResponseSelfParse
    {

        public int CarrierId { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public int LocationId { get; set; }
        public string MobileNumber { get; set; }
        public string UserId { get; set; }
        public long AlternateUserId { get; set; }
        public string CountryShortCode { get; set; }
        public string Currency { get; set; }
        public string Carrier { get; set; }
        public string RegionCode { get; set; }
        public double USDConversionRate { get; set; }
        public int PrecisionPoints { get; set; }


        /// <summary>
        /// Always returns true. A body of exactly "null" sets HttpCode to 404 and leaves every
        /// field at its default, which IsRegistered reads as not registered. Any other body keeps
        /// the real HTTP code.
        /// </summary>
        public override bool ParseResponse(int httpCode, string body)
        {
            if ("null".Equals(body) == true)
            {
                HttpCode = 404;
            }
            else
            {
                HttpCode = httpCode;
                // The body is deserialized into a second instance, and the fields are copied onto
                // this one. A property added above but not copied here stays at its default.
                var deserializedResponse = JsonSerializer.Deserialize<RequestRegisteredPhoneNumberInfoResponse>(body);
                this.CarrierId = deserializedResponse.CarrierId;
                this.Country = deserializedResponse.Country;
                this.CountryCode = deserializedResponse.CountryCode;
                this.LocationId = deserializedResponse.LocationId;
                this.MobileNumber = deserializedResponse.MobileNumber;
                this.UserId = deserializedResponse.UserId;
                this.AlternateUserId = deserializedResponse.AlternateUserId;
                this.CountryShortCode = deserializedResponse.CountryShortCode;
                this.Currency = deserializedResponse.Currency;
                this.Carrier = deserializedResponse.Carrier;
                this.RegionCode = deserializedResponse.RegionCode;
                this.USDConversionRate = deserializedResponse.USDConversionRate;
                this.PrecisionPoints = deserializedResponse.PrecisionPoints;
            }
            return true;
        }
    }

    public class RequestRegisterUser : Request<ResponseAuthenticationPhone>
    {
        public static readonly RequestType TYPE = RequestType.POST;
        public static readonly string PATH = "api/users/register";

        public RequestRegisterUser() : base(TYPE, PATH, 0) { }
    }



    /// <summary>
    /// Registration body: ConfirmationCode and the optional ReferralCode at the top level, with the
    /// user's details nested under User.
    /// </summary>
    public class RegisterUserData
    {
        public string ConfirmationCode { get; set; }
        public string ReferralCode { get; set; }
        public RegisterUserUserData User { get; set; }
    }

    public class RegisterUserUserData
    {
        public string MobileNumber { get; set; }
        public string Password { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Starts empty so that a payload built without demographics still holds a dictionary.
        /// RegisterUser replaces it with one holding device-uuid.
        /// </summary>
        public Dictionary<string, object> Demographics { get; set; } = new Dictionary<string, object>();
    }


    public class RequestResetPassword : Request<ResponseAuthenticationPhone>
    {
        public static readonly RequestType TYPE = RequestType.POST;
        public static readonly string PATH = "api/users/resetpassword";

        public RequestResetPassword() : base(TYPE, PATH, 0) { }
    }

    /// <summary>
    /// Reset body: the confirmation code at the top level, with the mobile number and new password
    /// nested under User.
    /// </summary>
    public class ResetPasswordData
    {
        public string ConfirmationCode { get; set; }
        public ResetPasswordUserData User { get; set; }
    }

    public class ResetPasswordUserData
    {
        public string MobileNumber { get; set; }
        public string Password { get; set; }
    }


    /// <summary>
    /// POST that asks the server to send a confirmation. Unlike the login-style requests, its reply
    /// is ResponseGeneric.
    /// </summary>
    public class RequestSendConfirmation : Request<ResponseGeneric>
    {
        public static readonly RequestType TYPE = RequestType.POST;
        public static readonly string PATH = "api/users/confirm/send";
        public const int RESPONSE_CODE_RETRY_MAX = 1001;

        public RequestSendConfirmation() : base(TYPE, PATH, 0) { }
    }

    /// <summary>
    /// Body for sending a confirmation; Mode tells which flow the code is for.
    /// </summary>
    public class RequestSendConfirmationData
    {
        public string Language { get; set; }
        public string MobileNumber { get; set; }
        public int CarrierId { get; set; }
        public RequestSendConfirmationMode Mode { get; set; }
    }

    /// <summary>
    /// The members have no explicit values, so they are 0, 1 and 2 in declaration order. Reordering
    /// them changes those numbers wherever they are sent as integers.
    /// </summary>
    public enum RequestSendConfirmationMode
    {
        PasswordReset,
        Registration,
        ProfileUpdate
    }

    /// <summary>
    /// POST for changing a user's number. It expects the same reply type as login.
    /// </summary>
    public class RequestUpdateMobileNumber : Request<ResponseAuthenticationPhone>
    {
        public static readonly RequestType TYPE = RequestType.POST;
        public static readonly string PATH = "api/users/updatemobilenumber";

        public RequestUpdateMobileNumber() : base(TYPE, PATH, 0) { }
    }

    /// <summary>
    /// Update body: the confirmation code at the top level, with the new number, country and user
    /// id nested under User.
    /// </summary>
    public class UpdateMobileNumberUserData
    {
        public string ConfirmationCode { get; set; }
        public UpdateMobileNumberUser User { get; set; }
    }

    public class UpdateMobileNumberUser
    {
        public string MobileNumber { get; set; }
        public string Country { get; set; }
        public string UserId { get; set; }
    }

    /// <summary>
    /// Reply type shared by login, reset, registration and number update. An empty SessionToken is
    /// the failure signal in the first three, and RegisterUser reads Message on a 400.
    /// </summary>
    public class ResponseAuthenticationPhone : Response
    {
        public string SessionToken { get; set; }
        public string UserId { get; set; }

        public string Error { get; set; }

        public string Message { get; set; }
    }
}
