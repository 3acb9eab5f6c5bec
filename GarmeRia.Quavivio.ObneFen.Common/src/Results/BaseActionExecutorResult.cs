/*
 * Plain result of running an action, implementing IActionExecuterResult. It holds success, message
 * and error text, an outbound message, a poll id, the action type and a redirect URL. It also
 * nests further results for skipped actions, quota-reached actions and the all-retries-sent case,
 * so results can form trees. Unlike the models, it has no serialization attributes.
 */
using System.Collections.Generic;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;

namespace GarmeRia.Quavivio.ObneFen.Common.Results
{
    public class BaseActionExecutorResult : IActionExecuterResult
    {
        public bool IsSuccess { get; set; }

        public string Message { get; set; }

        public string InternalErrorMessage { get; set; }

        public IEnumerable<IActionExecuterResult> SkipActionResult { get; set; }

        public OutboundQuaviVioMessage OutBoundMessage { get; set; }

        public long SendPollId { get; set; }

        public ENextActionType ActionType { get; set; }

        public IActionExecuterResult AllRetriesSentActionResult { get; set; }

        public IEnumerable<IActionExecuterResult> QuotaReachedActionResult { get; set; }

        public string RedirectToUrl { get; set; }

        public BaseActionExecutorResult()
        {
        }
    }
}
