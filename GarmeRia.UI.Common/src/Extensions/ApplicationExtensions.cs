using Xamarin.Forms;

namespace GarmeRia.UI.Common.Extensions
{
    /// <summary>
    /// Reads the application's resource dictionary (merged dictionaries included) by key.
    /// </summary>
    public static class ApplicationExtensions
    {
        /// <summary>
        /// Null when there is no application, no such key or the value is not a Style, so callers
        /// can fall back on another style.
        /// </summary>
        public static Style GetResourceStyle(this Application application, string key)
        {
            object value = null;
            return (application?.Resources?.TryGetValue(key, out value) ?? false) ? value as Style : null;
        }

        /// <summary>
        /// The given default when there is no application, no such key or the value is not a Color.
        /// </summary>
        public static Color GetResourceColor(this Application application, string key, Color defaultColor)
        {
            object value = null;
            return (application?.Resources?.TryGetValue(key, out value) ?? false) && value is Color color ? color : defaultColor;
        }
    }
}
