/*
 * Fetches the people referred under a referral code: the code is appended to the path as a
 * segment, and the response parses a list of items with mobile number, creation date and completed
 * survey count.
 */
using System;
using System.Collections.Generic;
using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;

namespace QuaviVio.Core.Network
{
    public class RequestReferralHistory : Request<ResponseReferralHistory>
    {
        public static readonly RequestType TYPE = RequestType.GET;
        public static readonly string PATH = "api/friends/referred";

        private readonly string ReferralCode;

        /// <summary>
        /// With code ABC the path becomes api/friends/referred/ABC; a null code leaves a trailing
        /// slash.
        /// </summary>
        public override string Path => base.Path + "/" + ReferralCode;

        public RequestReferralHistory(string referralCode) : base(TYPE, PATH)
        {
            ReferralCode = referralCode;
        }
    }

    public class ResponseReferralHistory : ResponseSelfParse
    {
        public IList<ReferralHistoryItem> List { get; private set; }

        public override bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode;

            List = JsonSerializer.Deserialize<IList<ReferralHistoryItem>>(body);

            return true;
        }
    }

    public class ReferralHistoryItem
    {
        public string MobileNumber { get; set; }

        public DateTime CreateDate { get; set; }

        /// <summary>
        /// The count is kept as a string, not a number.
        /// </summary>
        public string CompletedSurveyCount { get; set; }
    }
}
