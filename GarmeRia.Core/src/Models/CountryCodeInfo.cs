/*
 * Plain data holder pairing a country name with its code and short name.
 */
namespace GarmeRia.Core.Models
{
    public class CountryCodeInfo
    {
        public string Name { get; set; }
        public string CountryCode { get; set; }
        public string ShortName { get; set; }
    }
}
