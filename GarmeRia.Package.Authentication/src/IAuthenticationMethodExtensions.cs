/*
 * Helper that a method uses to check that a required key was passed in, logging a critical message
 * and returning false when it is missing.
 */
using System.Collections.Generic;
using GarmeRia.Core;
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.Authentication
{
    public static class IAuthenticationMethodExtensions
    {
        public static bool CheckForKey(this IAuthenticationMethod method, Dictionary<string, string> keyDict, string key)
        {
            // Matching follows the dictionary's own key comparer. A null keyDict throws here
            // instead of returning false.
            if(!keyDict.ContainsKey(key))
            {
                Log.Critical($"Key {key} not passed in the dictionary");
                return false;
            }

            return true;
        }
    }
}
