/*
 * Builds a GET request for one page of the user's most recent surveys, whose reply is read as
 * ResponseLastSurveys, a paged list of PollUserPoll.
 */
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Survey.Network
{
    // get list of surveys that the user was last assigned too.
    public class RequestPollUserPollsLastSurveys : Request<ResponseLastSurveys>
    {
        public const RequestType TYPE = RequestType.GET;
        public const string PATH = "api/quavivio/lastsurveys";

        public const string KEY_PAGE = "page";
        /// <summary>
        /// This key is the all-lowercase "pagesize", unlike "pageSize" in RequestPollUserPolls.
        /// </summary>
        public const string KEY_PAGESIZE = "pagesize";

        public RequestPollUserPollsLastSurveys(int page = 1, int pageSize = 20) : base(TYPE, PATH, 0)
        {
            AddParameter(KEY_PAGE, page);
            AddParameter(KEY_PAGESIZE, pageSize);
        }
    }
}
