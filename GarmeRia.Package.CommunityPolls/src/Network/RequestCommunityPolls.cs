/*
 * GET request for a page of community surveys, parsed into SurveyCollection. The constructor adds
 * the state, order, page and pagesize parameters once, sending the enums by name.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.CommunityPolls.Models;

namespace GarmeRia.Package.CommunityPolls.Network
{
    public class RequestCommunityPolls : Request<SurveyCollection>
    {
        public static readonly RequestType TYPE = RequestType.GET;
        public static readonly string PATH = "api/communitysurvey/surveys";
        public static readonly string KEY_STATE = "state";
        public static readonly string KEY_ORDER = "order";
        public const string KEY_PAGE = "page";
        public const string KEY_PAGESIZE = "pagesize";

        /// <summary>
        /// With all defaults this asks for state=Approved, order=New, page=1, pagesize=100.
        /// </summary>
        public RequestCommunityPolls(SurveyOrder order = SurveyOrder.New, SurveyState state = SurveyState.Approved, int page = 1, int pageSize = 100) : base(TYPE, PATH, 0)
        {
            AddParameter(KEY_STATE, state.ToString());
            AddParameter(KEY_ORDER, order.ToString());
            AddParameter(KEY_PAGE, page);
            AddParameter(KEY_PAGESIZE, pageSize);
        }
    }
}
