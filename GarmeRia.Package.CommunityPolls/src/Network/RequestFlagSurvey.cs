/*
 * POST that flags a survey, expecting a ResponseGeneric. RequestFlagSurveyData holds the survey
 * id, fixed at construction, and a reason that can be set afterwards.
 */
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.CommunityPolls.Network
{
    public class RequestFlagSurvey : Request<ResponseGeneric>
    {
        public static readonly RequestType TYPE = RequestType.POST;
        public static readonly string PATH = "api/communitysurvey/flagsurvey";

        public RequestFlagSurvey() : base(TYPE, PATH, 0)
        {
        }
    }

    public class RequestFlagSurveyData
    {
        public string SurveyId { get; }
        public string Reason { get; set; }

        public RequestFlagSurveyData(string surveyId)
        {
            SurveyId = surveyId;
        }
    }
}
