using System.Collections.Generic;
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.Survey.Models;

namespace GarmeRia.Package.Survey.Network
{
    /// <summary>
    /// Pages through the polls the enumerator may run, over gRPC; extra poll ids ask for polls
    /// outside the enumerator's own list as well.
    /// </summary>
    public class RequestPollsEnumerated : Request<ResponsePaged<Poll>>
    {
        public const RequestType TYPE = RequestType.gRPC;
        public const string PATH = "GetEnumeratorSurveys";

        public RequestPollsEnumerated(int page, int pageSize, IList<string> extraPollIds = null) : base(TYPE, PATH)
        {
            Page = page;
            PageSize = pageSize;
            ExtraPollIds = extraPollIds ?? new List<string>();
        }

        public int Page { get; }
        public int PageSize { get; }
        public IList<string> ExtraPollIds { get; }
    }
}
