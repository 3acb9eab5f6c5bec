using System;
using System.Collections.Generic;
using System.Linq;
using GarmeRia.Core.Models;
using GarmeRia.UI.Common.Models;

namespace GarmeRia.UI.Common.Extensions
{
    public static class CountryCodeExtensions
    {
        /// <summary>
        /// Sorts the countries by name for a picker that shows "+code name" and returns the index
        /// of the country whose ShortName matches (ignoring case), or -1 when none matches or
        /// shortName is null.
        /// </summary>
        public static Tuple<IList<ListDisplayTemplate<CountryCodeInfo>>, int> SortAndGetSelectedIndex(this IList<CountryCodeInfo> countryCodes, string shortName)
        {
            var sorted = countryCodes
                .OrderBy(c => c.Name, StringComparer.CurrentCultureIgnoreCase)
                .Select(c => new ListDisplayTemplate<CountryCodeInfo>(c, i => $"+{i.CountryCode} {i.Name}"))
                .ToList();
            var index = shortName == null ? -1 : sorted.FindIndex(t => shortName.Equals(t.Item.ShortName, StringComparison.OrdinalIgnoreCase));
            return Tuple.Create<IList<ListDisplayTemplate<CountryCodeInfo>>, int>(sorted, index);
        }
    }
}
