/*
 * GET for a page of comments on one survey. The surveyid, page and pagesize values are added as
 * parameters, and the reply maps to a list of SurveyComment plus a TotalItems count.
 */
using System.Collections.Generic;
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.CommunityPolls.Models;

namespace GarmeRia.Package.CommunityPolls.Network
{
    public class RequestPastComments : Request<RequestPastCommentsResponse>
    {
        public const string PATH = "api/communitysurvey/comments";
        public const RequestType TYPE = RequestType.GET;
        public const string KEY_SURVEY_ID = "surveyid";
        public const string KEY_PAGE = "page";
        public const string KEY_PAGESIZE = "pagesize";

        /// <summary>
        /// With defaults this requests page=1 and pagesize=100 for the given surveyid.
        /// </summary>
        public RequestPastComments(string surveyId, int page = 1, int pageSize = 100) : base(TYPE, PATH, 0)
        {
            AddParameter(KEY_SURVEY_ID, surveyId);
            AddParameter(KEY_PAGE, page);
            AddParameter(KEY_PAGESIZE, pageSize);
        }
    }

    public class RequestPastCommentsResponse : Response
    {
        public IList<SurveyComment> Comments { get; set; }
        public int TotalItems { get; set; }
    }
}
