/*
 * Carries the server's eligibility answer for a unique code.
 */
using GarmeRia.Network.Common.Models;
using System.Net;
using GarmeRia.Core;

namespace GarmeRia.Package.Survey.Network
{
    public class ResponseEligibilityCheck : Response
    {
        public bool IsEligibleForInterview { get; set; }
        public string IneligibleStatus { get; set; }

        /// <summary>
        /// Each read builds a new instance shaped like a successful, eligible reply (HTTP 200, no
        /// network error), without any server call.
        /// </summary>
        public static ResponseEligibilityCheck FakeSuccess
        {
            get
            {
                return new ResponseEligibilityCheck {HttpCode = (int)HttpStatusCode.OK, IsEligibleForInterview = true, IneligibleStatus = null, NetworkEx = null};
            }
        }
    }
}
