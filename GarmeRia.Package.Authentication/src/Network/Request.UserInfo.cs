/*
 * GET request to api/users that returns the user's UserInfo. It adds an includeDemographics
 * parameter, which defaults to true.
 */
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Authentication.Network
{
    public class RequestUserInfo : Request<UserInfo>
    {
        public static readonly RequestType TYPE = RequestType.Get;
        public static readonly string PATH = "api/users";
        public static readonly string KEY_DEMOGRAPHICS = "includeDemographics";

        public RequestUserInfo(bool includeDemographics = true) : base(TYPE, PATH)
        {
            // Lowercase literals are used because bool.ToString would give "True" or "False".
            AddParameter(KEY_DEMOGRAPHICS, includeDemographics ? "true" : "false");
        }
    }
}
