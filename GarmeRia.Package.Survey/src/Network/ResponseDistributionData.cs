using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;
using System;
using System.Collections.Generic;

namespace GarmeRia.Package.Survey.Network
{
    public class ResponseDistributionData : ResponseSelfParse
    {
        public Dictionary<string, int> Data { get; set; }

        public override bool ParseResponse(int httpCode, string body) {
            HttpCode = httpCode;
            // The whole body is read as a flat map of string keys to integer counts. Any other
            // shape makes the deserializer fail here, except for error statuses, where Data is left null.
            try {
                Data = JsonSerializer.Deserialize<Dictionary<string, int>>(body);
            } catch (Exception) when (httpCode < 200 || httpCode >= 300) {
                Data = null;
            }
            // Returns true for every HTTP code; callers must check HttpCode themselves.
            return true;
        }
    }
}
