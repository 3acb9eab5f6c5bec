/*
 * Builds a GET request for an open quota, tagged with a version parameter, and a string response
 * that strips double quotes from the body.
 */
using System;
using GarmeRia.Network.Common.Models;

namespace QuaviVio.Core.Network
{
    public class RequestOpenQuota : Request<ResponseOpenQuota>
    {
        public static readonly RequestType TYPE = RequestType.GET;
        public static readonly string PATH = "api/quota/findopen";

        public RequestOpenQuota(string quaviVioVersion) : base(TYPE, PATH)
        {
            // A null or empty version throws before any parameter is added.
            if (string.IsNullOrEmpty(quaviVioVersion))
            {
                throw new ArgumentException("quaviVioVersion needs to be supplied");
            }
            AddParameter("v", quaviVioVersion);
        }
    }

    public class ResponseOpenQuota : ResponseString, IResponseSelfParse, IResponse
    {
        public bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode;

            if(httpCode == 200)
            { 
                if(string.IsNullOrEmpty(body))
                {
                    Data = string.Empty;
                }
                else
                {
                    // A JSON string body such as "q1" becomes q1 once its quotes are removed; a
                    // non-200 response leaves Data unset.
                    Data = body.Replace("\"", string.Empty);
                }
            }
            return true;
        }
    }
}
