namespace GarmeRia.Package.TranslatorFamilyLocalizations.Storage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using GarmeRia.Core;
    using GarmeRia.Database.Relational;
    using GarmeRia.Database.RelationalSqLite;
    using GarmeRia.FileSystem.Common;
    using GarmeRia.NewtonSoft;
    using GarmeRia.Package.Translator;
    using GarmeRia.Package.TranslatorFamilyLocalizations.Models;

    /// <summary>
    /// Translation Database object
    /// </summary>
    /// <remarks>
    /// This class is good to use mostly during the loading scenarios when the DB isn't loaded yet.
    /// Once the db is loaded graba ref to ITranslatorService and use the interface for all further
    /// translation needs
    /// </remarks>
    public class TranslationDatabase
    {
        // The Database name when stored on disk
        private const string DB_NAME = "Translation.db";

        /// <summary>
        /// Key for the db version number
        /// </summary>
        /// <remarks>
        /// This is used to determine how the database should be updated
        /// </remarks>
        private const string KEY_VERSION = "dbVersion";

        // The current version of this Translation Database
        private const int VERSION = 1;

        /// <summary>
        /// Key for the last time that the translation set was updated
        /// </summary>
        /// <remarks>
        /// This is used to determine if we should continue to use our existing translation
        /// or if we should request new translations from the GarmeRiaTranslation server
        /// </remarks>
        private const string KEY_UPDATED = "updated";

        /// <summary>
        /// Key for the current supported culture choosen by the user or from the system
        /// </summary>
        private const string KEY_CURRENT_CULTURE = "current_culture";

        // Our IFileSystemMobile
        private readonly IFileSystemMobile _fileSystem;

        // Our IDatabaseRelationalFactor
        private readonly IDatabaseRelationalFactory _dbFactory;

        // Some useful code to create needed paths
        private readonly FolderPaths _folderPaths;

        // Store a handle to the database
        private static IDatabaseRelational _db = null;

        // Store our Language reference
        private IRelationalDatabaseTable<LanguageRecord> _languageTable;

        // Store our KeyValue Table reference
        private IRelationalDatabaseTable<KeyValueSql> _keyValue;

        // Store our Translations Table reference
        private IRelationalDatabaseTable<TranslationRecord> _translationTable;

        // Create a lock object
        private static object _dbLock = new object();

        /// <summary>
        /// Creates an instance of this class and sets all the needed dependencies
        /// </summary>
        /// <param name="fileSystem">GarmeRia.FileSystem.Common</param>
        /// <param name="dbFactory">Database</param>
        public TranslationDatabase(IFileSystemMobile fileSystem, IDatabaseRelationalFactory dbFactory)
        {
            // Both dependencies are required; a null one fails at construction instead of at first
            // database use.
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _dbFactory = dbFactory ?? throw new ArgumentNullException(nameof(dbFactory));
            _folderPaths = FolderPaths.Get(_fileSystem);
        }

        /// <summary>
        /// Gets an instance of the LanguageTable
        /// </summary>
        /// <remarks>
        /// You must call LoadDatabaseAsync before this will return anything of value
        /// </remarks>
        public IRelationalDatabaseTable<LanguageRecord> LanguageTable
        {
            get
            {
                if (_languageTable == null)
                {
                    // _db is static and shared by all instances, while the table handles are per
                    // instance, so one instance can read a database another loaded.
                    if (_db != null)
                    {
                        _languageTable = _db.GetTable<LanguageRecord>(false);
                    }
                    else
                    {
                        // Logs and then returns null, so a caller using the table before loading
                        // gets a NullReferenceException.
                        Log.Critical("_db is not loaded yet, have you called LoadDatabaseAsync?");
                    }
                }

                return _languageTable;
            }
        }

        /// <summary>
        /// Gets an instance of the KeyValueTable
        /// </summary>
        /// <remarks>
        /// You must call LoadDatabaseAsync before this will return anything of value
        /// </remarks>
        public IRelationalDatabaseTable<KeyValueSql> KeyValueTable
        {
            get
            {
                if (_keyValue == null)
                {
                    if (_db != null)
                    {
                        _keyValue = _db.GetTable<KeyValueSql>(false);
                    }
                    else
                    {
                        Log.Critical("_db is not loaded yet, have you called LoadDatabaseAsync?");
                    }
                }

                return _keyValue;
            }
        }

        /// <summary>
        /// Gets an instance of the TranslationsTable
        /// </summary>
        /// <remarks>
        /// You must call LoadDatabaseAsync before this will return anything of value
        /// </remarks>
        public IRelationalDatabaseTable<TranslationRecord> TranslationTable
        {
            get
            {
                if (_translationTable == null)
                {
                    if (_db != null)
                    {
                        _translationTable = _db.GetTable<TranslationRecord>(false);
                    }
                    else
                    {
                        Log.Critical("_db is not loaded yet, have you called LoadDatabaseAsync?");
                    }
                }

                return _translationTable;
            }
        }

        /// <summary>
        /// Gets the current language key
        /// </summary>
        /// <returns></returns>
        public string GetLanguageKey()
        {
            // Falls back to "en" both when the key is missing and when the lookup returns null.
            if (KeyValueTable.HasValue(KEY_CURRENT_CULTURE))
            {
                var language = KeyValueTable.Get(KEY_CURRENT_CULTURE);

                if (language == null)
                {
                    Log.Error("Unable to get the current_culture defaulting to English");
                    return "en";
                }

                return language.Value;
            }

            return "en";
        }

        /// <summary>
        /// Sets the language key
        /// </summary>
        /// <param name="key">The new key</param>
        public void SetLanguageKey(string key)
        {
            // Insert with true is relied on to replace the earlier row for the same key, so only
            // one current culture is kept.
            var keyValue = new KeyValueSql()
            {
                Key = KEY_CURRENT_CULTURE,
                Value = key
            };

            KeyValueTable.Insert(keyValue, true);
        }

        /// <summary>
        /// Get the last time the Translations were updated on the server
        /// </summary>
        /// <returns>Null or valid DateTime</returns>
        public DateTime? GetLastUpdatedTime()
        {
            // Returns null when the key was never written, and the caller treats null as never
            // updated.
            if (KeyValueTable.HasValue(KEY_UPDATED))
            {
                var updated = KeyValueTable.Get(KEY_UPDATED);

                if (updated == null)
                {
                    Log.Error("Unable to get the current_culture defaulting to beginning of time");
                    return null;
                }

                // Parsed with the current culture, matching time.ToString() in SetLastUpdateTime;
                // a value written under a different culture can fail to parse or be read with day
                // and month swapped.
                return DateTime.Parse(updated.Value);
            }

            return null;
        }

        /// <summary>
        /// Set the last time the Translations were updated on the server
        /// </summary>
        /// <param name="time"></param>
        public void SetLastUpdateTime(DateTime time)
        {
            // Stored as culture-dependent text rather than a fixed format, so GetLastUpdatedTime
            // must read it under the same culture.
            var keyValue = new KeyValueSql()
            {
                Key = KEY_UPDATED,
                Value = time.ToString()
            };

            KeyValueTable.Insert(keyValue, true);
        }

        /// <summary>
        /// Loads the SQLiteDatabase
        /// </summary>
        /// <returns>True if the database was loaded without exception</returns>
        /// <remarks>
        /// If you already load the database once there is no need to continue to call this method
        /// </remarks>
        public async Task<bool> LoadDatabaseAsync(string preloadEmbededPath)
        {
            // Check if the file already exists
            if (_fileSystem.FileExists(_folderPaths.MainDir, DB_NAME))
            {
                // Any failure in opening, reading the version or migrating ends here, and then the
                // file is deleted and rebuilt from the bundled data.
                try
                {
                    _db = await OpenDatabaseAsync();
                }
                catch (Exception ex)
                {
                    // We got some uncaptured unexptected error. Log it and continue, this will recreate the
                    // database in place.
                    Log.Error($"Issue opening a database for TranslationDatabase even though the file already exists, recreating databse", ex);
                    // Cleared so the create step below runs, which replaces the existing file.
                    _db = null;
                }
            }

            // Most likely the database didn't exist or it had an issue opening so we are going to attempt to create it
            // which will basically recreate the file.
            if (_db == null)
            {
                // If the file doesn't exist open / create it
                Log.Info($"Creating new database for TranslationDatabase, this is either because the database does not exist or was corrupted");
                // Creation can still produce a database when the prefill fails, leaving empty
                // translation tables.
                _db = await CreateDatabaseAsync(preloadEmbededPath);
            }

            // If something above didn't blow up we should have a db in our grasp
            if (_db != null)
            {
                // Handles are refreshed here so they point at the database just opened or created.
                _keyValue = await _db.GetTableAsync<KeyValueSql>(false);
                _languageTable = await _db.GetTableAsync<LanguageRecord>(false);
                _translationTable = await _db.GetTableAsync<TranslationRecord>(false);
            }

            // True whenever a handle exists, even if the prefill failed.
            return _db != null;
        }

        private async Task<IDatabaseRelational> OpenDatabaseAsync()
        {
            Log.Info("Executing TranslationDatabase.OpenDatabaseAsync");
            var db = await _dbFactory.OpenDatabaseAsync(_folderPaths.MainDir, DB_NAME);
            var keyValueTable = await db.GetTableAsync<KeyValueSql>(false);
            var kvVersion = await keyValueTable.GetAsync(KEY_VERSION);
            // A missing version row or text that is not a number throws, which the caller treats
            // as corruption and recreates the database.
            var version = int.Parse(kvVersion.Value);
            // Only versions below 1 are migrated; the stored version is then raised to 1 after the
            // update step.
            if (version < 1)
            {
                await UpdateDatabaseAsync(version);
                kvVersion.Value = 1.ToString();
                await keyValueTable.UpdateAsync(kvVersion);
            }

            return db;
        }

        private async Task UpdateDatabaseAsync(int version)
        {
            // This method doesn't need to actually perform anything right now. Once we get a Version 2.X this will actually migrate the database
            // upwards in version.
            await Task.Delay(0);
        }

        /// <summary>
        /// Always starts from an empty file: any existing Translation.db is deleted first.
        /// </summary>
        private async Task<IDatabaseRelational> CreateDatabaseAsync(string preloadEmbededPath)
        {
            Log.Info("Executing TranslationDatabase.CreateDatabaseAsync");

            //
            // Check if there is a storage folder for us already, if not create one.
            //
            if (!_fileSystem.DirectoryExists(_folderPaths.MainDir))
            {
                await _fileSystem.CreateFolderPathAsync(_folderPaths.MainDir);
            }

            //
            // If the database file exists delete it
            //
            if (_fileSystem.FileExists(_folderPaths.MainDir, DB_NAME))
            {
                Log.Warning("Deleting an existing Translation.db database. Check previous logs to see if there was an updating exception");
                _fileSystem.FileDelete(_folderPaths.MainDir, DB_NAME);
            }

            // Get a builder
            var builder = _dbFactory.GetRelationalBuilder();

            // Build and return the database in the specific location
            var db = builder.Build(_folderPaths.MainDir, DB_NAME);

            // Make sure we have a handle the the tables that our values objects need
            await db.CreateTableAsync<KeyValueSql>();
            // Tables are created before any insert; the version row is written before the prefill
            // so that a failed prefill still leaves a versioned database.
            await db.CreateTableAsync<LanguageRecord>();
            await db.CreateTableAsync<TranslationRecord>();
            var kvTable = await db.GetTableAsync<KeyValueSql>(false);
            await kvTable.InsertAsync(new KeyValueSql() { Key = KEY_VERSION, Value = VERSION.ToString() }, true);

            // Prefill this database with our embeded data if possible
            await PrefillDatabaseFromEmbededFileAsync(db, preloadEmbededPath);

            // return it
            return db;
        }

        /// <summary>
        /// Every failure, such as a missing resource or bad JSON, is logged and reported as false
        /// instead of being thrown, so creation still succeeds.
        /// </summary>
        private async Task<bool> PrefillDatabaseFromEmbededFileAsync(IDatabaseRelational db, string preloadEmbededPath)
        {
            try
            {
                // We should have a embeded file to read data from
                var file = await _fileSystem.ReadEmbededResourceAsync(preloadEmbededPath);

                // Convert it to something we can use
                var preloadedTranslations = JsonSerializer.Deserialize<TranslationData>(file);

                //
                // Begin the prefilling 
                //
                return await PrefillDatabaseAsync(db, preloadedTranslations);
            }
            catch (Exception ex)
            {
                Log.Critical($"Exception in PrefillDatabaseFromEmbededFileAsync while prefilling  Translation.db", ex);
                return false;
            }
        }

        private async Task<bool> PrefillDatabaseAsync(IDatabaseRelational db, TranslationData preloadedTranslations)
        {
            try
            {
                // Get a handle of our LanguageRecord Table and set it up
                var supportedLangs = await db.GetTableAsync<LanguageRecord>(true);

                // Set the supported
                foreach (var each in preloadedTranslations.Supported)
                {
                    // Insert with true lets a repeated culture overwrite the earlier row instead
                    // of failing.
                    var record = new LanguageRecord(each);
                    await supportedLangs.InsertAsync(record, true);
                }

                var translations = await db.GetTableAsync<TranslationRecord>(true);

                // Loop through and set the translations
                foreach (var cuture in preloadedTranslations.Translations.Keys)
                {
                    var cultureGroup = preloadedTranslations.Translations[cuture];

                    // Read it in
                    foreach (var strAndgroup in cultureGroup.Keys)
                    {
                        // Keys must be "Group.Key", for example "Common.PlayButton" gives group
                        // "Common" and key "PlayButton"; a key with no dot throws, and anything
                        // after a second dot is lost.
                        var split = strAndgroup.Split('.');

                        var record = new TranslationRecord()
                        {
                            Culture = cuture,
                            Group = split[0],
                            Key = split[1],
                            Translation = cultureGroup[strAndgroup]
                        };

                        // A failure partway through leaves the rows already inserted in place and
                        // skips the updated and current-culture rows.
                        await translations.InsertAsync(record, true);
                    }
                }

                var keyValue = await db.GetTableAsync<KeyValueSql>(true);
                // Stored with ToString so GetLastUpdatedTime can read it back with DateTime.Parse.
                await keyValue.InsertAsync(new KeyValueSql() { Key = KEY_UPDATED, Value = preloadedTranslations.Updated.ToString() }, true);
                await keyValue.InsertAsync(new KeyValueSql() { Key = KEY_CURRENT_CULTURE, Value = preloadedTranslations.Current }, true);

                return true;
            }
            catch (Exception ex)
            {
                await Task.Delay(0);
                Log.Critical($"Exception in PrefillDatabaseFromEmbededFileAsync while prefilling  Translation.db", ex);
                return false;
            }
        }

        /// <summary>
        /// Outputs the found translation record
        /// </summary>
        /// <param name="culture">en</param>
        /// <param name="group">Common</param>
        /// <param name="key">PlayButton</param>
        /// <returns></returns>
        public async Task<TranslationRecord> GetTranslationRecord(string culture, string group, string key)
        {
            // Culture, group and key are passed as parameters, so their values are not spliced
            // into the SQL.
            var sql = "select * from translations where [Culture] = ? and [Group] = ? and[Key] = ?";
            var records = await TranslationTable.QueryAsync(sql, culture, group, key);
            // No match gives null, never an exception; when there are several matches, only the
            // first is returned.
            if (records == null || records.Count <= 0)
            {
                return null;
            }

            return records.First();
        }

        /// <summary>
        /// Gets the data object as a translation
        /// </summary>
        /// <returns></returns>
        public async Task<TranslationData> GetDataAsObjectAsync()
        {
            var langRecords = await LanguageTable.AllRecordsAsync();
            // Cultures are sorted so the output order does not depend on the order rows are stored
            // in.
            langRecords = langRecords.OrderBy(lr => lr.Culture).ToList();

            var translations = new Dictionary<string, IDictionary<string, string>>();
            var trsRecords = await TranslationTable.AllRecordsAsync();

            foreach (var lr in langRecords)
            {
                // Filters the full translation list once per language, so the cost grows with
                // languages times translations.
                var transRecords = trsRecords.Where(tr => tr.Culture == lr.Culture).OrderBy(tr => tr.GroupAndKey);
                var transDict = new Dictionary<string, string>();
                foreach (var tr in transRecords)
                {
                    // Add throws if two rows for one culture share a GroupAndKey.
                    transDict.Add(tr.GroupAndKey, tr.Translation);
                }
                // A culture with no translations still gets an entry holding an empty dictionary.
                translations.Add(lr.Culture, transDict);
            }

            var lastTimeUpdated = GetLastUpdatedTime();

            // A missing update time becomes DateTime's default value rather than null.
            var data = new TranslationData()
            {
                Updated = lastTimeUpdated == null ? default(DateTime) : lastTimeUpdated.Value,
                Current = GetLanguageKey(),
                Supported = langRecords.Select(lr => new Language(lr)).ToList(),
                Translations = translations
            };

            return data;
        }
    }
}
