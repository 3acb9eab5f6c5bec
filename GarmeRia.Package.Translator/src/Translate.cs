using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.Core.Extensions;
using GarmeRia.NewtonSoft;
using Xamarin.Forms;

namespace GarmeRia.Package.Translator
{
    /// <summary>
    /// Static front for one shared ITranslator. Every call is routed through IsTranslatorSet, which
    /// logs a warning and returns an empty or null result when no translator has been set.
    /// </summary>
    public static class Translate
    {
        /// <summary>
        /// Translation json cache
        /// </summary>
        private static string _translationJson = null;

        /// <summary>
        /// Caches the direction of the loaded language. Null means it must be read again from the
        /// translator.
        /// </summary>
        private static FlowDirection? _flowDirection = null;

        /// <summary>
        /// Translation flags
        /// </summary>
        public static List<TranslateDebugFlag> _flags = new List<TranslateDebugFlag>();

        public static ITranslator TranslateObject { get; private set; }

        /// <summary>
        /// This can only be used after the translator has been initialized, otherwise it will return <see cref="FlowDirection.MatchParent"/>.
        /// </summary>
        public static FlowDirection FlowDirection
        {
            get
            {
                // Reads the direction only once a translator exists, then caches it until
                // SetLanguageAsync, SetTranslator or SetDebuggingFlags clears it.
                if (!_flowDirection.HasValue && IsTranslatorSet())
                {
                    _flowDirection = TranslateObject?.GetLoadedLanguageDirection().ToFlowDirection();
                }

                return _flowDirection ?? FlowDirection.MatchParent;
            }
        }

        /// <summary>
        /// Switch the language
        /// </summary>
        /// <param name="lang"></param>
        public static Task SetLanguageAsync(string lang)
        {
            if (IsTranslatorSet())
            {
                // Clears the cached direction before switching, because the new language may flow
                // the other way.
                _flowDirection = null;
                _translationJson = null;
                return TranslateObject.SetLanguageAsync(lang);
            }

            // Returns a null Task rather than a completed one, so callers that await this before a
            // translator is set will throw.
            return null;
        }

        /// <summary>
        /// Set the global Translation object
        /// </summary>
        /// <param name="translator">
        /// Not to be confused with Google Translate API, this object is the object used by platform specific locale/language readers. Droid has one, iOS has one, and UWP has one.
        /// </param>
        public static void SetTranslator(ITranslator translator)
        {
            TranslateObject = translator;
            // Drops both caches because they were taken from the previous translator.
            _translationJson = null;
            _flowDirection = null;
        }

        /// <summary>
        /// Get all the translations translated already in the current language.
        /// </summary>
        /// <returns><see cref="Dictionary{TKey,TValue}"/> Where the keys are the translation key and the values are the translated string for each key.</returns>
        public static Dictionary<string, string> AllTranslations()
        {
            if (IsTranslatorSet())
            {
                return TranslateObject.AllTranslations();
            }

            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets all the debugging flags currently applied.
        /// </summary>
        /// <returns><see cref="IList{TranslateDebugFlag}"/> of all debug flags the translator is currently using.</returns>
        public static IList<TranslateDebugFlag> GetDebugFlags()
        {
            // An empty or null flag list is reported as a single None entry.
            if (_flags == null || _flags.Count() == 0)
            {
                return new List<TranslateDebugFlag> { TranslateDebugFlag.None };
            }

            // Returns a copy, so callers cannot change the live flag list.
            IList<TranslateDebugFlag> flags = new List<TranslateDebugFlag>();
            foreach (var flag in _flags)
            {
                flags.Add(flag);
            }
            return flags;
        }
        
        /// <summary>
        /// Get the culture that has been loaded into the translator object
        /// </summary>
        /// <returns></returns>
        public static string GetLoadedCulture()
        {
            if (IsTranslatorSet())
            {
                return TranslateObject.GetLoadedCulture();
            }

            return null;
        }

        /// <summary>
        /// Get the language that has been loaded into the translator object
        /// </summary>
        /// <returns></returns>
        public static Language GetLoadedLanguage()
        {
            if (IsTranslatorSet())
            {
                return TranslateObject.GetLoadedLanguage();
            }

            return null;
        }

        /// <summary>
        /// Get all supported languages from the current translation object
        /// </summary>
        /// <returns>List of available languages supported by the <see cref="ITranslator"/> object</returns>
        public static List<Language> GetSupportedLanguages()
        {
            if (IsTranslatorSet())
            {
                return TranslateObject.GetSupportedLanguages();
            }

            return null;
        }
        
        /// <summary>
        /// Get json object with all translation key/value combos
        /// </summary>
        /// <returns>json object with keys as a translation key, and values as the translated string for the given culture</returns>
        public static string GetTranslationJson()
        {
            // Unlike the other members, this does not check IsTranslatorSet, so calling it before
            // a translator is set throws.
            if (String.IsNullOrEmpty(_translationJson))
            {
                _translationJson = TranslateObject.GetTranslationJson();

                // With ShowDashes, every value is replaced by three dashes and the result is
                // cached. For example, {"a":"Hi","b":"Yes"} becomes {"a":"---","b":"---"}.
                if (_flags.Contains(TranslateDebugFlag.ShowDashes))
                {
                    IDictionary<string, string> translations = JsonSerializer.Deserialize<IDictionary<string, string>>(_translationJson);

                    foreach (var d in translations.Keys.ToList())
                    {
                        translations[d] = "---";
                    }

                    _translationJson = JsonSerializer.SerializeToString(translations);
                }
            }

            return _translationJson;
        }

        /// <summary>
        /// Get json object with all translations from a given culture code.
        ///
        /// Callers should never reference specific culture code enums or strings.
        /// This method is provided largely for 2 reasons: to allow our mobile apps define
        /// the language for which translations are requested; and to be called when a user
        /// wishes to change his UI language preference without performing a UI translation
        /// or requiring a device restart before using the app.
        /// </summary>
        /// <param name="culture">Culture (language) code for which a user is requesting translation.
        ///     See GetCultureCodes(). This can be obtained from <see cref="Language"/> object as a FullName
        /// </param>
        /// <returns>json object with keys as a translation key, and values as the translated string for the provided <paramref name="culture"/></returns>
        public static string GetTranslationJson(string culture)
        {
            if (IsTranslatorSet())
            {
                return TranslateObject.GetTranslationJson(culture);
            }
            else
            {
                return "{}";
            }
        }

        /// <summary>
        /// Returns a value indicating whether the provided culture code has translations
        /// stored for it.
        /// </summary>
        /// <param name="culture">Culture code to ask about. This can be obtained from <see cref="Language"/> object as a Culture</param>
        /// <returns>boolean respresenting if the given culture code has translations stored for it</returns>
        public static bool HasTranslationsForCulture(string culture)
        {
            // Short-circuits, so the translator is never queried when it is missing.
            return IsTranslatorSet() && TranslateObject.HasTranslationsForCulture(culture);
        }

        public static bool HasTranslator()
        {
            return IsTranslatorSet();
        }

        public static LanguageDirection GetLanguageDirection()
        {
            // Not cached, unlike the FlowDirection property, and it logs nothing when no
            // translator is set.
            return TranslateObject?.GetLoadedLanguageDirection() ?? LanguageDirection.NotLoaded;

        }

        /// <summary>
        /// Get translation string, using variable template from default text
        /// </summary>
        /// <param name="key">The key to the translation you are acquiring.</param>
        /// <param name="defaultValue">If we can't find any translation for the current language, then we return this default text. This must NOT be a kcy</param>
        /// <param name="replacements">If you want to replace the contents of a translated string that has template replacements</param>
        /// <returns></returns>
        public static string GetTranslation(string key, string defaultValue, Dictionary<string, string> replacements = null, bool stripHtml = true)
        {
            // Null or empty from the lookup counts as missing, so the default text is used.
            var message = GetTranslation(key);

            if (String.IsNullOrEmpty(message))
            {
                message = defaultValue;

                if (_flags.Contains(TranslateDebugFlag.FlagMissingKeys))
                {
                    // Puts the lowercased key in front of the default text. For example, key
                    // "Home.Title" with default "Home" gives "home.title Home".
                    message = key.ToLower() + " " + message;
                }
            }

            // Replacements also apply to the default text, but are skipped when the message is
            // empty.
            if (replacements != null && !String.IsNullOrEmpty(message))
            {
                message = ApplyReplacements(message, replacements);
            }

            if (stripHtml)
            {
                // When the length changes after stripping, the message held markup. Only the
                // FlagHtmlError flag uses this.
                int lengthBeforeStrip = message.Length;
                message = message.RemoveHtmlCoding();

                if (_flags.Contains(TranslateDebugFlag.FlagHtmlError) && lengthBeforeStrip != message.Length)
                {
                    Log.Error("Key " + key + " uses HTML, look into this.");
                }
            }

            return message;
        }

        /// <summary>
        /// Get translation string, using variable template from default text
        /// </summary>
        /// <param name="key">The key to the translation you are acquiring.</param>
        /// <returns></returns>
        private static string GetTranslation(string key)
        {
            if (IsTranslatorSet())
            {
                // ShowDashes hides every value, including real translations, so that text
                // bypassing the translator stands out on screen.
                if (_flags.Contains(TranslateDebugFlag.ShowDashes))
                {
                    return "---";
                }

                return TranslateObject.GetTranslation(key);
            }
            else
            {
                return null;
            }
        }

        /// <param name="flag">Any flags you want to set for debugging purposes</param>
        /// <summary>
        /// Set special options/flags for the translator in debugging mode
        /// </summary>
        public static void AddDebuggingFlag(TranslateDebugFlag flag)
        {
            // Stores each flag at most once.
            if (!_flags.Contains(flag))
            {
                _flags.Add(flag);
            }

            switch (flag)
            {
                case TranslateDebugFlag.FlagMissingKeys:
                    // ShowDashes and FlagMissingKeys exclude each other, and None is dropped
                    // whenever a real flag is added.
                    RemoveDebuggingFlag(TranslateDebugFlag.None);
                    RemoveDebuggingFlag(TranslateDebugFlag.ShowDashes);
                    break;
                case TranslateDebugFlag.ShowDashes:
                    RemoveDebuggingFlag(TranslateDebugFlag.None);
                    RemoveDebuggingFlag(TranslateDebugFlag.FlagMissingKeys);
                    break;
                case TranslateDebugFlag.None:
                default: // All other cases
                {
                    if (flag == TranslateDebugFlag.None)
                    {
                        // Adding None resets the list to just None.
                        _flags.Clear();
                        _flags.Add(TranslateDebugFlag.None);
                    }
                    else
                    {
                        RemoveDebuggingFlag(TranslateDebugFlag.None);
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Clears the debugging flags
        /// </summary>
        public static void ClearDebuggingFlags()
        {
            // Leaves the list holding only None rather than making it empty.
            AddDebuggingFlag(TranslateDebugFlag.None);
        }

        /// <summary>
        /// Removes a debug flag from the translator.
        /// </summary>
        /// <param name="flag">Debugging flag you wish to remove</param>
        public static void RemoveDebuggingFlag(TranslateDebugFlag flag)
        {
            // None is never removed directly. It is added back whenever the list would otherwise
            // be empty.
            if (flag != TranslateDebugFlag.None)
            {
                _flags.RemoveAll(f => f == flag);

                if (_flags.Count <= 0)
                {
                    _flags.Add(TranslateDebugFlag.None);
                }
            }
        }

        /// <summary>
        /// Sets debugging flags
        /// </summary>
        /// <param name="flags">A <see cref="TranslateDebugFlag">flag</see> indicating what debugging flags we'd like to set.
        /// <see cref="TranslateDebugFlag.ShowDashes"/> will display a dash on all translations (used for ensuring there are no translations missing on any given screen)
        /// <see cref="TranslateDebugFlag.FlagMissingKeys"/> will display the key of a translation that has no text in UI (Useful if you have errors dealing with languages, and
        ///         you think you may have few/missing translations)
        /// </param>
        /// <returns></returns>
        public static bool SetDebuggingFlags(params TranslateDebugFlag[] flags)
        {
            // Returns false without changing any flags when no translator is set.
            if (!IsTranslatorSet())
            {
                return false;
            }

            // Enforcing NONE not being used with ANY other flag.
            if (flags.Contains(TranslateDebugFlag.None))
            {
                if (flags.Where(p => p != TranslateDebugFlag.None).Count() > 0)
                {
                    throw new ArgumentException($"Array of flags can NOT contain {TranslateDebugFlag.None} and other flags.");
                }

                _flags.Clear();
                _translationJson = null;
                _flowDirection = null;

                return true;
            }

            foreach (var flag in flags)
            {
                switch (flag)
                {
                    case TranslateDebugFlag.ShowDashes:
                    {
                        // The same mutual exclusion as in AddDebuggingFlag, with the change
                        // logged.
                        if (_flags.Contains(TranslateDebugFlag.FlagMissingKeys))
                        {
                            Log.Info($"Both of the {TranslateDebugFlag.ShowDashes} and {TranslateDebugFlag.FlagMissingKeys} can not be set at the same time. Removing {TranslateDebugFlag.FlagMissingKeys}");
                            _flags.RemoveAll(p => p == TranslateDebugFlag.FlagMissingKeys);
                        }

                        if (!_flags.Contains(TranslateDebugFlag.ShowDashes))
                        {
                            _flags.Add(TranslateDebugFlag.ShowDashes);
                        }

                        break;
                    }

                    case TranslateDebugFlag.FlagMissingKeys:
                    {
                        if (_flags.Contains(TranslateDebugFlag.ShowDashes))
                        {
                            Log.Info($"Both of the {TranslateDebugFlag.ShowDashes} and {TranslateDebugFlag.FlagMissingKeys} can not be set at the same time, removing {TranslateDebugFlag.ShowDashes}");
                            _flags.RemoveAll(p => p == TranslateDebugFlag.ShowDashes);
                        }

                        if (!_flags.Contains(TranslateDebugFlag.FlagMissingKeys))
                        {
                            _flags.Add(TranslateDebugFlag.FlagMissingKeys);
                        }

                        break;
                    }

                    default:
                    {
                        // Unlike the cases above, this adds the flag without a duplicate check, so
                        // FlagHtmlError can appear twice.
                        if (flag != TranslateDebugFlag.None)
                        {
                            _flags.Add(flag);
                        }

                        break;
                    }
                }
            }

            // Clears the caches so the cached json is rebuilt with or without dashes under the new
            // flags.
            _translationJson = null;
            _flowDirection = null;

            return true;
        }

        private static string ApplyReplacements(string message, Dictionary<string, string> replacements)
        {
            // Placeholders look like #name#, where the name is made of word characters,
            // whitespace, dots or hyphens. For example, "Hi #user name#" with {"user name":"Ana"}
            // gives "Hi Ana".
            Regex regex = new Regex("#([\\w\\s\\-_\\.]+)#", RegexOptions.Compiled);
            string parsedMessage = message;

            foreach (Match match in regex.Matches(message))
            {
                var key = match.Value;
                // The pattern needs at least one character between the hashes, so the match is
                // always longer than 2.
                if (key.Length > 2)
                {
                    key = key.Substring(1, key.Length - 2);

                    // Placeholders with no matching entry are left in the text unchanged. Replace
                    // swaps every occurrence of that placeholder.
                    if (replacements.ContainsKey(key))
                    {
                        parsedMessage = parsedMessage.Replace(match.Value, replacements[key]);
                    }
                }
            }

            return parsedMessage;
        }

        private static bool IsTranslatorSet()
        {
            if (TranslateObject != null)
            {
                return true;
            }
            else
            {
                Log.Warning("TranslateObject is not set, use SetTranslator() to set a translator for this singleton");
                return false;
            }
        }
    }
}
