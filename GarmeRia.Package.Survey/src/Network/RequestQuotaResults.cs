using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Survey.Network
{
    /// <summary>
    /// Fetches the quota state of one poll over gRPC, for the offline quota check.
    /// </summary>
    public class RequestQuotaResults : Request<ResponseQuotaResults>
    {
        public const RequestType TYPE = RequestType.gRPC;
        public const string PATH = "GetQuotaResults";

        public RequestQuotaResults(string pollId) : base(TYPE, PATH)
        {
            PollId = pollId;
        }

        public string PollId { get; }
    }
}
