using System.Collections.Generic;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;

namespace GarmeRia.Quavivio.ObneFen.Common.Results
{
    /// <summary>
    /// Outcome of running one follow-up action, with the nested results of skipped, retry and
    /// quota-branch actions.
    /// </summary>
    public interface IActionExecuterResult
    {
        bool IsSuccess { get; set; }
        string Message { get; set; }
        string InternalErrorMessage { get; set; }
        IEnumerable<IActionExecuterResult> SkipActionResult { get; set; }
        OutboundQuaviVioMessage OutBoundMessage { get; set; }
        long SendPollId { get; set; }
        ENextActionType ActionType { get; set; }
        IActionExecuterResult AllRetriesSentActionResult { get; set; }
        IEnumerable<IActionExecuterResult> QuotaReachedActionResult { get; set; }
        string RedirectToUrl { get; set; }
    }
}
