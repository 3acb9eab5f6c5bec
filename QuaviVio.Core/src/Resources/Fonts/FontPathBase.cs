/*
 * Builds a font reference from a file name and a font name, choosing the format by the runtime
 * platform.
 */
using System;
using Xamarin.Forms;
namespace QuaviVio.Core.Resources.Fonts
{
    public static class FontPathBase
    {
        public const string NESTED_PATH = "www/fonts";
        public static string GetFontPath(string fileName, string fontName)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return $"{NESTED_PATH}/{fileName}#{fontName}";
                case Device.iOS:
                    // iOS falls through to the code below and gets only the file name without its
                    // extension, so "QuaviVio.ttf" becomes "QuaviVio".
                    break;
                case Device.UWP:
                    return $"/Assets/{NESTED_PATH}/{fileName}#{fontName}";
                default:
                    throw new NotSupportedException("Font Support Not Implemented for "+ Device.RuntimePlatform + " yet, please implement.");
            }

            var fontFile = fileName;
            if (fileName.Contains("."))
            {
                // This cuts at the first dot, so "a.b.ttf" becomes "a".
                fontFile = fileName.Substring(0, fileName.IndexOf('.'));
            }
            return fontFile;
        }
    }
}
