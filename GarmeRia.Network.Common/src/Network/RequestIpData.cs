/*
 * Fetches IP and location details with a GET to a configurable absolute address, then maps the raw
 * string reply into a ResponseIpData. The HTTP code and any network exception from the rest layer
 * are always copied onto the returned object, so callers can test it with IsSuccess like any other
 * response.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using System.Threading.Tasks;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Network.Common.Network
{
    public class RequestIpData
    {
        private readonly IAuthenticationProvider _authProvider;

        /// <summary>
        /// Static, so changing it redirects every instance; it is used as the whole request URL,
        /// with no path or query added.
        /// </summary>
        public static string Endpoint { get; set; } = "https://ip.quavivio.example";

        public RequestIpData(IAuthenticationProvider authProvider)
        {
            _authProvider = authProvider ?? throw new System.ArgumentNullException(nameof(authProvider));
        }

        public async Task<ResponseIpData> DoRequestAsync(IRestService restService)
        {
            var request = Endpoint;

            var response = await restService.GetWithStringResponseAsync(request, _authProvider);
            ResponseIpData ipData;

            // A failed call skips parsing and returns an empty object that carries only the copied
            // status.
            if (response.IsSuccess())
            {
                // Checked before deserializing, so an empty body is flagged on a fresh object.
                if (string.IsNullOrEmpty(response.Data))
                {
                    // A success with an empty body still yields an object, but one whose NetworkEx
                    // marks the missing data, so IsSuccess reports false for it.
                    ipData = new ResponseIpData();
                    ipData.NetworkEx = new System.ArgumentNullException("Data should not have come back null, but it did.");
                }
                else
                {
                    // Automatically spot the target, so no need to define it here.
                    ipData = JsonSerializer.Deserialize<ResponseIpData>(response.Data) ?? new ResponseIpData();
                }
            }
            else
            {
                ipData = new ResponseIpData();
            }

            // Auto copy back to the new object the state of what happened.
            ipData.HttpCode = response.HttpCode;
            // The transport exception wins when present; otherwise the empty-body exception set
            // above survives, and a successful parse keeps null.
            ipData.NetworkEx = response.NetworkEx ?? ipData.NetworkEx;
            return ipData;
        }
    }

    public class ResponseIpData : ResponseString
    {
        public string IPAddress { get; set; }
        public string CountryCode { get; set; }
        public string Country { get; set; }
        public string ISP { get; set; }
    }
}
