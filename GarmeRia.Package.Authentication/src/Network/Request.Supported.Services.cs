/*
 * GET request that fetches the app services available in one country. The country is added as the
 * last path segment. The SERVICE_NAME constants hold the service name strings exactly as written,
 * and the response is parsed into a list by ResponseSupportServices.
 */
using System;
using GarmeRia.Network.Common.Models;
using Newtonsoft.Json;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Package.Authentication.Network
{
    public class RequestSupportedServices : GarmeRia.Network.Common.Models.Request<ResponseSupportServices>
    {
        #region Variables

        public static readonly string SERVICE_NAME_APP_REVIEW = "AppReview";
        public static readonly string SERVICE_NAME_APP_USAGE = "AppUsage";
        public static readonly string SERVICE_NAME_BILLBOARD_PHOTOGRAPHY = "BillboardPhotorgraphy";
        public static readonly string SERVICE_NAME_COMMUNITY_POLLS = "CommunityPolls";
        public static readonly string SERVICE_NAME_INVITE_A_FRIEND = "InviteFriend";
        public static readonly string SERVICE_NAME_MEDIA_INSIGHTS = "MediaInsights";
        public static readonly string SERVICE_NAME_PRICE_CHECK = "PriceCheck";
        public static readonly string SERVICE_NAME_SURVEY = "Survey";
        #endregion
        #region Variables

        /// <summary>
        /// Set once by the constructor and appended to every Path read.
        /// </summary>
        private readonly string _country;
        public static readonly RequestType TYPE = RequestType.Get;
        public static readonly string PATH = "api/config/appservices";

        #endregion

        #region Constructor

        public RequestSupportedServices(string country) : base(TYPE, PATH)
        {
            // Empty strings are rejected here as well, even though the exception type is
            // ArgumentNullException. A whitespace-only country passes.
            if(string.IsNullOrEmpty(country))
            {
                throw new ArgumentNullException(nameof(country));
            }

            _country = country;
        }

        #endregion

        #region Path

        public override string Path
        {
            get
            {
                // Appends the country with a slash. For example, a base path of
                // api/config/appservices and country "ke" give api/config/appservices/ke.
                return base.Path + "/" + _country;
            }
        }

        #endregion
    }
}
