/*
 * Server-reported state for a user poll state; here PollId is a string rather than a long as in
 * Poll.
 */
namespace GarmeRia.Package.Survey.Models
{
    public class PollServerStatus
    {
        public string UserPollStateId { get; set; }

        public string PollId { get; set; }

        public string PollState { get; set; }

        public bool IsCreditProcessed { get; set; }
    }
}
