using System;

namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// This class is used for responses that want to parse their own response manually.
    /// </summary>
    public abstract class ResponseSelfParse : Response, IResponseSelfParse
    {
        /// <summary>
        /// Implementer of this interface will be given the chance to parse its own response and overwrite 
        /// the vale set in the base objects code and message
        /// </summary>
        /// <param name="httpCode"></param>
        /// <param name="body"></param>
        public abstract bool ParseResponse(int httpCode, string body);
    }

    /// <summary>
    /// Exception type for a self-parsing response whose body could not be read into its fields.
    /// </summary>
    public class SelfParseExceptionFailedToParse : Exception
    {
        public SelfParseExceptionFailedToParse()
            : base()
        { 
            
        }

        public SelfParseExceptionFailedToParse(string msg)
            : base(msg)
        { 
            
        }

        public SelfParseExceptionFailedToParse(string msg, Exception innerEx)
            : base(msg, innerEx)
        { 
            
        }

        /// <summary>
        /// Serialization constructor, kept so the exception can cross serialization boundaries like
        /// the base Exception.
        /// </summary>
        public SelfParseExceptionFailedToParse
            (
                System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext streamingContext
            )
            : base(info, streamingContext)
        { 
            
        }
    }
}
