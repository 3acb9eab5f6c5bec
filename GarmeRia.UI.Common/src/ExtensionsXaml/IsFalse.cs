using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.ExtensionsXaml
{
    /// <summary>
    /// Negates a bool, both ways, so it also serves two-way bindings. Anything that is not true
    /// (null included) converts to true.
    /// </summary>
    public class IsFalse : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }
    }
}
