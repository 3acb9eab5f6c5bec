/*
 * Builds a GET request to the user response stats path and adds the given task type as a
 * parameter. The response is typed as ResponseUserResponseTimeStats through the generic base.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.Survey.Network;

namespace GarmeRia.Package.Survey.Network
{
    public class RequestUserResponseTimeStats : Request<ResponseUserResponseTimeStats>
    {
        public const RequestType TYPE = RequestType.Get;
        public const string PATH = "api/enumerator/userresponsestats";

        public const string KEY_TASK_TYPE = "taskType";

        public RequestUserResponseTimeStats(string taskType) : base(TYPE, PATH)
        {
            AddParameter(KEY_TASK_TYPE, taskType);
        }
    }
}
