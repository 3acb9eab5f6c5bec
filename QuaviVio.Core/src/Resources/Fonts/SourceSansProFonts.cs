/*
 * Markup extensions for the regular, italic, bold and bold italic Source Sans Pro faces. Each one
 * builds a file name from a style suffix, resolves it once through FontPathBase and caches the
 * result in its own static field.
 */
using System;

namespace QuaviVio.Core.Resources.Fonts
{
    static class SourceSansProFontBase
    {
        public static string GetFontPath(string fontAttributeTitle)
        {
            // The suffix Bold gives SourceSansPro-Bold.otf, and on Android the path becomes
            // www/fonts/SourceSansPro-Bold.otf#Source Sans Pro.
            return FontPathBase.GetFontPath($"SourceSansPro-{fontAttributeTitle}.otf", "Source Sans Pro");
        }
    }

    public class SourceSansProFontPath : Xamarin.Forms.Xaml.IMarkupExtension
    {
        private static string Font;
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Font == null) {
                Font = SourceSansProFontBase.GetFontPath("Regular");
            }
            return Font;
        }
    }

    public class SourceSansProItalicFontPath : Xamarin.Forms.Xaml.IMarkupExtension
    {
        private static string FontItalic = null;

        /// <summary>
        /// Only the italic face exposes a static GetFontPath, so it can be used from code as well
        /// as from XAML.
        /// </summary>
        public static string GetFontPath()
        {
            if (FontItalic == null) {
                FontItalic = SourceSansProFontBase.GetFontPath("It");
            }

            return FontItalic;
        }
        
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return GetFontPath();
        }
    }

    public class SourceSansProBoldFontPath : Xamarin.Forms.Xaml.IMarkupExtension
    {
        private static string FontBold;
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (FontBold == null)
            {
                FontBold = SourceSansProFontBase.GetFontPath("Bold");
            }
            return FontBold;
        }
    }

    public class SourceSansProBoldItalicFontPath : Xamarin.Forms.Xaml.IMarkupExtension
    {
        static string FontBoldItalic;
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (FontBoldItalic == null)
            {
                // BoldIt and It are the suffixes used in the file names, as in
                // SourceSansPro-BoldIt.otf.
                FontBoldItalic = SourceSansProFontBase.GetFontPath("BoldIt");
            }
            return FontBoldItalic;
        }
    }

}
