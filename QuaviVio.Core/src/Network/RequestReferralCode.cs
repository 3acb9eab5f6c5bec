/*
 * Fetches the user's referral code as a string: it builds the full URL from the endpoint and the
 * path, performs a string GET through the rest service with the auth provider, and strips double
 * quotes from a successful body.
 */
using System;
using System.Threading.Tasks;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Network.Services;

namespace QuaviVio.Core.Network
{
    public class RequestReferralCode
    {
        public static readonly RequestType TYPE = RequestType.GET;
        public static readonly string PATH = "api/users/v2/getMyReferralCode";

        private readonly IAuthenticationProvider _authProvider;

        public RequestReferralCode(IAuthenticationProvider authProvider)
        {
            // A null provider throws at construction, so DoRequestAsync can use it without a
            // check.
            _authProvider = authProvider ?? throw new ArgumentNullException(nameof(authProvider));
        }

        public async Task<ResponseString> DoRequestAsync(IRestService restService, string endpoint)
        {
            var builder = new UriBuilder(endpoint);
            var fullPath = builder.GetFullPath(PATH);
            var response = await restService.GetWithStringResponseAsync(fullPath, _authProvider, true);
            if (response.IsSuccess() && !string.IsNullOrEmpty(response.Data))
            {
                // Failed or empty responses are returned as received.
                response.Data = response.Data.Replace("\"", "");
            }
            return response;
        }
    }
}
