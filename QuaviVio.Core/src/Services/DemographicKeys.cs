using System.Collections.Generic;
using GarmeRia.Package.Authentication;

namespace QuaviVio.Core
{
    /// <summary>
    /// Writes one demographic of the user, telling the caller whether the stored user info changed
    /// (and so needs sending to the server).
    /// </summary>
    public static class DemographicKeys
    {
        public static bool UpdateKey(UserInfo userInfo, string key, string value)
        {
            if (userInfo.Demographics == null)
            {
                userInfo.Demographics = new Dictionary<string, string>();
            }
            if (userInfo.Demographics.TryGetValue(key, out var current) && current == value)
            {
                return false;
            }
            userInfo.Demographics[key] = value;
            return true;
        }
    }
}
