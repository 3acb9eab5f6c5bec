/*
 * Builds a GET request for one page of the polls the user is assigned to. Paging, an optional
 * state filter and an app-install flag are passed as parameters through AddParameter.
 */
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.Survey.Models;

namespace GarmeRia.Package.Survey.Network
{
    // get list of surveys that the user is assigned too.
    public class RequestPollUserPolls : Request<ResponsePaged<PollUserPoll>>
    {
        public const RequestType TYPE = RequestType.GET;
        public const string PATH = "api/quavivio/surveys";

        public const string KEY_PAGE = "page";
        public const string KEY_PAGESIZE = "pageSize";
        public const string KEY_STATE = "state";
        public const string KEY_INCLUDE_APP_INSTALL = "includeAppInstall";

        public RequestPollUserPolls(int page = 1, int pageSize = 100, string state = null, bool includeAppInstall = false) : base(TYPE, PATH, 0) {
            AddParameter(KEY_PAGE, page);
            AddParameter(KEY_PAGESIZE, pageSize);
            // A null state sends no state parameter at all, so no filter is applied, while page,
            // pageSize and the flag are always added.
            if (state != null) {
                AddParameter(KEY_STATE, state);
            }

            AddParameter(KEY_INCLUDE_APP_INSTALL, includeAppInstall);
        }
    }
}
