/*
 * Reads the enumerator info reply as a profile that also implements IResponse. It adds the HTTP
 * code, the network exception and a gRPC flag, plus three need-flags.
 */
using System;

using GarmeRia.Network.Common.Models;
using GarmeRia.Package.AuthenticationEmail.Models;

namespace GarmeRia.Package.AuthenticationEmail.Network
{
    public class ResponseGetEnumeratorInfo : EnumeratorInfo, IResponse
    {
        public int HttpCode { get; set; }
        public Exception NetworkEx { get; set; }
        public bool IsGrpc { get; set; }
        public bool NeedPWReset { get; set; }
        public bool NeedGatherInfo { get; set; }
        public bool NeedsNda { get; set; }
    }
}
