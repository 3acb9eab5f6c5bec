/*
 * POST request to api/enumerator/contactus that expects a ResponseGeneric. The nested Data class
 * is the shape of the contact form body, and some of its JSON field names contain spaces.
 */
using System.Collections.Generic;
using GarmeRia.Network.Common.Models;
using Newtonsoft.Json;

namespace GarmeRia.Package.Authentication.Network
{
    public class RequestEnumeratorSupport : Request<ResponseGeneric>
    {
        #region Variables

        public static readonly RequestType TYPE = RequestType.Post;
        public static readonly string PATH = "api/enumerator/contactus";

        #endregion

        #region Constructor

        public RequestEnumeratorSupport() : base(TYPE, PATH) { }

        #endregion

        #region Nested Data Class

        public class Data
        {
            public string Email { get; set; }

            [JsonProperty("Additional Comments")]
            public string AdditionalComments { get; set; }

            [JsonProperty("Debug Info")]
            public object Info { get; set; }

            [JsonProperty("Debug Logs")]
            public string Logs { get; set; }

            public long EnumeratorId { get; set; }
            public long? PollId { get; set; }
            public string UserPollStateId { get; set; }
            /// <summary>
            /// List of attached file paths, used in place of FilePath.
            /// </summary>
            public IList<string> Files { get; set; }

            /// <summary>
            /// Using FilePath in code raises a compile warning, but Json.NET still reads and writes
            /// it as an ordinary property.
            /// </summary>
            [System.Obsolete("Please use the Files array and not the single filePath")]
            public string FilePath { get; set; }
        }

        #endregion
    }
}
