using GarmeRia.AudioRecording.Models;
using GarmeRia.Device.Services;
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Survey.Network
{
    /// <summary>
    /// Post data to the server: Meta data about a phone call and the max dB level and clipping percentage
    /// The most important thing about this request is the PostData class.
    /// The RequestCallInfo is the container/maker that builds the request http.
    /// The PostData is the actual content that will be encrypted and sent in the upload. 
    /// </summary>
    public class RequestCallInfo : Request<ResponseCallInfo>
    {
        public const RequestType TYPE = RequestType.PUT; 
        public const string PATH = "/api/enumerator/callsinfo";

        /// <summary>
        /// A timeout of 0 is passed here, as in most requests; only the quota check passes its own
        /// value.
        /// </summary>
        public RequestCallInfo() : base (TYPE, PATH, 0) {

        }

        public class PostData
        {
            public PostData() { }

            public PostData(string callUploadId) {
                // The id is the call upload id with "info" appended, e.g. "abc123" becomes
                // "abc123info", so it stays distinct from the upload's own id.
                id = callUploadId + "info";
            }

            public string id { get; set; }

            public string UserPollStateId { get; set; }

            public string FileDir { get; set; }

            public CallInfo CallInfo { get; set; }

            /// <summary>
            /// The device info is sent as an interface, so what gets serialized depends on the
            /// runtime instance.
            /// </summary>
            public IDeviceInfo DeviceInfo { get; set; }
        }

    }
}
