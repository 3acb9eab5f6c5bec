/*
 * Fetches the user's balances with a GET and parses them into a list of UserBalance. A success
 * status whose body is empty, or cannot be read as a list, is rewritten to an error status so that
 * callers can rely on HttpCode.
 */
using System;
using System.Collections.Generic;
using QuaviVio.Core.Models;
using GarmeRia.Core;
using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;

namespace QuaviVio.Core.Network
{
    public class RequestUserBalance : Request<ResponseUserBalance>
    {
        public const string PATH = "/api/billing/balance";
        public new const RequestType TYPE = RequestType.GET;

        public RequestUserBalance() : base(TYPE, PATH) { }
    }

    public class ResponseUserBalance : ResponseSelfParse
    {
        public IList<UserBalance> List { get; private set; }


        public override bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode;
            if (httpCode >= 200 && httpCode <= 299)
            {
                if (string.IsNullOrWhiteSpace(body))
                {
                    // An empty or whitespace 2xx body is treated as a server error: HttpCode
                    // becomes 500 and List stays null.
                    HttpCode = 500;
                }
                else
                {
                    List = JsonSerializer.Deserialize<IList<UserBalance>>(body);
                    // We can't parse the error message since it received a good http code
                    if (List == null)
                    {
                        try
                        {
                            // When the list parse yields null, the same body is tried as a server
                            // failure object. Any non-empty exception field downgrades the status
                            // to 500 and logs those fields; if none is set, the 2xx code stays and
                            // List remains null.
                            var response = JsonSerializer.Deserialize<ResponseServerFailure>(body);
                            if(!string.IsNullOrEmpty(response.ExceptionMessage) || !string.IsNullOrEmpty(response.ExceptionType) || !string.IsNullOrEmpty(response.StackTrace))
                            {
                                // Server sent a good response but the responses have errors contained, let us mark it as a 500
                                HttpCode = 500;
                                Log.Info(response.ExceptionType);
                                Log.Info(response.ExceptionMessage);
                                Log.Info(response.StackTrace);
                            }
                        }
                        catch(Exception exception)
                        {
                            Log.Error($"Parsing failure in client fix to server failure!", new Exception($"body: \"{body}\"", exception));
                            // If this parse also throws, the body is logged with the exception and
                            // the status becomes 400.
                            HttpCode = 400;
                        }
                    }           
                }
            }
            // Non-2xx codes skip parsing entirely, leaving List null.
            return true;
        }
        
    }

    public class ResponseServerFailure
    {
        public string Message { get; set; }

        public string ExceptionMessage { get; set; }

        public string ExceptionType { get; set; }

        public string StackTrace { get; set; }

    }
}
