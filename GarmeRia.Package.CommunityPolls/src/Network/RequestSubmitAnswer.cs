/*
 * POST that submits an answer, expecting ResponseGeneric; the request adds no parameters.
 * RequestSubmitAnswerData pairs a survey id with the chosen answer, both fixed at construction.
 */
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.CommunityPolls.Network
{
    public class RequestSubmitAnswer : Request<ResponseGeneric>
    {
        public static readonly RequestType TYPE = RequestType.POST;
        public static readonly string PATH = "api/communitysurvey/submitanswer";

        public RequestSubmitAnswer() : base(TYPE, PATH, 0)
        {
        }
    }

    public class RequestSubmitAnswerData
    {
        public string SurveyId { get; }
        public string Answer { get; }

        public RequestSubmitAnswerData(string surveyId, string answer)
        {
            SurveyId = surveyId;
            Answer = answer;
        }
    }

}
