/*
 * Returns true only for a null bound value, so an empty string or zero gives false; ConvertBack
 * throws NotSupportedException, so bind it one-way only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.ExtensionsXaml
{
    /// <summary>
    /// True when the bound value is null.
    /// </summary>
    public class IsNull : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
