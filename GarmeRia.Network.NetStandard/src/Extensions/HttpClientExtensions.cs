/*
 * Copies the authentication provider's headers onto the client's default request headers, skipping
 * any header named "Token" in any letter case. If the provider returns null or no headers, it logs
 * an error and adds nothing; it returns true in every case.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace GarmeRia.Network.NetStandard.Extensions
{
    public static class HttpClientExtensions
    {
        public static bool AddHeaders(this HttpClient httpClient, Common.Models.IAuthenticationProvider authProvider, Common.Models.IHeaderProvider[] headerProviders = null)
        {
            IDictionary<string, string> headers = authProvider.GetAuthHeaders();
            if (headers != null && headers.Count > 0)
            {
                foreach (var key in headers.Keys)
                {
                    // The key comparison ignores case, so "token" and "TOKEN" are skipped as well.
                    if (!"Token".Equals(key, StringComparison.InvariantCultureIgnoreCase))
                    {
                        httpClient.DefaultRequestHeaders.Add(key, headers[key]);
                    }
                    
                }
            }
            else
            {
                Core.Log.Error("Sending http request without any headers");
            }
            return true;
        }
    }
}
