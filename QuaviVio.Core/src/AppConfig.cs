/*
 * Holds app-wide build and runtime settings as static fields seeded from compile-time constants,
 * and builds portal page links in the user's language. Each URL builder calls NomalizeLang, which
 * keeps the culture loaded by Translate if it is on a fixed list and otherwise logs an error and
 * falls back to DEFAULT_LANGUAGE. GetBackgroundColor returns a fixed color on iOS and reads an app
 * resource elsewhere.
 */
using System;

using GarmeRia.Core;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Extensions;

using Xamarin.Forms;

namespace QuaviVio.Core
{
    public static class AppConfig
    {
        public const string BUILD_BRANCH_CONST = null;
        public const string BUILD_COUNTER_CONST = null;
        public const int APP_VERSION_CONST = 365;
        public const string APP_VERSION_NAME_CONST = "2.4.0.1";
        public static DateTime? RELEASE_DATE_CONST = new DateTime(2024, 10, 25);

        /// <summary>
        /// These static fields copy the constants so they can be changed at runtime, while the
        /// const values themselves are compiled into any code that reads them.
        /// </summary>
        public static string BuildBranch = BUILD_BRANCH_CONST;
        public static string BuildCounter = BUILD_COUNTER_CONST;
        public static int Version = APP_VERSION_CONST;
        public static DateTime? ReleaseDate = RELEASE_DATE_CONST;
        public static bool SyncBackground = false;
        public static bool SyncForeground = true;
        public static bool SyncPollOnComplete = false;
        public const int FOREGROUND_DOWNLOAD_PERIOD_S = 60;
        public static bool ShareLogFiles = false;
        public static string LogFile = "QuaviVio.log";
        private static bool _debug = false;
        /// <summary>
        /// Only code inside this class can change Debug; everything else can only read it.
        /// </summary>
        public static bool Debug { get => _debug; private set => _debug = value; }
        public static string AppPackage = "com.garmeria.quavivio";

        public const string APP_OVERRIDES_KEY = "AppOverrides";

        public static Color GetBackgroundColor()
        {
            if (Device.RuntimePlatform == Device.iOS)
                return Color.Black;

            // On other platforms the color comes from the "HeaderBackgroundColor" resource, with
            // gray passed as the fallback argument.
            return Application.Current.GetResourceColor("HeaderBackgroundColor", Color.Gray);
        }

        public const string DEFAULT_LANGUAGE = "en";

        public static string GetPrivacyUrl(bool inApp)
        {
            // A true inApp becomes internal=1 in the query string and false becomes internal=0;
            // the terms URL builders below use the same pattern.
            string inAppAsString = inApp ? "1" : "0";
            string lang = NomalizeLang();
            return $"https://m.portal.example/privacypolicy/{lang}/1?internal={inAppAsString}";
        }


        public static string GetTermsUrl(bool inApp)
        {
            string inAppAsString = inApp ? "1" : "0";
            string lang = NomalizeLang();
            return $"https://m.portal.example/terms-of-use/{lang}/1?internal={inAppAsString}";
        }


        public static string GetCommunityPollsTermsUrl(bool inApp)
        {
            string inAppAsString = inApp ? "1" : "0";
            string lang = NomalizeLang();
            return $"https://m.portal.example/terms-of-use-community/{lang}/1?internal={inAppAsString}";
        }


        public static string GetReferAFriendUrl(string fromName, string code)
        {
            string lang = NomalizeLang();
            // Unlike the other links, the language goes into a lang query parameter instead of the
            // path.
            return $"https://m.portal.example/home/invite?name={fromName}&referralcode={code}&lang={lang}";
        }


        static string NomalizeLang()
        {
            // Languages can have one or two letters, normalize to the availble pages

            string res = DEFAULT_LANGUAGE;

            string lang = Translate.GetLoadedCulture();
            // Matching is exact and case-sensitive: "ar-SA" is kept as is, but a value such as
            // "fr-FR" or "EN" falls to the default branch and becomes "en".
            switch (lang)
            {
                case "en":
                case "id":
                case "tl":
                case "sw":
                case "fr":
                case "rw":
                case "pt":
                case "tr":
                case "es":
                case "om":
                case "ur":
                case "ar":
                case "ar-SA":
                    res = lang;
                    break;
                default:
                    Log.Error($"Unable to normalize language {lang}, using {res}");
                    break;
            }

            return res;
        }
    }
}
