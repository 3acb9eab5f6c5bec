/*
 * A XAML markup extension that returns the icon font path, computing it once through FontPathBase
 * and caching it in a static field shared by all instances.
 */
using System;
namespace QuaviVio.Core.Resources.Fonts
{
    public class QuaviVioFontPath : Xamarin.Forms.Xaml.IMarkupExtension
    {
        static string PathInstance = null;
        
        public static string GetFontPath()
        {
            if (PathInstance == null)
            {
                PathInstance = FontPathBase.GetFontPath("QuaviVio.ttf", "QuaviVio");
            }
            return PathInstance;
        }
        
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return GetFontPath();
        }
    }
}
