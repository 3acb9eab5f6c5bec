/*
 * Response to a recording upload, giving a transfer id, the related user response and poll state
 * ids, and an upload address.
 */
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Survey.Network
{
    public class ResponseUploadRecording : Response
    {
        public string TransferId { get; set; }

        public string UserResponseId { get; set; }
        public string UserPollStateId { get; set; }

        public string UploadAddress { get; set; }
    }
}
