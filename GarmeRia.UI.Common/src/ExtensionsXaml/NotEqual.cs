using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.ExtensionsXaml
{
    /// <summary>
    /// The opposite of Equal, for the view shown in every other case.
    /// </summary>
    public class NotEqual : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !Equal.IsEqual(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
