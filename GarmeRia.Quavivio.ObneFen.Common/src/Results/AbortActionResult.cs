/*
 * Action result that adds a stop flag and a reason string to every member of
 * BaseActionExecutorResult.
 */
using GarmeRia.Quavivio.ObneFen.Common.Client;

namespace GarmeRia.Quavivio.ObneFen.Common.Results
{
    public class AbortActionResult : BaseActionExecutorResult
    {
        public bool AbortExecution { get; set; }

        public string AbortReason { get; set; }

        public AbortActionResult()
        {
        }
    }
}
