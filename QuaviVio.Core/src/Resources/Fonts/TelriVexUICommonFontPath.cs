/*
 * A XAML markup extension that returns the path for the GarmeRiaUICommon font, resolved once
 * through FontPathBase and cached in a static field shared across instances.
 */
using System;

namespace QuaviVio.Core.Resources.Fonts
{
    public class TelriVexUICommonFontPath : Xamarin.Forms.Xaml.IMarkupExtension
    {
        static string PathInstance = null;
        
        public static string GetFontPath()
        {
            if (PathInstance == null)
            {
                PathInstance = FontPathBase.GetFontPath("GarmeRiaUICommon.ttf", "GarmeRiaUICommon");
            }
            return PathInstance;
        }
        
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return GetFontPath();
        }
    }
}
