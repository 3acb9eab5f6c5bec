using System.Globalization;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Extensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// CSS form for web content such as charts: channels 0 to 255 and alpha 0 to 1, e.g.
        /// "rgba(255,0,0,0.5)" for half-transparent red.
        /// </summary>
        public static string ToRGBA(this Color color)
        {
            return string.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3})",
                (int)System.Math.Round(color.R * 255), (int)System.Math.Round(color.G * 255), (int)System.Math.Round(color.B * 255), color.A);
        }
    }
}
