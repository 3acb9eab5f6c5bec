using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Survey.Network
{
    /// <summary>
    /// Gets how often each answer of the poll's even-distribution questions has been given, so the
    /// least given answers can be offered first.
    /// </summary>
    public class RequestDistributionData : Request<ResponseDistributionData>
    {
        public const RequestType TYPE = RequestType.Get;
        public const string PATH = "api/quavivio/distributiondata";

        public const string KEY_POLL_ID = "pollId";
        public const string KEY_QUESTION_NAMES = "questionNames";

        public RequestDistributionData(long pollId, string[] questionNames) : base(TYPE, PATH)
        {
            AddParameter(KEY_POLL_ID, pollId);
            AddParameter(KEY_QUESTION_NAMES, questionNames);
        }
    }
}
