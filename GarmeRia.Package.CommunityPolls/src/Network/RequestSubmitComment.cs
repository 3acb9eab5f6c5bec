/*
 * POST that saves a comment, expecting ResponseGeneric. RequestSubmitCommentData holds the survey
 * id and the comment text under lowercase property names.
 */
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.CommunityPolls.Network
{
    public class RequestSubmitComment : Request<ResponseGeneric>
    {
        public static readonly RequestType TYPE = RequestType.POST;
        public static readonly string PATH = "api/communitysurvey/savecomment";
        public const string KEY_COMMENT_ID = "commentid";
        public RequestSubmitComment() : base(TYPE, PATH, 0){}
    }

    public class RequestSubmitCommentData
    {
        public string surveyid { get; set; }
        public string comment { get; set; }
    }
}
