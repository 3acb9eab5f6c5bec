/*
 * Posts one upload as a multipart form to a fixed upload path and returns whatever the rest
 * service parses into ResponseSendMedia. RequestServerTime is a parameterless GET whose relative
 * path is joined onto the endpoint when GetUri runs.
 */
using System;
using GarmeRia.Network.Common.Services;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Services;

namespace GarmeRia.Network.Common.Network
{
    public class RequestSendMedia
    {
        public const string PATH = "/api/quavivio/upload";
        private readonly GarmeRia.Network.Common.Models.UploadData _uploadData;

        public RequestSendMedia(GarmeRia.Network.Common.Models.UploadData uploadData)
        {
            _uploadData = uploadData ?? throw new System.ArgumentNullException(nameof(uploadData));
        }

        public async Task<ResponseSendMedia> DoRequestAsync(IDictionary<string, string> formData, IRestService restService, string endpoint, IAuthenticationProvider authProvider,
            bool skipValidation = false, IProgressUpdate progressChanged = null, CancellationToken? cancellationToken = null)
        {            
            var request = new UriBuilder(endpoint).GetFullPath(PATH);

            // The rest service takes a list of uploads, so the single item is wrapped; formData
            // supplies the remaining form fields.
            var uploadData = new List<UploadData> { _uploadData };
            var response = await restService.PostMultiPartFormAsync<ResponseSendMedia>(request, formData, uploadData, authProvider, skipValidation, progressChanged, cancellationToken);

            return response;
        }
    }

    public class ResponseSendMedia : Response
    {
        public string UploadAddress { get; set; }
    }
	
    /// <summary>
    /// This request is used to retrieve the server UTC timestamp.
    /// </summary>
    public class RequestServerTime : Request<ResponseServerTime>
    {
        public new const RequestType TYPE = RequestType.Get;
        /// <summary>
        /// Unlike the upload PATH this one has no leading slash, so any path already in the
        /// endpoint stays in front of it.
        /// </summary>
        public new const string PATH = "api/config/utcdate";

        public RequestServerTime() : base(RequestType.Get, PATH)
        {
        }
    }

    public class ResponseServerTime : Response
    {
        public System.DateTime Date { get; set; }
    }
}
