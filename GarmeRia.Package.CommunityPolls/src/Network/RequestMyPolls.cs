/*
 * GET to the usersurveys endpoint for one page, parsed into SurveyCollection. The constructor adds
 * page and pagesize as parameters, defaulting to 1 and 100.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.CommunityPolls.Models;

namespace GarmeRia.Package.CommunityPolls.Network
{
    public class RequestMyPolls : Request<SurveyCollection>
    {
        public const RequestType TYPE = RequestType.GET;
        public const string PATH = "api/communitysurvey/usersurveys";
        public const string KEY_PAGE = "page";
        public const string KEY_PAGESIZE = "pagesize";

        public RequestMyPolls(int page = 1, int pageSize = 100) : base(TYPE, PATH, 0)
        {
            AddParameter(KEY_PAGE, page);
            AddParameter(KEY_PAGESIZE, pageSize);
        }
    }
}
