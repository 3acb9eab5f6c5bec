/*
 * Implements a translator whose texts live in a local SQLite database, seeded from an embedded
 * file and refreshed from a server. LoadAsync opens the database and applies the stored language;
 * SetLanguageAsync resolves a culture against the supported languages and loads its rows into an
 * in-memory dictionary keyed "group.key". RequestUpdatedDataAsync fetches languages and
 * translations concurrently, writes them to the database, and patches the in-memory dictionary for
 * the loaded culture. Lookups and JSON output read that dictionary, and the JSON string is cached
 * until the translations or the language change.
 */
using GarmeRia.Core;
using GarmeRia.FileSystem.Common;
using GarmeRia.NewtonSoft;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Translator;
using GarmeRia.Package.TranslatorFamilyLocalizations.Models;
using GarmeRia.Package.TranslatorFamilyLocalizations.Network;
using GarmeRia.Package.TranslatorFamilyLocalizations.Storage;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarmeRia.Package.TranslatorFamilyLocalizations.Services
{
    public class TranslatorFamilyLocalizations : ITranslator
    {
        public const string SAVE_FILE_NAME = "translatorFamilyLocalizations.json";

        private readonly IFileSystemMobile _fileSystem;
        private readonly TranslationDatabase _database;
        /// <summary>
        /// Passed to LoadDatabaseAsync, so SetPreloadedDefault must be called before LoadAsync;
        /// otherwise null is passed.
        /// </summary>
        private string _defaultEmbededPath;

        /// <summary>
        /// Translations for _currentLanguage keyed "group.key"; null until a language is set.
        /// </summary>
        private IDictionary<string, string> _currentTranslations;
        private Language _currentLanguage;
        /// <summary>
        /// Cached JSON of _currentTranslations; reset to null whenever they change so
        /// GetTranslationJson rebuilds it.
        /// </summary>
        private string _translationJson;
        /// <summary>
        /// Read from the database on first use and then returned as the same list.
        /// </summary>
        private List<Language> _supported;

        public TranslatorFamilyLocalizations(IFileSystemMobile fileSystem, TranslationDatabase database)
        {
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _database = database ?? throw new ArgumentNullException(nameof(database));
        }

        public void SetPreloadedDefault(string embededPath)
        {
            _defaultEmbededPath = embededPath;
        }

        /// <summary>
        /// Returns false if the database fails to load; otherwise applies the stored language key
        /// and reports whether a language and its translations are now both set.
        /// </summary>
        public async Task<bool> LoadAsync()
        {
            if (await _database.LoadDatabaseAsync(_defaultEmbededPath))
            {
                var currentLanguage = _database.GetLanguageKey();
                await SetLanguageAsync(currentLanguage);
                return IsReady();
            }

            return false;
        }

        /// <summary>
        /// Matches case-insensitively, first on the whole culture and then on the part before the
        /// first hyphen; e.g. "en-GB" with only "en" supported gives "en", and "fr-FR" with neither
        /// "fr-FR" nor "fr" supported gives null.
        /// </summary>
        private string GetLanguageKey(string culture)
        {
            if (string.IsNullOrEmpty(culture))
            {
                return null;
            }

            var cultureLower = culture.ToLower();
            var supportedLanguages = GetSupportedLanguages();

            var item = supportedLanguages.FirstOrDefault(r => cultureLower.Equals(r.Culture, StringComparison.OrdinalIgnoreCase));

            if (item == null && culture.Contains("-"))
            {
                string[] breakAppart = culture.Split('-');
                item = supportedLanguages.FirstOrDefault(r => breakAppart[0].Equals(r.Culture, StringComparison.OrdinalIgnoreCase));
            }

            return item?.Culture;
        }

        /// <summary>
        /// True when the culture or its base language is a supported language; it does not check
        /// that any translation rows exist.
        /// </summary>
        public bool HasTranslationsForCulture(string culture)
        {
            if (string.IsNullOrEmpty(culture))
            {
                return false;
            }

            var langKey = GetLanguageKey(culture);
            return !string.IsNullOrEmpty(langKey);
        }

        /// <summary>
        /// The timestamp is taken before either request starts and becomes the stored last-update
        /// time on success; both requests are started before awaiting, so they run concurrently.
        /// </summary>
        public async Task<Response> RequestUpdatedDataAsync(IRestService restService, INetworkSettings networkSettings, bool fullRefresh = false)
        {
            var updateStarted = DateTime.UtcNow;

            Task<ResponseSupportedLanguages> supportedLanguages = UpdateLanguagesAsync(restService, networkSettings);
            var lastUpdateTime = _database.GetLastUpdatedTime();
            // A full refresh passes no since time; otherwise the stored last-update time is sent.
            Task<ResponseFamilyLocalizations> familyLocalizations = UpdateTranslationsAsync(restService, networkSettings, fullRefresh ? default(DateTime?) : lastUpdateTime);

            await Task.WhenAll(supportedLanguages, familyLocalizations);

            // Nothing is written unless both succeed. A languages failure without a network
            // exception returns that response; otherwise a translations failure returns its own.
            // The one remaining case, languages failing with a network exception while
            // translations succeed, yields a plain 500.
            if (supportedLanguages.Result.IsSuccess() && familyLocalizations.Result.IsSuccess())
            {
                await UpdateDataAsync(supportedLanguages.Result.List, familyLocalizations.Result.Resources, updateStarted);
                return new Response { HttpCode = 200 };
            }
            else if (!supportedLanguages.Result.IsSuccess() && supportedLanguages.Result.NetworkEx == null)
            {
                Log.Warning($"supportedLanguages {RequestSupportedLanguages.PATH} failed");
                return supportedLanguages.Result;
            }
            else if (!familyLocalizations.Result.IsSuccess())
            {
                Log.Warning($"familyLolcalizations {RequestFamilyLocalizations.PATH} failed");
                return familyLocalizations.Result;
            }

            return new Response { HttpCode = 500 };
        }

        private Task<ResponseSupportedLanguages> UpdateLanguagesAsync(IRestService restService, INetworkSettings networkSettings)
        {
            return new RequestSupportedLanguages(networkSettings).DoRequestAsync(restService,
                networkSettings.ApiEndpoint,
                networkSettings.AuthProvider);
        }

        private async Task<ResponseFamilyLocalizations> UpdateTranslationsAsync(IRestService restService, INetworkSettings networkSettings, DateTime? lastUpdated = null)
        {
            // True only for incremental requests, i.e. when a since time is given.
            var RequestChacheFlag = lastUpdated != null;

            return await new RequestFamilyLocalizations(networkSettings?.ApplicationKey, lastUpdated, RequestChacheFlag).DoRequestAsync(restService,
                networkSettings.ApiEndpoint,
                networkSettings.AuthProvider);
        }

        /// <summary>
        /// Writes each language row, then each translation: every key is split into group and key,
        /// looked up by culture, group and key, and either inserted or updated. Nothing is deleted,
        /// so rows absent from the server data remain.
        /// </summary>
        private async Task UpdateDataAsync(List<Language> supported, Dictionary<string, Dictionary<string, string>> translations, DateTime updatedTime)
        {
            foreach (var l in supported)
            {
                var db = new LanguageRecord(l);
                await _database.LanguageTable.InsertAsync(db, true);
            }

            foreach (var culture in translations.Keys)
            {
                // Worked out once per culture; with no language loaded, Equals against null is
                // false and no culture matches.
                bool inCurrentCulture = culture.Equals(_currentLanguage?.Culture, StringComparison.OrdinalIgnoreCase);
                var cultureSet = translations[culture];

                foreach (var key in cultureSet.Keys)
                {
                    // Only the first two dot-separated parts are used, e.g. "menu.title" gives
                    // group "menu" and key "title".
                    string[] groupAndKey = key.Split('.');
                    string translation = cultureSet[key];

                    var db = await _database.GetTranslationRecord(culture, groupAndKey[0], groupAndKey[1]);
                    if (db == null)//New Translation
                    {
                        db = new TranslationRecord
                        {
                            Culture = culture,
                            Group = groupAndKey[0],
                            Key = groupAndKey[1],
                            Translation = translation,
                        };

                        await _database.TranslationTable.InsertAsync(db, true);
                    }
                    else                        //Update translation
                    {
                        db.Translation = translation;
                        await _database.TranslationTable.UpdateAsync(db);
                    }

                    // Keeps the loaded culture's dictionary in step, so new text is visible
                    // without reloading; remove-then-add replaces an existing value.
                    if (inCurrentCulture)
                    {
                        if (_currentTranslations.ContainsKey(key))
                        {
                            _currentTranslations.Remove(key);
                        }
                        _currentTranslations.Add(key, translation);
                        _translationJson = null;
                    }
                }
            }

             // Reached only after every write above has completed; an exception part way through
             // leaves the old time, so the next incremental request sends the previous since time
             // again.
             _database.SetLastUpdateTime(updatedTime);
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the live dictionary; empty before any language
        /// is loaded.
        /// </summary>
        public Dictionary<string, string> AllTranslations()
        {
            if (_currentTranslations != null)
            {
                return new Dictionary<string, string>(_currentTranslations);
            }
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Any exception while building, serializing or writing is logged and reported as false;
        /// success means the file system returned a non-empty path.
        /// </summary>
        public async Task<bool> ExportTranslationDataAsync(string folderPath, string fileName)
        {
            string path;
            try
            {
                var jsonString = JsonSerializer.SerializeToString(await _database.GetDataAsObjectAsync());
                path = await _fileSystem.WriteFileAsync(folderPath, fileName, jsonString);
            }
            catch (Exception ex)
            {
                path = null;
                Log.Error("Error while trying to export the currentg data structure", ex);
            }

            return !string.IsNullOrEmpty(path);
        }

        public string GetLoadedCulture()
        {
            return _currentLanguage?.Culture;
        }

        public Language GetLoadedLanguage()
        {
            return _currentLanguage;
        }

        /// <summary>
        /// The switch is case-sensitive, so only "rtl" gives RightToLeft; any other value,
        /// including null or "RTL", is logged and treated as LeftToRight.
        /// </summary>
        public LanguageDirection GetLoadedLanguageDirection()
        {
            if (_currentLanguage == null)
            {
                return LanguageDirection.LeftToRight;
            }

            switch (_currentLanguage?.FlowDirection)
            {
                case "rtl":
                    return LanguageDirection.RightToLeft;

                case "ltr":
                    return LanguageDirection.LeftToRight;
            }

            Log.Error("No match for " + _currentLanguage?.FlowDirection + ", assuming LeftToRight");

            return LanguageDirection.LeftToRight;
        }

        public List<Language> GetSupportedLanguages()
        {
            if (_supported == null)
            {
                _supported = _database.LanguageTable.AllRecords().Select(lr => new Language(lr)).ToList();
            }

            return _supported;
        }

        /// <summary>
        /// Returns null both for a missing key and for a value that is blank after cleanup, logging
        /// a warning in each case.
        /// </summary>
        public string GetTranslation(string key)
        {
            if (HasTranslation(key))
            {
                string translation = _currentTranslations[key];

                // Non-breaking space entities become plain spaces before trimming, so a value of
                // only "&nbsp;" counts as empty and gives null.
                translation = translation.Replace("&nbsp;", " ");
                translation = translation.Trim();
                if (!string.IsNullOrEmpty(translation))
                {
                    return translation;
                }

                Log.Warning("TranslatorFamilyLocalizations: GetTranslation optimized string " + key + " to noting in the language " + (_currentLanguage?.Culture ?? "<<empty>>"));
                return null;
            }

            Log.Warning("TranslatorFamilyLocalizations: No key found for " + key + " in the language " + (_currentLanguage?.Culture ?? "<<empty>>"));
            return null;
        }

        /// <summary>
        /// Resolves the culture first, so a regional culture reads its base language's rows; an
        /// unresolved culture binds null, which SQL equality never matches, giving an empty
        /// dictionary.
        /// </summary>
        private IDictionary<string, string> GetTranslationDictionary(string culture)
        {
            var langKey = GetLanguageKey(culture);
            var records = _database.TranslationTable.Query("select * from translations where culture = ?", langKey);
            IDictionary<string, string> cultureTranslations = new ConcurrentDictionary<string, string>();

            var lockObj = new object();
            foreach (var record in records)
            {
                lock (lockObj)
                {
                    cultureTranslations[record.GroupAndKey] = record.Translation;
                }
            }

            return cultureTranslations;
        }

        /// <summary>
        /// Serializes on first call and caches the string; returns null while no language is
        /// loaded.
        /// </summary>
        public string GetTranslationJson()
        {
            if (string.IsNullOrEmpty(_translationJson) && _currentTranslations != null)
            {
                _translationJson = JsonSerializer.SerializeToString(_currentTranslations);
            }

            return _translationJson;
        }

        /// <summary>
        /// Reuses the cached JSON when the requested culture resolves to the loaded language, e.g.
        /// "en-US" while "en" is loaded; any other culture is read from the database and serialized
        /// on every call without caching.
        /// </summary>
        public string GetTranslationJson(string culture)
        {
            string langKey = GetLanguageKey(culture);
            if (string.IsNullOrEmpty(langKey))
            {
                Log.Error("Can't run GetTranslationJson because culture " + culture + " doesn't have a langKey");
                return null;
            }

            string currentKey = GetLanguageKey(_currentLanguage?.Culture);

            if (!string.IsNullOrEmpty(currentKey) && langKey.Equals(currentKey))
            {
                return GetTranslationJson();
            }

            var dic = GetTranslationDictionary(langKey);
            return JsonSerializer.SerializeToString(dic);

        }

        public bool HasTranslation(string key)
        {
            return _currentTranslations?.ContainsKey(key) ?? false;
        }

        /// <summary>
        /// Both fields are set together by SetLanguageAsync, so this turns true after its first
        /// successful call.
        /// </summary>
        public bool IsReady()
        {
            return _currentTranslations != null && _currentLanguage != null;
        }

        /// <summary>
        /// Resolves the culture, then searches a fresh async read of the language table instead of
        /// the cached list. On a match it replaces the language, reloads its translations, clears
        /// the JSON cache and stores the culture as given rather than the resolved key; it returns
        /// false when nothing matches.
        /// </summary>
        public async Task<bool> SetLanguageAsync(string culture)
        {
            var langKey = GetLanguageKey(culture);
            if (langKey == null)
            {
                Log.Error("No matching language for " + culture);
                return false;
            }

            var allRecords = await _database.LanguageTable.AllRecordsAsync();
            var supportedRecord = allRecords.FirstOrDefault(r => langKey.Equals(r.Culture, StringComparison.OrdinalIgnoreCase));
            if (supportedRecord != null)
            {
                _currentLanguage = supportedRecord;
                _currentTranslations = GetTranslationDictionary(culture);
                _translationJson = null;
                _database.SetLanguageKey(culture);
            }
            return supportedRecord != null;
        }
    }
}
