/*
 * The reply to a resume upload, with transfer, user response and poll state ids and an upload
 * address, all as strings.
 */
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.AuthenticationEmail.Network
{
    public class ResponseUploadResume: Response
    {
        public string TransferId { get; set; }
        public string UserResponseId { get; set; }
        public string UserPollStateId { get; set; }
        public string UploadAddress { get; set; }
    }
}
