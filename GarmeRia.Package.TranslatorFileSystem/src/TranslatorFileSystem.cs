/*
 * Loads JSON translation files from the device file system, embedded resources or bundled
 * resources, and answers lookups from the one that is active. Callers first register a source for
 * each culture through the three Load methods, which only record where a file lives in
 * _sourceFiles. Nothing is read until SetLanguageAsync or GetLanguageDictionary runs.
 * SetLanguageAsync reads and deserializes the registered file, makes it the active
 * _translationFile, caches its resources as JSON and sends a language change message on the main
 * messaging thread. Methods that read the active file return null, empty, false or NotLoaded until
 * a language has been set successfully.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.Device.Services;
using GarmeRia.FileSystem.Common;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.NewtonSoft;
using GarmeRia.Package.Translator;

namespace GarmeRia.Package.TranslatorFileSystem
{
    /// <summary>
    /// Where a registered source is read from. Numbering starts at 1, so a zero value matches no
    /// case in the load switch and yields no data.
    /// </summary>
    internal enum PathType
    {
        FileSystem = 1,
        Embeded,
        Bundeled,
    }

    /// <summary>
    /// One registration: the language metadata plus a location whose meaning depends on PathType,
    /// which is a file path and name, an embedded resource path, or a bundled relative path and
    /// file name.
    /// </summary>
    internal class TranslationSource
    {
        public Language Language { get; set; }

        public PathType PathType { get; set; }

        public string Path { get; set; }

        public string FileName { get; set; }
    }

    /// <summary>
    /// The shape the JSON translation file is deserialized into. Language holds the culture string
    /// that becomes the loaded culture, and Resources maps keys to translated text.
    /// </summary>
    internal class TranslationFileFormat
    {
        public string Language { get; set; }

        public string FlowDirection { get; set; }

        public Dictionary<string, string> Resources { get; set; }
    }

    public class TranslatorFileSystem : ITranslator
    {
        private readonly IFileSystemMobile _fileSystem;
        private readonly IMessagingService _messagingService;
        private readonly IDeviceInfo _deviceInfo;
        /// <summary>
        /// Keyed by culture and holding one source per culture; a later registration replaces an
        /// earlier one.
        /// </summary>
        private readonly Dictionary<string, TranslationSource> _sourceFiles = new Dictionary<string, TranslationSource>();
        /// <summary>
        /// The active translation. It is null until SetLanguageAsync succeeds and is only ever
        /// replaced by a file that loaded successfully.
        /// </summary>
        private TranslationFileFormat _translationFile;
        /// <summary>
        /// Resources serialized as JSON, overwritten by SetLanguageAsync on each successful load
        /// and otherwise filled lazily by GetTranslationJson.
        /// </summary>
        private string _translationJson;

        public TranslatorFileSystem(IFileSystemMobile fileSystem, IMessagingService messagingService, IDeviceInfo deviceInfo)
        {
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _deviceInfo = deviceInfo ?? throw new ArgumentNullException(nameof(deviceInfo));
        }

        /// <summary>
        /// Returns a copy, so callers can change the result without touching the active resources.
        /// </summary>
        public virtual Dictionary<string, string> AllTranslations()
        {
            if (_translationFile?.Resources != null)
            {
                return new Dictionary<string, string>(_translationFile.Resources);
            }

            return new Dictionary<string, string>();
        }

        public bool HasTranslationsForCulture(string culture)
        {
            if (string.IsNullOrEmpty(culture))
            {
                return false;
            }

            // Ordinal, case-sensitive comparison with the Language field of the loaded file, so
            // "fr" does not match "FR" or "fr-FR".
            return culture.Equals(GetLoadedCulture());
        }

        public string GetLoadedCulture()
        {
            return _translationFile?.Language;
        }

        /// <summary>
        /// Reports NotLoaded only while nothing is loaded; any flow direction other than exactly
        /// "rtl" or "ltr", including null or different casing, is logged and treated as
        /// left-to-right.
        /// </summary>
        public LanguageDirection GetLoadedLanguageDirection()
        {
            if (_translationFile == null)
            {
                return LanguageDirection.NotLoaded;
            }

            var fd = _translationFile?.FlowDirection;
            switch (fd)
            {
                case "rtl":
                    return LanguageDirection.RightToLeft;
                case "ltr":
                    return LanguageDirection.LeftToRight;
            }

            Log.Error("No match for " + fd + ", assuming LeftToRight");
            return LanguageDirection.LeftToRight;
        }

        /// <summary>
        /// Built from the registered sources, not from the loaded file, so a language is listed as
        /// soon as it is registered, even if its file can't be read.
        /// </summary>
        public List<Language> GetSupportedLanguages()
        {
            List<Language> defaultLanguages = _sourceFiles.Values.Select(sf => sf.Language).ToList();

            // The filter applies only when the OS string is exactly "iOS" and the model string
            // contains "5,"; the first language with culture "om" is then dropped.
            if (_deviceInfo.Os == "iOS")
            {
                if (_deviceInfo.Model.Contains("5,"))
                {
                    var oromo = defaultLanguages.FirstOrDefault(l => l.Culture.Equals("om"));
                    if (oromo != null)
                    {
                        // Remove Oromo from the list on these devices
                        defaultLanguages.Remove(oromo);
                    }
                }
            }

            return defaultLanguages;
        }

        public Language GetLoadedLanguage()
        {
            // Resolves the loaded culture against the registered Language entries. It returns null
            // if nothing is loaded, the culture is blank, or the matching language was filtered
            // out by GetSupportedLanguages.
            List<Language> languages = GetSupportedLanguages();
            var culture = GetLoadedCulture();

            if (languages != null && !string.IsNullOrWhiteSpace(culture))
            {
                return languages.FirstOrDefault(l => culture.Equals(l.Culture));
            }

            return null;
        }

        public virtual bool HasTranslation(string key)
        {
            return _translationFile?.Resources != null && _translationFile.Resources.ContainsKey(key);
        }

        /// <summary>
        /// Reads and parses the file fresh on each call without changing the active language. It
        /// returns null if lang isn't registered or loading fails.
        /// </summary>
        public async Task<Dictionary<string, string>> GetLanguageDictionary(string lang)
        {
            return (await GetLanguageTranslationFileFormat(lang))?.Resources;
        }

        public virtual string GetTranslation(string key)
        {
            if (HasTranslation(key))
            {
                var translation = _translationFile?.Resources[key];
                // Remove html spaces and whitespace from the string.
                translation = translation.Replace("&nbsp;", " ");
                // Trimming runs after the replacement, so non-breaking spaces at the edges are
                // removed too; for example "&nbsp;Hi " becomes "Hi".
                translation = translation.Trim();

                // A value that trims to empty is treated like a missing key: it is logged and null
                // is returned.
                if (!string.IsNullOrEmpty(translation))
                {
                    return translation;
                }

                Log.Warning(
                    $"TranslatorFileSystem: GetTranslation optimized string {key} to noting in the language {_translationFile?.Language ?? "<<empty>>"}");
            }
            else
            {
                Log.Warning(
                    $"TranslatorFileSystem: No key found for {key} in the language {_translationFile?.Language ?? "<<empty>>"}");
            }

            return null;
        }

        public virtual string GetTranslationJson()
        {
            // The cache is rebuilt only when it is empty.
            if (string.IsNullOrEmpty(_translationJson))
            {
                if (_translationFile?.Resources != null)
                {
                    _translationJson = JsonSerializer.SerializeToString(_translationFile.Resources);
                }
            }

            return _translationJson;
        }

        /// <summary>
        /// Returns JSON only when culture equals the loaded culture; it never loads another
        /// language.
        /// </summary>
        public string GetTranslationJson(string culture)
        {
            if (HasTranslationsForCulture(culture))
            {
                return GetTranslationJson();
            }

            return null;
        }

        /// <summary>
        /// Checks only that a language has been set. It does not check whether that file has any
        /// resources.
        /// </summary>
        public bool IsReady()
        {
            if (_translationFile == null)
            {
                Log.Error(
                    "TranslatorFileSystem: _translationFile is not set.  Call SetLanguage on a loaded language to fix this issue.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resolves lang through the registered sources. A failed or unknown load returns false and
        /// leaves the previous language, resources and JSON as they were.
        /// </summary>
        public async Task<bool> SetLanguageAsync(string lang)
        {
            var ret = false;

            var file = await GetLanguageTranslationFileFormat(lang);
            if (file != null)
            {
                _translationFile = file; //prevent balnking out the live file async
                _translationJson = JsonSerializer.SerializeToString(_translationFile.Resources);
                // The message is sent only if lang also appears in the filtered supported list. A
                // language removed by the iOS filter still loads but sends no change message.
                Language l = GetSupportedLanguages()?.FirstOrDefault(l => l.Culture.Equals(lang));
                if (l != null)
                {
                    _messagingService.Send(new LanguageChangeMessage(l), MessagingThread.Main);
                }

                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Records the source only; the file is read later, when the language is set or its
        /// dictionary is requested.
        /// </summary>
        public void LoadTranslationFile(string culture, string name, string flowDirection, string path, string fileName, bool replaceExisting = false)
        {
            TranslationSource transSource = new TranslationSource()
            {
                PathType = PathType.FileSystem,
                Path = path,
                FileName = fileName,
                Language = new Language()
                {
                    Culture = culture,
                    FullName = name,
                    FlowDirection = flowDirection
                }
            };

            LoadTranslationSource(culture, transSource, replaceExisting);
        }

        /// <summary>
        /// Stores embededPath as the resource path with no file name; the resource is resolved by
        /// path alone at load time.
        /// </summary>
        public void LoadTranslationEmbededResource(string culture, string name, string flowDirection, string embededPath, bool replaceExisting = false)
        {
            TranslationSource transSource = new TranslationSource()
            {
                PathType = PathType.Embeded,
                Path = embededPath,
                FileName = null,
                Language = new Language()
                {
                    Culture = culture,
                    FullName = name,
                    FlowDirection = flowDirection
                }
            };

            LoadTranslationSource(culture, transSource, replaceExisting);
        }

        /// <summary>
        /// An empty relativePath makes the load use fileName alone as the bundled resource name.
        /// </summary>
        public void LoadTranslationBundledResource(string culture, string name, string flowDirection, string relativePath, string fileName,
            bool replaceExisting = false)
        {
            TranslationSource transSource = new TranslationSource()
            {
                PathType = PathType.Bundeled,
                Path = relativePath,
                FileName = fileName,
                Language = new Language()
                {
                    Culture = culture,
                    FullName = name,
                    FlowDirection = flowDirection
                }
            };

            LoadTranslationSource(culture, transSource, replaceExisting);
        }

        /// <summary>
        /// If culture is already registered, the old source is removed and the new one added,
        /// whatever replaceExisting says. The flag only controls whether the info message is
        /// logged.
        /// </summary>
        private void LoadTranslationSource(string culture, TranslationSource source, bool replaceExisting = false)
        {
            if (_sourceFiles.ContainsKey(culture))
            {
                if (!replaceExisting)
                {
                    Log.Info($"Translation for {culture} already exists.  Using replaceExisting=true will allow the existing one to be overwritten.  In a Release Mode app, the previously existing source has been replaced (this is bad, fix it).");
                }
                _sourceFiles.Remove(culture);
            }
            _sourceFiles.Add(culture, source);
        }

        /// <summary>
        /// An unregistered lang returns null without logging. Read or parse exceptions are logged
        /// as critical and also return null.
        /// </summary>
        private async Task<TranslationFileFormat> GetLanguageTranslationFileFormat(string lang)
        {
            try
            {
                if (_sourceFiles.ContainsKey(lang))
                {
                    TranslationSource source = _sourceFiles[lang];
                    byte[] fileData = null;
                    switch (source.PathType)
                    {
                        case PathType.FileSystem:
                            fileData = await _fileSystem.ReadFileAsync(source.Path, source.FileName);
                            break;
                        case PathType.Embeded:
                            fileData = await _fileSystem.ReadEmbededResourceAsync(source.Path);
                            break;
                        case PathType.Bundeled:
                            // With an empty Path, the file name is used alone. Otherwise, for
                            // example, Path "i18n" and FileName "fr.json" are joined with the
                            // platform separator into "i18n/fr.json" on Unix-style systems.
                            fileData = await _fileSystem.ReadBundledResourceAsync(string.IsNullOrEmpty(source.Path)
                                ? source.FileName
                                : System.IO.Path.Combine(source.Path, source.FileName));
                            break;
                    }

                    // Null data comes from a read that returned nothing or from a PathType that
                    // matched no case.
                    if (fileData != null)
                    {
                        TranslationFileFormat file = JsonSerializer.Deserialize<TranslationFileFormat>(fileData);
                        return file;
                    }
                    
                    Log.Critical("Data for the translation is null!");
                }
            }
            catch (Exception ex)
            {
                Log.Critical("Loading Error", ex);
            }

            return null;
        }
    }
}
