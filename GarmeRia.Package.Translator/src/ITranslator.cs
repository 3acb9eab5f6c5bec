using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarmeRia.Package.Translator
{
    /// <summary>
    /// Implemented once per platform and installed through Translate.SetTranslator. The static
    /// Translate class forwards nearly every call to it.
    /// </summary>
    public interface ITranslator
    {
        /// <summary>
        /// Returns a dictionary of all of the translation
        /// strings stored for the current culture/language.
        /// Keys are key strings and values are translation
        /// strings for the current language.
        /// </summary>
        /// <returns></returns>
        Dictionary<string, string> AllTranslations();

        /// <summary>
        /// Returns a value indicating whether the provided
        /// culture code has translations stored.
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        bool HasTranslationsForCulture(string culture);

        /// <summary>
        /// Returns the current loaded culture code (which should
        /// match the culture code of Language that was loaded.
        /// </summary>
        /// <returns></returns>
        string GetLoadedCulture();

        /// <summary>
        /// Returns the current loaded culture's information
        /// which matches GetLoadedCulture.
        /// </summary>
        /// <returns></returns>
        Language GetLoadedLanguage();

        /// <summary>
        /// Returns the culture/language direction 
        /// mainly left to right or right to left.
        /// </summary>
        /// <returns></returns>
        LanguageDirection GetLoadedLanguageDirection();

        /// <summary>
        /// Returns a value indicating whether the currently
        /// loaded culture has a translation value for the
        /// provided key.
        /// </summary>
        /// <param name="key">Key value to lookup.</param>
        /// <returns>True if translation for key found; false otherwise.</returns>
        bool HasTranslation(string key);

        /// <summary>
        /// Returns a list of cultures supported by the
        /// translator for that platform. DOES NOT go
        /// out to the backend for this information; the
        /// translator uses a static list of culture
        /// codes that must match the culture codes on the
        /// backend.
        /// </summary>
        /// <returns></returns>
        List<Language> GetSupportedLanguages();

        /// <summary>
        /// Returns a translation string for the given key and
        /// current language/culture.
        /// </summary>
        /// <param name="key">The key of the string to retrieve</param>
        /// <returns>Translated string if found; null otherwise.</returns>
        string GetTranslation(string key);

        /// <summary>
        /// Returns a json-based translation file
        /// for the current culture.
        /// </summary>
        /// <returns></returns>
        string GetTranslationJson();

        /// <summary>
        /// Returns a json-based translation file
        /// for the given culture code.
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        string GetTranslationJson(string culture);

        /// <summary>
        /// Returns a value indicating whether the provider is
        /// ready to provide translations.
        /// </summary>
        /// <returns></returns>
        bool IsReady();

        /// <summary>
        /// Sets the active language/culture user for
        /// subsequent translations. If this is set in
        /// an app, one would typically call this when
        /// a user "picks" a language/culture via the
        /// app's settings screen.
        /// </summary>
        /// <param name="lang"></param>
        Task<bool> SetLanguageAsync(string lang);
    }
}
