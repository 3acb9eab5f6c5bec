using System;

namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// This interface is the building block for ALL requests
    /// </summary>
    public interface IRequest
    {
        /// <summary>
        /// The Request type (get, post, etc)
        /// </summary>
        RequestType Type { get; }

        /// <summary>
        /// This property is used to set a time limit on the API request. Sometimes we may want to allow a large amount
        /// of time for an operation(such as upload a large file) while other times we may want to timeout quickly on a 
        /// simple get request.
        /// This property takes a value in milliseconds.
        /// This will apply to BOTH connecting to a host, and returning a response. If request should take longer than this 
        /// amount, the operation is cancelled and an exception is thrown indicating what happened.
        /// </summary>
        int TimeoutMilliseconds { get; }

        /// <summary>
        /// This is the endpoint for the Rest API not including the hostname and http(s). it is valid to supply
        /// more than one folder such as /this/is/a/path
        /// </summary>
        string Path { get; }

        /// <summary>
        /// This method should be implemented to generate the full URL of the endpoint
        /// </summary>
        /// <returns></returns>
        string GetUri(string endpoint);
    }
}
