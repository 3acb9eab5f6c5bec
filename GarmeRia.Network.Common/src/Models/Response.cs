using System;
using Newtonsoft.Json;

namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// With a response from the specified app.  Wrap the inner responses (one level deep) in the
    /// exceptions that can occur. 
    /// </summary>
    public static class IResponseExtensions
    {
        public static bool IsSuccess(this IResponse response)
        {
            // Success means a 2xx code with no exception; the negative internal codes always count
            // as failure.
            return response.HttpCode <= 299 && response.HttpCode >= 200 && response.NetworkEx == null;
        }
    }

    /// <summary>
    /// This is the base for all Dtos for registered file templates. 
    /// </summary>
    public class Response : IResponse
    {
        /// <summary>
        /// A state that sets to define if the request has missed.
        /// </summary>
        public const int NO_HTTP_STATUS = -1;
        
        /// <summary>
        /// A state that sets to define if the request has been retrieved from the local cache.  Such as we are offline.
        /// </summary>
        public const int LOADED_FROM_HANDSET_CACHE = -2;
        
        /// <summary>
        /// Stores the status of the http transaction that occured. 
        /// 
        /// This can be a status code defined internally at <see cref="HttpStatus"/> or any of the standard http codes is.
        /// </summary>
        [JsonIgnore]
        public int HttpCode { get; set; }

        /// <summary>
        /// When an exception accours at any level of the networking stack it will be stored within this property.   
        ///
        /// This value is not always populated in onSuccessful state.  This value is never Serializable and always will be null on all complete data objects. 
        /// </summary>
        [JsonIgnore]
        public Exception NetworkEx{ get; set; }

        /// <summary>
        /// Weather or not the response was deserialized from a protobuf message
        /// </summary>
        [JsonIgnore]
        public bool IsGrpc { get; set; }
    }

    public class ResponseBinary : Response
    {
        public byte[] Data { get; }

        public ResponseBinary(byte[] data)
        {
            Data = data;
        }
    }
}
