/*
 * Builds a GET request that asks the server whether a unique code is eligible for an interview in
 * a given poll for a given user. All three values are sent as parameters, and the answer is read
 * as ResponseEligibilityCheck.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.Core;

namespace GarmeRia.Package.Survey.Network
{
    public class RequestUniqucodeEligibilityCheck : Request<ResponseEligibilityCheck>
    {
        public const RequestType TYPE = RequestType.GET;
        public const string PATH = "api/enumerator/UniqueCodeIsEligible";

        public const string KEY_POLL_ID = "pollid";
        public const string KEY_USER_ID = "userid";
        public const string KEY_UNIQUE_CODE = "uniqueCode";

        public RequestUniqucodeEligibilityCheck(long pollId, string userId, string uniqueCode) : base(TYPE, PATH, 0) {
            AddParameter(KEY_POLL_ID, pollId);
            AddParameter(KEY_USER_ID, userId);
            AddParameter(KEY_UNIQUE_CODE, uniqueCode);
        }
    }
}
