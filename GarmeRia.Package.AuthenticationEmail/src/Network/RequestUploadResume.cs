/*
 * Defines the POST to api/enumerator/resume, which adds the filename and the user id as request
 * parameters. It also builds the matching form data that carries the user id.
 */
using System.Collections.Generic;

using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.AuthenticationEmail.Network
{
    public class RequestUploadResume : Request<ResponseUploadResume>
    {
        public static readonly string PATH = "api/enumerator/resume";
        public static readonly RequestType TYPE = RequestType.POST;

        public static readonly string KEY_FILENAME = "filename";
        public static readonly string KEY_USERID = "userid";

        public static readonly string FORMDATA_USERID = "userid";

        public RequestUploadResume(string filename, string userid) : base(TYPE, PATH, 0)
        {
            AddParameter(KEY_FILENAME, filename);
            AddParameter(KEY_USERID, userid);
        }

        /// <summary>
        /// Returns a map with one entry keyed "userid", the same text as the user id parameter key.
        /// </summary>
        public static IDictionary<string, string> BuildFormData(string userId) => new Dictionary<string, string>()
        {
            { FORMDATA_USERID, userId }
        };
    }
}
