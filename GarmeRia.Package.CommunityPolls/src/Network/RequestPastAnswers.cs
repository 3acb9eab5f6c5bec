/*
 * GET for a page of past answers. ResponsePastAnswers overrides ParseResponse to read the body as
 * a JSON array of survey id and answer pairs.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;
using System.Collections.Generic;

namespace GarmeRia.Package.CommunityPolls.Network
{
    public class RequestPastAnswers : Request<ResponsePastAnswers>
    {
        public const RequestType TYPE = RequestType.GET;
        public const string PATH = "api/communitysurvey/surveyanswers";
        public const string KEY_PAGE = "page";
        public const string KEY_PAGESIZE = "pagesize";

        public RequestPastAnswers(int page = 1, int pageSize = 100) : base(TYPE, PATH, 0)
        {
            AddParameter(KEY_PAGE, page);
            AddParameter(KEY_PAGESIZE, pageSize);

        }
    }

    public class ResponsePastAnswers : ResponseSelfParse
    {
        public IList<PastAnswers> List { get; set; }

        /// <summary>
        /// Stores the HTTP code, then deserializes the body. It returns true for any code,
        /// including error codes, unless deserialization throws.
        /// </summary>
        public override bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode;
            List = JsonSerializer.Deserialize<IList<PastAnswers>>(body);
            return true;
        }
    }

    public class PastAnswers
    {
        public string SurveyId { get; set; }
        public string Answer { get; set; }
    }
}
