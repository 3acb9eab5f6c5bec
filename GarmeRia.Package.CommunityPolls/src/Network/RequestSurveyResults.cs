/*
 * GET for one survey's results, with the survey id appended to the path rather than sent as a
 * parameter. The reply gives the question, the answers, the total responses, and a Stats entry per
 * string key. Each Stats entry holds gender counts and dictionaries keyed by ADM1 and YearOfBirth.
 */
using System.Collections.Generic;
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.CommunityPolls.Network
{
    public class RequestSurveyResults : Request<ResponseSurveyResults>
    {
        public static readonly RequestType TYPE = RequestType.GET;
        public static readonly string PATH = "api/communitysurvey/surveyresult";

        /// <summary>
        /// For survey id "abc" this yields "api/communitysurvey/surveyresult/abc".
        /// </summary>
        public override string Path => base.Path + "/" + SurveyId;

        private readonly string SurveyId;

        public RequestSurveyResults(string surveyId) : base(TYPE, PATH, 0)
        {
            SurveyId = surveyId;
        }
    }

    public class ResponseSurveyResults : Response
    {
        public string question { get; set; }
        public List<string> answers { get; set; }
        public Dictionary<string, Stats> stats { get; set; }
        public int totalResponses { get; set; }
    }

    public class Stats
    {
        public int Total { get; set; }
        public int Male { get; set; }
        public int Female { get; set; }
        public int UnknownGender { get; set; }
        public Dictionary<string, int> ADM1 { get; set; }
        public Dictionary<string, int> YearOfBirth { get; set; }
    }
}
