using System;

namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// Common result surface for REST and gRPC calls; IsGrpc tells which path filled it.
    /// </summary>
    public interface IResponse
    {
        /// <summary>
        /// The network result as received from server
        /// </summary>
        int HttpCode { get; set; }

        /// <summary>
        /// This is any exception that was encountered during the network request(not backend errors, local excpetion like reading a file or internet failure)
        /// While this value could be read by the caller, the network code call all OnFailure events on the exception
        /// </summary>
        Exception NetworkEx { get; set; }

        /// <summary>
        /// Lets shared handling tell gRPC responses from HTTP ones, since HttpCode may not apply to
        /// gRPC.
        /// </summary>
        bool IsGrpc { get; set; }
    }
}
