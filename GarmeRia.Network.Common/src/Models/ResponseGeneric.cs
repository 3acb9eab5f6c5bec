using System.Collections.Generic;
using System.Linq;

namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// All request should return a class of this type or a subclass. This class provides the
    /// base object.
    /// </summary>
    public class ResponseGeneric : Response
    {
        /// <summary>
        /// Local failure codes are negative so they never collide with the success code of zero or
        /// any backend code at or above it.
        /// </summary>
        public const int CODE_FAILURE_LAST = -4;
        public const int CODE_FAILURE_EXCEPTION = -3;
        public const int CODE_FAILURE_INTERNET = -2; 
        public const int CODE_FAILURE_UNKNOWN = -1;
        /// <summary>
        /// Code is zero on construction, so an unfilled response reads as success unless a failure
        /// code is written.
        /// </summary>
        public const int CODE_SUCCESS = 0;

        /// <summary>
        /// The Response code from the backend service
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// Verbal string message that may be in the response
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// This is a holder of additional properties, along with their names
        /// </summary>
        public IList<NameValue> MetaData { get; set; }

        public ResponseGeneric() { }
    }

    /// <summary>
    /// A single named metadata entry; duplicate names are not prevented by this type.
    /// </summary>
    public class NameValue
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
