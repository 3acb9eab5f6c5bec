using System;
using System.Globalization;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.ExtensionsXaml
{
    /// <summary>
    /// True when the bound value equals the ConverterParameter. XAML passes the parameter as a
    /// string, so both sides are compared in their invariant text form: an int 2 equals "2".
    /// </summary>
    public class Equal : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return IsEqual(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static bool IsEqual(object value, object parameter)
        {
            return Equals(value, parameter)
                || string.Equals(System.Convert.ToString(value, CultureInfo.InvariantCulture), System.Convert.ToString(parameter, CultureInfo.InvariantCulture));
        }
    }
}
