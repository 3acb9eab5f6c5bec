/*
 * Property bag of user profile fields: phone number, country, language, carrier and location ids,
 * two user ids, currency with its USD conversion rate and precision, a demographics map, an auth
 * key and a password flag.
 */
using System.Collections.Generic;
using GarmeRia.Package.Survey.Models;

namespace QuaviVio.Core.Models
{
    public class UserInfoCordova
    {
        public string MobileNumber { get; set; }
        public string Country { get; set; }
        public Dictionary<string, object> Demographics { get; set; }
        public string Language { get; set; }
        public string AuthKey { get; set; }
        public int CarrierId { get; set; }
        public int LocationId { get; set; }
        public string UserId { get; set; }
        public long AlternateUserId { get; set; }
        public string Currency { get; set; }
        public string Carrier { get; set; }
        public string RegionCode { get; set; }
        public double USDConversionRate { get; set; }
        public int PrecisionPoints { get; set; }
        public bool HasPassword { get; set; }
    }
}
