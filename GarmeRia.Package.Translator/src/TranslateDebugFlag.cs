namespace GarmeRia.Package.Translator
{
    /// <summary>
    /// Used for determining debug flags to set
    /// for the translation.
    /// </summary>
    public enum TranslateDebugFlag
    {
        /// <summary>
        /// No special debugging info to utilize
        /// </summary>
        None = 0,
        /// <summary>
        /// Show "---" rather than the translations (used to test missing translations within the application)
        /// </summary>
        ShowDashes = 1,
        /// <summary>
        /// Shows the key before the default text if no translation exists. Useful if you are looking for multiple texts on one page
        /// </summary>
        FlagMissingKeys = 2,
        /// <summary>
        /// Flags any translations that have HTML in it (we should never allow HTML encoding on a TranslateString extention)
        /// </summary>
        FlagHtmlError = 3
    }
}
