using Google.Protobuf;
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Survey.Network
{
    /// <summary>
    /// Downloads one poll definition (poll, questions and dispositions) over gRPC with FetchPoll.
    /// </summary>
    public class RequestQuaviVioSurveyContext : Request<ResponseQuaviVioSurveyContext>
    {
        public const RequestType TYPE = RequestType.gRPC;
        public const string PATH = "FetchPoll";

        readonly long _pollId;

        public RequestQuaviVioSurveyContext(long pollId) : base(TYPE, PATH)
        {
            _pollId = pollId;
        }

        public override IMessage GetGrpcMessage()
        {
            return new QuaviVio.MobileWeb.gRPCService.FetchPollRequest { PollId = _pollId };
        }
    }
}
