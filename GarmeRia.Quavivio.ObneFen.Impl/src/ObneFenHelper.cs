/*
 * Builds unique response IDs from a fixed prefix and hyphen-less GUID.
 */
using System;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    public class ObneFenHelper
    {
        public static string GenerateUserResponseID()
        {
            return "gp-response" + Guid.NewGuid().ToString("N");
        }
    }
}
