/*
 * Pairs a user id with a get-only Extra dictionary for additional user key/value data.
 */
using System.Collections.Generic;

namespace GarmeRia.Core.Reporting
{
    public class UserInfo
    {
        public string UserId { get; set; }
        public IDictionary<string, string> Extra { get; } = new Dictionary<string, string>();
    }
}
