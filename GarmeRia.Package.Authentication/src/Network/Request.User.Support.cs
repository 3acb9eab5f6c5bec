/*
 * POST request to api/users/contactus that expects a ResponseGeneric. The nested Data class
 * carries the user's contact details, their last survey and issue, free-text comments, and a
 * UserInfo snapshot as debug data.
 */
using GarmeRia.Network.Common.Models;
using Newtonsoft.Json;
using System;

namespace GarmeRia.Package.Authentication.Network
{
    public class RequestUserSupport : Request<ResponseGeneric>
    {
        #region Variables

        public static readonly RequestType TYPE = RequestType.Post;
        public static readonly string PATH = "api/users/contactus";

        #endregion

        #region Constructor

        public RequestUserSupport() : base(TYPE, PATH)
        {
        }

        #endregion

        #region Nested Data Class

        public class Data
        {
            public string Email { get; set; }
            public string MobileNumber { get; set; }

            [JsonProperty("Last Survey")]
            public string Survey { get; set; }

            [JsonProperty("Last Survey Date")]
            public DateTime? SurveyDate { get; set; }

            [JsonProperty("Survey Issue")]
            public string SurveyIssue { get; set; }

            [JsonProperty("Additional Comments")]
            public string AdditionalData { get; set; }

            /// <summary>
            /// A full UserInfo object, so its public properties, including demographics, are
            /// serialized into the request body.
            /// </summary>
            [JsonProperty("Debug Info")]
            public UserInfo DebugInfo { get; set; }
        }

        #endregion
    }
}
