/*
 * Two Response subclasses: one gives the update count, whether another update is allowed and the
 * last update time; the other carries a session token.
 */
using System;
using GarmeRia.Network.Common.Models;

namespace QuaviVio.Core.Models
{
    public class UpdateMobileNumberInfo : Response
    {
        public int CountOfUpdates { get; set; }

        public bool CanUpdate { get; set; }

        public DateTime? LastUpdate { get; set; }
    }

    public class UpdateMobileNumberResponse : Response
    {
        public string SessionToken { get; set; }
    }
}
