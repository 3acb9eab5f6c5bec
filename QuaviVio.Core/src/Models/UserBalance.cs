/*
 * Holds a balance amount and a currency code as a Response, plus display text.
 */
using System;
using System.Linq;
using GarmeRia.Network.Common.Models;

namespace QuaviVio.Core.Models
{
    public class UserBalance : Response
    {
        public decimal Sum { get; set; }
        public string Currency { get; set; }

        public string ToDisplayString()
        {
            // Sum 12.5 with Currency "A_B" gives "12.5 B".
            return $"{Sum:0.##} {(string.IsNullOrEmpty(Currency) ? "" : Currency.Split('_', StringSplitOptions.None).ToList().Last())}";
        }
    }
}
