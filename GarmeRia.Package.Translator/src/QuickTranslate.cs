using System.Collections.Concurrent;

namespace GarmeRia.Package.Translator
{
    /// <summary>
    /// The texts the dialogs use everywhere, looked up through Translate under their "dialog." and
    /// "common." keys. Each text is kept once a translator is set, until LanguageChanged drops them.
    /// </summary>
    public static class QuickTranslate
    {
        private static readonly ConcurrentDictionary<string, string> _texts = new ConcurrentDictionary<string, string>();

        public static string DialogError => Get("dialog.error", "Error");
        public static string DialogOk => Get("dialog.ok", "OK");
        public static string DialogClose => Get("dialog.close", "Close");
        public static string DialogCancel => Get("dialog.cancel", "Cancel");
        public static string DialogProceed => Get("dialog.proceed", "Proceed");
        public static string DialogWarn => Get("dialog.warn", "Warning");
        public static string DialogGo => Get("dialog.go", "Go");
        public static string DialogExit => Get("dialog.exit", "Exit");
        public static string DialogYes => Get("dialog.yes", "Yes");
        public static string DialogNo => Get("dialog.no", "No");
        public static string DialogRetrieve => Get("dialog.retrieve", "Retrieve");
        public static string ErrorUnexpectedText => Get("dialog.error_unexpected", "An unexpected error occurred. Please try again.");
        public static string ErrorNoNetworkText => Get("dialog.error_nonetwork", "No network connection. Please check your connection and try again.");
        public static string ErrorNetworkGenericText => Get("dialog.error_network_generic", "A network error occurred. Please try again later.");
        public static string CommonNetworkError => Get("common.network_error", "Network error. Please try again.");

        /// <summary>
        /// Drops the kept texts, so the next read takes them from the newly loaded language.
        /// </summary>
        public static void LanguageChanged()
        {
            _texts.Clear();
        }

        private static string Get(string key, string defaultText)
        {
            // Texts read before a translator is set are not kept, so they are not stuck on the default.
            if (Translate.TranslateObject == null)
            {
                return Translate.GetTranslation(key, defaultText);
            }

            return _texts.GetOrAdd(key, k => Translate.GetTranslation(k, defaultText));
        }
    }
}
