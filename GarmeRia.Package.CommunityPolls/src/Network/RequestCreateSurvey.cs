/*
 * POST to the save-survey endpoint, with a ResponseGeneric result; the request adds no parameters
 * itself.
 */
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.CommunityPolls.Network
{
    public class RequestCreateSurvey : Request<ResponseGeneric>
    {
        public static readonly RequestType TYPE = RequestType.POST;
        public static readonly string PATH = "api/communitysurvey/savesurvey";

        public RequestCreateSurvey() : base(TYPE, PATH, 0)
        {
        }
    }
}
