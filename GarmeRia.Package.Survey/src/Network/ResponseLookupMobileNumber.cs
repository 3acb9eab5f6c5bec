/*
 * Holds the result of a mobile number lookup and turns a failed result into a short reason string.
 * GetFailureReason checks in a fixed order: a network error first, then success codes, then the
 * known client error codes, then a generic fallback.
 */
using GarmeRia.Network.Common.Models;
using System.Collections.Generic;
using GarmeRia.Core;

namespace GarmeRia.Package.Survey.Network
{
    public class ResponseLookupMobileNumber : Response
    {
        public string SessionToken { get; set; }
        public string UserId { get; set; }
        public int MCarrierId { get; set; }
        public IDictionary<string, string> UpiDemographics { get; set; }
        public bool IsValid { get; set; }

        public string GetFailureReason()
        {
            if (NetworkEx != null)
            {
                return "NetworkException";
            }

            // Even if the http call has a valid return code (200),
            // we can still get a response that is Not Valid.
            if (HttpCode >= 200 && HttpCode <300)
            {
                if (IsValid == false)
                {
                    return "Invalid";
                }

                // When this is reached on a valid 2xx reply, it logs an error and returns an empty
                // string instead of a reason.
                Log.Error("HttpCode is success and response is valid, don't know whh this is being called");
                return string.Empty;
            }

            if (HttpCode == 400)
            {
                return "BadPhoneNumber";
            }

            if (HttpCode == 401)
            {
                return "EnumeratorAuthorization";
            }

            if (HttpCode == 403)
            {
                return "EnumeratorForbidden";
            }

            // Any other code falls back to its number, so for example 500 gives "HttpCode-500".
            return $"HttpCode-{HttpCode}";
        }
    }
}
