/*
 * User profile returned by RequestUserInfo, with carrier, location and currency details plus an
 * optional demographics map. Lookups give an empty string when a key or the whole map is missing.
 * Merging writes new values over old ones and creates the map on demand.
 */
using System;
using System.Collections.Generic;
using GarmeRia.Core;
using GarmeRia.Network.Common.Models;
using Newtonsoft.Json;

namespace GarmeRia.Package.Authentication
{
    public class UserInfo : Response
    {
        public int CarrierId { get; set; }
        public string Country { get; set; }
        public int LocationId { get; set; }
        public string MobileNumber { get; set; }
        public string UserId { get; set; }
        public long AlternateUserId { get; set; }
        public string Currency { get; set; }
        public string Carrier { get; set; }
        public string RegionCode { get; set; }
        public double USDConversionRate { get; set; }
        public int PrecisionPoints { get; set; }

        #region Demographics

        /// <summary>
        /// Null unless the server sends demographics or MergeDemographics has run.
        /// </summary>
        public Dictionary<string, string> Demographics { get; set; }

        public string GetDemographicByKey(string key)
        {
            // A missing key or a null map both give string.Empty, so callers cannot tell "absent"
            // from "stored as empty". A null key throws when the map exists.
            return (Demographics != null && Demographics.ContainsKey(key) ? Demographics[key] : string.Empty);
        }

        public void MergeDemographics(IDictionary<string, string> updateDemographics)
        {
            if(updateDemographics == null)
            {
                // A null argument raises NullReferenceException explicitly rather than being
                // treated as an empty update.
                throw new System.NullReferenceException($"{nameof(updateDemographics)} cannot be null for this method");
            }

            Demographics = Demographics ?? new Dictionary<string, string>();
            foreach (var key in updateDemographics.Keys)
            {
                // New keys are added and existing ones overwritten. For example, {"age":"30"}
                // merged with {"age":"31","city":"x"} gives age "31" and city "x".
                Demographics[key] = updateDemographics[key];
            } 
        }

        #endregion
    }
}
