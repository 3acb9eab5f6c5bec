/*
 * Simulates a request: after waiting a configured number of milliseconds it returns a response
 * object supplied at construction, without contacting a server. Its two DoRequestAsync variants
 * mirror the GET-style and POST-with-data extension methods. Each one switches on the private
 * request type to decide whether to return the canned response or throw. Every construction writes
 * an error-level log entry.
 */
using System;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.Network.Common.Services;

namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// This request is simply to test and make sure that everything is working.
    /// THIS REQUEST DOES NOT WORK, and was not fully functional. 
    /// </summary>
    public class FakeRequest<TResult> : Request<TResult> where TResult : IResponse, new()
    {
        private RequestType _type;
        private int _delay;
        private TResult _response;

        /// <summary>
        /// delayMs defaults to 1000, so a caller passing only the type and response waits one
        /// second per call; the base constructor receives a fixed relative path, which satisfies
        /// its non-empty path check.
        /// </summary>
        public FakeRequest(RequestType type, TResult response, int delayMs = 1000)
            : base(type, "api/fake")
        {
            this._delay = delayMs;
            this._response = response;
            Log.Error("Do not launch with a release version of FakeRequest");
        }

        public async Task<TResult> DoRequestAsync(IRestService restService, string endpoint,  string token = "",bool skipValidation = false)
        {
            // Only the Get case completes; Post and PostRaw throw ArgumentException, and any other
            // value, such as Put, throws NotSupportedException.
            switch (this._type)
            {
                case RequestType.Get:
                    await Task.Delay(_delay);
                    return _response;

                case RequestType.Post:
                    throw new ArgumentException($"Type {RequestType.Post} not supported, request should include data.");

                case RequestType.PostRaw:
                    throw new ArgumentException($"Type {RequestType.PostRaw} not supported, not enought data.");

                default:
                    throw new NotSupportedException($"Type {this._type} not implemented.");
            }
        }

        async private Task<TResult> DoRequestAsync<TData>(TData data, IRestService restService, string endpoint, string token = "", bool skipValidation = false)
        {
            // The reverse of the variant above: here only Post returns the response after the
            // delay, while Get and PostRaw throw ArgumentException.
            switch (this._type)
            {
                case RequestType.Post:
                    await Task.Delay(_delay);
                    return _response;

                case RequestType.Get:
                    throw new ArgumentException($"Type {RequestType.Get} not supported.  No location to put the data information.");

                case RequestType.PostRaw:
                    throw new ArgumentException($"Type {RequestType.PostRaw} not supported, not enought data.");

                default:
                    throw new NotSupportedException($"Type {this._type} not implemented.");
            }
        }
    }
}
