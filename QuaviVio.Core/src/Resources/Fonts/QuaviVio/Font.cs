/*
 * Names the file and family of a custom icon font, and maps each icon name to a single character,
 * consecutive from U+E900 upward.
 */
namespace QuaviVio.Core.Resources.Fonts.QuaviVio
{
    public static class Font
    {
		/// <summary>
		/// Must match the file name passed to FontPathBase from QuaviVioFontPath.
		/// </summary>
		public const string FILE_NAME = "QuaviVio.ttf";
		/// <summary>
		/// QuaviVioFontPath passes these same values as literals, so renaming the file or family
		/// here must be mirrored there.
		/// </summary>
		public const string FONT_NAME = "QuaviVio";
        /// <summary>
        /// Each glyph string displays as its icon only in a control whose font is set to this icon
        /// font.
        /// </summary>
        public static readonly string FullLogo = "\ue900";
        public static readonly string Menu = "\ue901";
        public static readonly string AddUser = "\ue902";
        public static readonly string Settings = "\ue903";
        public static readonly string Cash = "\ue904";
        public static readonly string Polls = "\ue905";
        public static readonly string ContactUs = "\ue906";
        public static readonly string ChangeLang = "\ue907";
        public static readonly string Close = "\ue908";
        public static readonly string Star = "\ue909";
        public static readonly string Chat = "\ue90a";
        public static readonly string About = "\ue90b";
        public static readonly string User = "\ue90c";
        public static readonly string Phone = "\ue90d";
        public static readonly string Add = "\ue90e";
        public static readonly string Terms = "\ue90f";
        public static readonly string Lock = "\ue910";
        public static readonly string Logout = "\ue911";
        public static readonly string Trash = "\ue912";
        public static readonly string EmailUs = "\ue913";
        public static readonly string Blog = "\ue914";
        public static readonly string Faq = "\ue915";
    }
}
