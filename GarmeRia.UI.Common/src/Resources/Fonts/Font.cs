namespace GarmeRia.UI.Common.Resources.Fonts
{
    /// <summary>
    /// Glyph codes of the library's icon font, and the font reference controls set as FontFamily
    /// to draw them. Each string has to match a glyph in the font file named here; the codes run
    /// in order from the start of the Unicode private use area.
    /// </summary>
    public static class Font
    {
        public const string FILE_NAME = "GarmeRiaUICommon.ttf";
        public const string FONT_NAME = "GarmeRiaUICommon";

        public static readonly string BulletOpen = "\ue900";
        public static readonly string BulletSelected = "\ue901";
        public static readonly string BulletFilled = "\ue902";
        public static readonly string BackIcon = "\ue903";
        public static readonly string BackSmall = "\ue904";
        public static readonly string Refresh = "\ue905";
        public static readonly string ArrowDown = "\ue906";
        public static readonly string DownSmall = "\ue907";
        public static readonly string ForwardSmall = "\ue908";
        public static readonly string Eye = "\ue909";
        public static readonly string EyeCrossedOut = "\ue90a";

        private static string _nestedPath = string.Empty;

        /// <summary>
        /// The folder of the app's assets that holds the font file, e.g. "www/fonts"; set once at
        /// start, before the first control asks for DefaultFontPath.
        /// </summary>
        public static void SetNestedPath(string nestedPath)
        {
            _nestedPath = nestedPath?.Trim('/') ?? string.Empty;
        }

        /// <summary>
        /// The reference each platform expects: iOS takes the file name without its extension, UWP
        /// an Assets path, and Android (and any other platform) "folder/file.ttf#Family".
        /// </summary>
        public static string DefaultFontPath()
        {
            var file = string.IsNullOrEmpty(_nestedPath) ? FILE_NAME : $"{_nestedPath}/{FILE_NAME}";
            switch (Xamarin.Forms.Device.RuntimePlatform)
            {
                case Xamarin.Forms.Device.iOS:
                    return FONT_NAME;
                case Xamarin.Forms.Device.UWP:
                    return $"/Assets/{file}#{FONT_NAME}";
                default:
                    return $"{file}#{FONT_NAME}";
            }
        }
    }
}
