/*
 * Keeps one SQLite survey database per process and exposes per-table read, write and delete
 * helpers over it. Static fields hold the shared handle and the load task, so every instance works
 * on the same database. The first constructor starts a background Load that creates the survey
 * folder, builds the database and creates or upgrades tables based on the schema version in the
 * key-value table. Async members await that task while the handle is still null, so they can be
 * used right after construction. The synchronous table getters return null until loading finishes,
 * and the other synchronous members use the handle without waiting. DoUpdateAsync then migrates
 * the stored schema up to version 5, guarded by a backup file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using GarmeRia.Core;
using GarmeRia.Core.Services;
using GarmeRia.Database.Relational;
using GarmeRia.Database.RelationalSqLite;
using GarmeRia.FileSystem.Common;
using GarmeRia.KeyValueStorage.Common;
using GarmeRia.Package.Survey.Models;


namespace GarmeRia.Package.Survey.Storage
{
    /// <summary>
    /// Instances are cheap wrappers around static state. Only the first instance's file system and
    /// factory are used to locate and build the database, because later constructors find the load
    /// task already started.
    /// </summary>
    public class SurveyDatabase
    {
        /// <summary>
        /// File name of the database inside the survey folder.
        /// </summary>
        private const string DB_NAME = "SurveyCacher.db";
        /// <summary>
        /// Shared handle, assigned once at the end of Load after the tables are set up. Members
        /// test it for null to decide whether they must await _loadTask first.
        /// </summary>
        private static IDatabaseRelational _surveyDb = null;
        /// <summary>
        /// Guards the double-checked assignment of _surveyDb inside Load.
        /// </summary>
        private static object _surveyDbLock = new object();

        private readonly IFileSystemMobile _fileSystem;
        private readonly IDatabaseRelationalFactory _dbFactory;
        private readonly FolderPaths _folderPaths;
        /// <summary>
        /// Version stamped on a newly created database. It equals the last step DoUpdateAsync
        /// applies, so a new database needs no migration.
        /// </summary>
        public const int CURRENT_VERSION = 5;
        /// <summary>
        /// Key in the KeyValueSql table that holds the schema version.
        /// </summary>
        private const string KEY_VERSION = "dbVersion";
        /// <summary>
        /// Task running Load. It is started at most once per process and awaited by async members
        /// while _surveyDb is null.
        /// </summary>
        private static Task _loadTask = null;
        /// <summary>
        /// Guards the double-checked start of _loadTask.
        /// </summary>
        private static object _loadTaskLock = new object();

        /// <summary>
        /// Null arguments throw ArgumentNullException before any loading starts.
        /// </summary>
        public SurveyDatabase(IFileSystemMobile fileSystem, IDatabaseRelationalFactory dbFactory)
        {
            this._fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            this._dbFactory = dbFactory ?? throw new ArgumentNullException(nameof(dbFactory));
            _folderPaths = FolderPaths.Get(this._fileSystem);
            if (_loadTask == null)
            {
                // The second null check inside the lock stops two instances built at the same time
                // from both starting a Load.
                lock (_loadTaskLock)
                {
                    if (_loadTask == null)
                    {
                        // Task.Run moves the folder and schema work off the calling thread. Any
                        // exception thrown by Load is stored in the task and reaches whichever
                        // member awaits it next.
                        _loadTask = Task.Run(() => Load());
                    }
                }
            }
        }
        /// <summary>
        /// Builds the database and chooses a setup path from the stored version, where -1 means no
        /// version key exists. A negative value creates all six tables and stamps CURRENT_VERSION.
        /// Values 0 to 3 create tables and may rename a legacy table. Version 4 or higher skips
        /// table setup. For example, stored 1 renames poll_info, creates the user-poll table and
        /// stores 2, and DoUpdateAsync continues from 2. Stored 3 creates tables but leaves the
        /// version at 3.
        /// </summary>
        private void Load()
        {
            // If the folder cannot be created, this throws and faults _loadTask, so every later
            // await of it rethrows.
            if (!_fileSystem.CreateFolderPath(_folderPaths.SurveyDirPath))
            {
                throw new Exception("Folder path " + _folderPaths.SurveyDirPath + " not created.");
            }
            if (_surveyDb == null)
            {
                lock (_surveyDbLock)
                {
                    if (_surveyDb == null)
                    {
                        IDatabaseRelational newOrUpdatedDb = _dbFactory.GetRelationalBuilder()
                            .Build(_folderPaths.SurveyDirPath, DB_NAME);
                        IRelationalDatabaseTable<KeyValueSql> keyValTable = newOrUpdatedDb.GetTable<KeyValueSql>(true);
                        // The -1 default separates a database with no version key from any version
                        // that was actually written.
                        int version = keyValTable.GetInt(KEY_VERSION, -1);
                        if (version < 0)
                        {
                            Log.Info(string.Format("New {0} DB created at version {1}",
                                nameof(SurveyDatabase), CURRENT_VERSION));
                            newOrUpdatedDb.CreateTable<PollRecord>();
                            newOrUpdatedDb.CreateTable<PollProgressRecord>();
                            newOrUpdatedDb.CreateTable<PollMediaInfoRecord>();
                            newOrUpdatedDb.CreateTable<PollUserPollRecord>();
                            newOrUpdatedDb.CreateTable<UserMediaInfoRecord>();
                            newOrUpdatedDb.CreateTable<TransferRecord>();
                            // On a new database the stored version is 5, so DoUpdateAsync skips
                            // every step, still returns true and writes nothing.
                            keyValTable.SetInt(KEY_VERSION, CURRENT_VERSION);
                        }
                        else if (version < 4)
                        {
                            newOrUpdatedDb.CreateTable<PollRecord>();
                            newOrUpdatedDb.CreateTable<PollProgressRecord>();
                            newOrUpdatedDb.CreateTable<UserMediaInfoRecord>();
                            newOrUpdatedDb.CreateTable<TransferRecord>();

                            //Can't create the new table first because of lack of support for drop column and rename in this version of sqlite
                            if (version < 2)
                            {
                                // The rename must come before CreateTable<PollUserPollRecord>, so
                                // existing rows keep the poll_user_poll name.
                                MigrateOldPollUserPollRecordTable(newOrUpdatedDb);
                                newOrUpdatedDb.CreateTable<PollUserPollRecord>();
                                // Storing 2 gives DoUpdateAsync the minimum version it expects.
                                // Below 2 it logs an error and treats the value as 2.
                                keyValTable.SetInt(KEY_VERSION, 2);
                            }
                            else
                            {
                                // At versions 2 and 3 the poll_info table has already been
                                // renamed, so only the table creation remains.
                                newOrUpdatedDb.CreateTable<PollUserPollRecord>();
                            }

                            newOrUpdatedDb.CreateTable<PollMediaInfoRecord>();
                        }

                        // The handle is published last, so any member that sees it non-null gets a
                        // database whose setup has finished.
                        _surveyDb = newOrUpdatedDb;
                    }
                }
            }
        }
        /// <summary>
        /// Applies versions 2 through 5 in order, each step raising the local version. Returns
        /// false on any failure after restoring the pre-update backup. The stored version is
        /// written in the finally block only when every step succeeded.
        /// </summary>
        public async Task<bool> DoUpdateAsync()
        {
            bool success = true;
            // Waits for Load when the handle is not yet published. A fault from Load is rethrown
            // here, before the try block.
            if (_surveyDb == null)
            {
                await _loadTask;
            }

            IRelationalDatabaseTable<KeyValueSql> keyValTable = _surveyDb.GetTable<KeyValueSql>(true);
            // The default here is 1, not -1. A missing key therefore falls into the below-2
            // branch, which logs an error and continues from 2.
            int version = keyValTable.GetInt(KEY_VERSION, 1);
            // startVersion lets the finally block skip the write when no step changed the version.
            int startVersion = version;
            // The backup is taken before any step. The outer catch restores it, and the finally
            // block deletes the file whatever the outcome.
            string backupFile = _surveyDb.CreateBackup();
            try
            {
                // Versions 1 and below are logged and then migrated as if they were 2. Because
                // startVersion keeps the old value, a successful run writes the final version.
                if (version <= 1)
                {
                    Log.Error($"To be in the method {nameof(DoUpdateAsync)} the version " +
                    $"should have been preset to at least 2. Version is {version}");
                    version = 2;
                }
                if (version < 3)
                {
                    string sql = "SELECT Count(*) FROM pragma_table_list() " +
                    $"WHERE name = '{PollMediaInfoRecord.MEDIA_POLL_TABLE}'";
                    int count = await _surveyDb.QueryScalarAsync<int>(sql);
                    if (count == 0)
                    {
                        await _surveyDb.CreateTableAsync<PollMediaInfoRecord>();
                    }
                    version = 3;
                }
                // Step to 4 rebuilds poll_progress to add a task type column. Rows are copied to a
                // temp table, and task type is filled from the poll row whose primary key equals
                // the progress row's poll id. The original table is then dropped, recreated with
                // the new column, and refilled from the temp table. Example: a progress row with
                // poll id 7 gets the task type of poll row 7, or NULL if there is no such poll.
                if (version < 4)
                {
                    try
                    {
                        // The transaction lets ROLLBACK restore the old poll_progress table if any
                        // statement below fails.
                        _surveyDb.Execute("BEGIN TRANSACTION");
                        // Removes a temp table left by an earlier interrupted run, so the CREATE
                        // below does not fail on an existing name.
                        _surveyDb.Execute("DROP TABLE IF EXISTS poll_progress_temp");
                        _surveyDb.Execute(
                            "CREATE TABLE 'poll_progress_temp'(" +
                            $"'{PollProgressRecord.COLUMN_PK_ID}' varchar primary key not null," +
                            $"'{PollProgressRecord.COLUMN_TASK_TYPE}' varchar, " +
                            $"'{PollProgressRecord.COLUMN_POLL_ID}' integer," +
                            $"'{PollProgressRecord.COLUMN_POLL_VERSION}' integer," +
                            $"'{PollProgressRecord.COLUMN_SURVEY_STATE}' varchar," +
                            $"'{PollProgressRecord.COLUMN_FILE_NAME}' varchar," +
                            $"'{PollProgressRecord.COLUMN_POLL_STATUS}' integer," +
                            $"'{PollProgressRecord.COLUMN_UPDATED_UTC}' bigint)");

                        // The column list leaves out task type because the old table has no such
                        // column. It stays NULL until the UPDATE below.
                        _surveyDb.Execute(
                            "INSERT INTO poll_progress_temp(" +
                            $"{PollProgressRecord.COLUMN_PK_ID}, " +
                            $"{PollProgressRecord.COLUMN_POLL_ID}, " +
                            $"{PollProgressRecord.COLUMN_POLL_VERSION}, " +
                            $"{PollProgressRecord.COLUMN_SURVEY_STATE}, " +
                            $"{PollProgressRecord.COLUMN_FILE_NAME}, " +
                            $"{PollProgressRecord.COLUMN_POLL_STATUS}, " +
                            $"{PollProgressRecord.COLUMN_UPDATED_UTC}) " +
                            $"SELECT {PollProgressRecord.COLUMN_PK_ID}, " +
                            $"{PollProgressRecord.COLUMN_POLL_ID}, " +
                            $"{PollProgressRecord.COLUMN_POLL_VERSION}, " +
                            $"{PollProgressRecord.COLUMN_SURVEY_STATE}, " +
                            $"{PollProgressRecord.COLUMN_FILE_NAME}, " +
                            $"{PollProgressRecord.COLUMN_POLL_STATUS}, " +
                            $"{PollProgressRecord.COLUMN_UPDATED_UTC} " +
                            $"FROM {PollProgressRecord.POLL_PROGRESS_TABLE}");

                        // Correlated subquery: each temp row looks up its poll by poll id. Rows
                        // with no matching poll get NULL.
                        _surveyDb.Execute(
                            "UPDATE poll_progress_temp as ppt SET " +
                            $"{PollProgressRecord.COLUMN_TASK_TYPE} = (SELECT " +
                            $"{PollRecord.COLUMN_TASK_TYPE} FROM {PollRecord.POLL_TABLE} AS p " +
                            $"WHERE p.{PollRecord.COLUMN_PK_ID} = ppt.{PollProgressRecord.COLUMN_POLL_ID})");

                        // The original table has to be dropped so it can be recreated with the
                        // added column.
                        _surveyDb.Execute($"DROP TABLE {PollProgressRecord.POLL_PROGRESS_TABLE}");

                        _surveyDb.Execute(
                            $"CREATE TABLE '{PollProgressRecord.POLL_PROGRESS_TABLE}'('{PollProgressRecord.COLUMN_PK_ID}' " +
                            $"varchar primary key not null,'{PollProgressRecord.COLUMN_TASK_TYPE}' varchar, " +
                            $"'{PollProgressRecord.COLUMN_POLL_ID}' integer,'{PollProgressRecord.COLUMN_POLL_VERSION}' integer," +
                            $"'{PollProgressRecord.COLUMN_SURVEY_STATE}' varchar," +
                            $"'{PollProgressRecord.COLUMN_FILE_NAME}' varchar,'{PollProgressRecord.COLUMN_POLL_STATUS}' integer," +
                            $"'{PollProgressRecord.COLUMN_UPDATED_UTC}' bigint)");

                        // Copies every column, including the task type just computed, back into
                        // the rebuilt table.
                        _surveyDb.Execute("INSERT INTO poll_progress(" +
                            PollProgressRecord.COLUMN_PK_ID + ", " +
                            PollProgressRecord.COLUMN_TASK_TYPE + ", " +
                            PollProgressRecord.COLUMN_POLL_ID + ", " +
                            PollProgressRecord.COLUMN_POLL_VERSION + ", " +
                            PollProgressRecord.COLUMN_SURVEY_STATE + ", " +
                            PollProgressRecord.COLUMN_FILE_NAME + ", " +
                            PollProgressRecord.COLUMN_POLL_STATUS + ", " +
                            PollProgressRecord.COLUMN_UPDATED_UTC + ") " +
                            "SELECT " +
                            PollProgressRecord.COLUMN_PK_ID + ", " +
                            PollProgressRecord.COLUMN_TASK_TYPE + ", " +
                            PollProgressRecord.COLUMN_POLL_ID + ", " +
                            PollProgressRecord.COLUMN_POLL_VERSION + ", " +
                            PollProgressRecord.COLUMN_SURVEY_STATE + ", " +
                            PollProgressRecord.COLUMN_FILE_NAME + ", " +
                            PollProgressRecord.COLUMN_POLL_STATUS + ", " +
                            PollProgressRecord.COLUMN_UPDATED_UTC + " " +
                            "FROM poll_progress_temp");

                        // The temp table is removed inside the transaction, so a successful commit
                        // leaves no trace of it.
                        _surveyDb.Execute("DROP TABLE poll_progress_temp");

                        _surveyDb.Execute("COMMIT");

                        version = 4;
                    }
                    catch (Exception e)
                    {
                        success = false;
                        Log.Error(nameof(Exception), e);
                        try
                        {
                            // A rollback failure is only logged. The original error still goes to
                            // the outer catch, which restores the backup.
                            _surveyDb.Execute("ROLLBACK");
                        }
                        catch (Exception rollbackError)
                        {
                            Log.Error(nameof(Exception), rollbackError);
                        }
                        // Rethrowing hands control to the outer catch, which restores the backup
                        // file.
                        throw e;
                    }
                }

                // Step to 5 recreates the poll table from the current PollRecord model. It fills
                // the questions version column from the old poll version column. Unlike step 4, it
                // runs without a transaction, so recovery depends on the backup restore.
                if (version < 5)
                {
                    try
                    {
                        // Checks whether a temp copy already exists by reading its column list. An
                        // empty result means there is no such table.
                        IEnumerable<SQLite.SQLiteConnection.ColumnInfo> colInfos = _surveyDb.Query<SQLite.SQLiteConnection.ColumnInfo>("pragma table_info(\"poll_temp\")");
                        // A temp copy that survived an earlier failed run is kept rather than
                        // recreated, because the poll table may already have been dropped in that
                        // run.
                        if (!colInfos.Any())
                        {
                            _surveyDb.Execute($"CREATE TABLE {PollRecord.POLL_TEMP_TABLE} AS SELECT * FROM {PollRecord.POLL_TABLE}");
                        }
                        _surveyDb.Execute($"DROP TABLE {PollRecord.POLL_TABLE}");
                        // Creating the table from the model gives poll exactly the columns
                        // PollRecord currently declares.
                        await _surveyDb.CreateTableAsync<PollRecord>();
                        // The INSERT below reuses these names on both sides. Each new column other
                        // than questions version must therefore also exist in the temp table, or
                        // the statement fails and the backup is restored.
                        IEnumerable<string> colNames = _surveyDb.Query<SQLite.SQLiteConnection.ColumnInfo>("pragma table_info(\"poll\")")
                            .Select(x => x.Name);

                        // Each column name is selected as-is, except that the questions version
                        // name is replaced with the poll version column aliased to it. For columns
                        // (pk_id, questions_version) this yields SELECT pk_id, poll_version AS
                        // questions_version, using the actual constant values.
                        string sql = "INSERT INTO poll(" + string.Join(",", colNames) + ") \r\n" +
                            "SELECT " + string.Join(",", colNames.Select(f => f.Replace(PollRecord.COLUMN_QUESTIONS_VERSION,
                            PollRecord.COLUMN_POLL_VERSION + $" AS {PollRecord.COLUMN_QUESTIONS_VERSION}"))) + $" FROM {PollRecord.POLL_TEMP_TABLE};";
                        _surveyDb.Execute(sql);

                        // The temp table is dropped only after the copy succeeds. If the copy
                        // fails, the temp table stays and the check above reuses it on the next
                        // run.
                        _surveyDb.Execute($"DROP TABLE {PollRecord.POLL_TEMP_TABLE}");
                        version = 5;
                    }

                    catch (Exception e)
                    {
                        // There is no rollback here. Rethrowing sends control to the outer catch,
                        // which restores the whole database from the backup.
                        success = false;
                        Log.Error(nameof(Exception), e);
                        throw e;
                    }
                }
            }
            catch (Exception e)
            {
                success = false;
                Log.Critical($"Error updating the {nameof(SurveyDatabase)} while updating from {version}", e);
                _surveyDb.RestoreFromBackup(backupFile);
            }
            finally
            {
                // Written only when every step succeeded, since a failure restores the pre-update
                // schema.
                if (success && version != startVersion)
                {
                    keyValTable.SetInt(KEY_VERSION, version);
                }
                // Deleted after both success and restore, so no backup file is left behind.
                if (File.Exists(backupFile))
                {
                    File.Delete(backupFile);
                }
            }
            // False means the stored version is unchanged and the database was restored from the
            // backup.
            return success;
        }
        /// <summary>
        /// Renames the legacy poll_info table to poll_user_poll when sqlite_master lists it. Errors
        /// are logged and swallowed, so Load still creates the user-poll table and stores version 2
        /// even if the rename failed.
        /// </summary>
        private void MigrateOldPollUserPollRecordTable(IDatabaseRelational db)
        {
            try
            {
                // FirstOrDefault gives 0 when no scalar comes back, which counts the table as
                // absent.
                int pollInfoExists = db.QueryScalars<int>("select COUNT(*) as count FROM " +
                    "sqlite_master WHERE type='table' AND name='poll_info'").FirstOrDefault();

                if (pollInfoExists >= 1)
                {
                    db.Execute("ALTER TABLE poll_info RENAME TO poll_user_poll");
                }
            }
            catch (Exception e)
            {
                Log.Error("Error updating the database.", e);
            }
        }

        /// <summary>
        /// Empties five record tables and the key-value table. Each table is cleared in its own try
        /// block, so one failure does not stop the others. The TransferRecord table is left
        /// untouched.
        /// </summary>
        public async Task ClearAllData()
        {
            if (_surveyDb == null)
            {
                await _loadTask;
            }
            try
            {
                IRelationalDatabaseTable<PollRecord> pollRecordTable = await _surveyDb.GetTableAsync<PollRecord>();
                await pollRecordTable.DeleteAllAsync();
            }
            catch (Exception e)
            {
                Log.Error($"Error clearing cached sql data for {nameof(PollRecord)}.", e);
            }
            try
            {
                IRelationalDatabaseTable<PollMediaInfoRecord> pollMediaInfoTable = await _surveyDb.GetTableAsync<PollMediaInfoRecord>();
                await pollMediaInfoTable.DeleteAllAsync();
            }
            catch (Exception e)
            {
                Log.Error($"Error clearing cached sql data for {nameof(PollMediaInfoRecord)}.", e);
            }
            try
            {
                IRelationalDatabaseTable<PollUserPollRecord> pollUserPollTable = await _surveyDb.GetTableAsync<PollUserPollRecord>();
                await pollUserPollTable.DeleteAllAsync();
            }
            catch (Exception e)
            {
                Log.Error($"Error clearing cached sql data for {nameof(PollUserPollRecord)}.", e);
            }
            try
            {
                IRelationalDatabaseTable<PollProgressRecord> pollProgressTable = await _surveyDb.GetTableAsync<PollProgressRecord>();
                await pollProgressTable.DeleteAllAsync();
            }
            catch (Exception e)
            {
                Log.Error($"Error clearing cached sql data for {nameof(PollProgressRecord)}.", e);
            }
            try
            {
                IRelationalDatabaseTable<UserMediaInfoRecord> userMediaInfoRecordTable = await _surveyDb.GetTableAsync<UserMediaInfoRecord>();
                await userMediaInfoRecordTable.DeleteAllAsync();
            }
            catch (Exception e)
            {
                Log.Error($"Error cleaning cached sql data for {nameof(UserMediaInfoRecord)}.", e);
            }
            try
            {
                IRelationalDatabaseTable<KeyValueSql> ksTable = await _surveyDb.GetTableAsync<KeyValueSql>();
                // The schema version is read before the key-value rows are deleted and written
                // back afterwards, so a later load or update does not treat the database as
                // unversioned. With -1, meaning there was no key, nothing is restored.
                int version = ksTable.GetInt(KEY_VERSION, -1);
                await ksTable.DeleteAllAsync();
                if (version > -1)
                {
                    ksTable.SetInt(KEY_VERSION, version);
                }
            }
            catch (Exception e)
            {
                Log.Error($"Error cleaning cached sql data for {nameof(KeyValueSql)}.", e);
            }
        }

        public void Execute(string sql, params object[] args)
        {

        }

        //this method should not be called from the UI thread.
        private IRelationalDatabaseTable<PollRecord> PollRecordTableGet()
        {
            if (_surveyDb == null)
            {
                return null;
            }
            return _surveyDb.GetTable<PollRecord>();
        }
        /// <summary>
        /// Async counterpart that waits for Load, so it is not null after a successful load.
        /// </summary>
        private async Task<IRelationalDatabaseTable<PollRecord>> PollRecordTableGetAsync()
        {
            if (_surveyDb == null)
            {
                await _loadTask;
            }
            return await _surveyDb.GetTableAsync<PollRecord>();
        }

        internal async Task<IList<PollRecord>> PollRecordGetAllAsync()
        {
            // Two awaits: the first gets the table, once loading is done, and the second runs the
            // query on it.
            return await (await PollRecordTableGetAsync()).AllRecordsAsync();
        }
        //this method should not be called from the UI thread.
        internal PollRecord PollRecordGet(long pollId)
        {
            // Null while the database has not finished loading, through the null-conditional call.
            return PollRecordTableGet()?.Get(pollId);

        }
        internal async Task<PollRecord> PollRecordGetAsync(long pollId)
        {
            return await (await PollRecordTableGetAsync()).GetAsync(pollId);
        }
        /// <summary>
        /// The query text is passed to the table as written, with no arguments bound.
        /// </summary>
        internal async Task<IList<PollRecord>> PollRecordQueryAsync(string query)
        {
            return await (await PollRecordTableGetAsync()).QueryAsync(query);
        }

        internal async Task PollRecordRemoveAsync(PollRecord pr)
        {
            await (await PollRecordTableGetAsync()).DeleteAsync(pr);

        }
        /// <summary>
        /// Deletes items one at a time in enumeration order, each awaited before the next.
        /// </summary>
        internal async Task PollRecordRemoveListAsync(IEnumerable<PollRecord> prs)
        {
            IRelationalDatabaseTable<PollRecord> prTable = await PollRecordTableGetAsync();
            foreach (var item in prs)
            {
                await prTable.DeleteAsync(item);
            }

        }
        internal async Task PollRecordUpdateAsync(PollRecord pr)
        {
            await (await PollRecordTableGetAsync()).InsertAsync(pr, true);

        }
        //this method should not be called from the UI thread.
        private IRelationalDatabaseTable<PollUserPollRecord> PollUserPollTableGet()
        {
            if (_surveyDb == null)
            {
                return null;
            }
            return _surveyDb.GetTable<PollUserPollRecord>();

        }
        private async Task<IRelationalDatabaseTable<PollUserPollRecord>> PollUserPollTableGetAsync()
        {
            if (_surveyDb == null)
            {
                await _loadTask;
            }
            return await _surveyDb.GetTableAsync<PollUserPollRecord>();
        }
        internal async Task<IList<PollUserPollRecord>> PollUserPollRecordGetAllAsync()
        {
            return await (await PollUserPollTableGetAsync()).AllRecordsAsync();
        }
        //this method should not be called from the UI thread.
        internal PollUserPollRecord PollUserPollRecordGet(string userPollStateId)
        {
            // Null while the database has not finished loading.
            return PollUserPollTableGet()?.Get(userPollStateId);
        }
        internal async Task<PollUserPollRecord> PollUserPollRecordGetAsync(string userPollStateId)
        {
            return await (await PollUserPollTableGetAsync()).GetAsync(userPollStateId);
        }
        internal async Task<IList<PollUserPollRecord>> PollUserPollRecordQueryAsync(string query)
        {
            return await (await PollUserPollTableGetAsync()).QueryAsync(query);
        }

        internal async Task PollUserPollRecordRemoveAsync(PollUserPollRecord pir)
        {
            await (await PollUserPollTableGetAsync()).DeleteAsync(pir);
        }
        internal async Task PollUserPollRecordRemoveListAsync(IEnumerable<PollUserPollRecord> pirs)
        {
            // The table is fetched once and reused for every delete.
            IRelationalDatabaseTable<PollUserPollRecord> pirTable = await PollUserPollTableGetAsync();
            foreach (var item in pirs)
            {
                await pirTable.DeleteAsync(item);
            }
        }
        internal async Task PollUserPollRecordUpdateAsync(PollUserPollRecord pir)
        {
            await (await PollUserPollTableGetAsync()).InsertAsync(pir, true);
        }

        private async Task<IRelationalDatabaseTable<PollProgressRecord>> PollProgressTableGetAsync()
        {
            if (_surveyDb == null)
            {
                await _loadTask;
            }
            return await _surveyDb.GetTableAsync<PollProgressRecord>();
        }
        internal async Task<IList<PollProgressRecord>> PollProgressRecordGetAllAsync()
        {
            // A null result is replaced with an empty list, so callers can always iterate.
            IList<PollProgressRecord> list = await (await PollProgressTableGetAsync())?.AllRecordsAsync();
            return list ?? new List<PollProgressRecord>();
        }
        internal async Task<IList<PollProgressRecord>> PollProgressRecordQueryAsync(string query)
        {
            IList<PollProgressRecord> list = await (await PollProgressTableGetAsync())?.QueryAsync(query);
            return list ?? new List<PollProgressRecord>();
        }
        /// <summary>
        /// Joins each non-empty condition with AND and collects non-null values as positional
        /// arguments, in order. Each condition should therefore hold one placeholder per non-null
        /// value. Example: [("poll_id = ?", 7), ("", 3), ("task_type is null", null)] gives "...
        /// where poll_id = ? AND task_type is null" with arguments [7]. An empty condition is
        /// dropped together with its value.
        /// </summary>
        internal async Task<IList<PollProgressRecord>> PollProgressRecordQueryAsync(IList<Tuple<string, object>> whereItems)
        {
            StringBuilder sb = new StringBuilder();
            IList<object> args = new List<object>();
            foreach (Tuple<string, object> item in whereItems)
            {
                if (!String.IsNullOrEmpty(item.Item1))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" AND ");
                    }
                    sb.Append(item.Item1);
                    if (item.Item2 != null)
                    {
                        args.Add(item.Item2);
                    }
                }
            }
            string sql = "select * from poll_progress where " + sb.ToString();
            IRelationalDatabaseTable<PollProgressRecord> table = await PollProgressTableGetAsync();
            return (await table.QueryAsync(sql, args.ToArray()));
        }

        /// <summary>
        /// Deletes by primary key. The delete call itself is synchronous and is not awaited.
        /// </summary>
        internal async Task PollProgressRecordRemoveAsync(string userPollStateId)
        {
            IRelationalDatabaseTable<PollProgressRecord> ppTable = await PollProgressTableGetAsync();
            ppTable.Delete(userPollStateId);
        }
        internal async Task PollProgressRecordRemoveAsync(PollProgressRecord ppr)
        {
            IRelationalDatabaseTable<PollProgressRecord> ppTable = await PollProgressTableGetAsync();
            ppTable.Delete(ppr);
        }
        internal async Task PollProgressRecordUpdateAsync(PollProgressRecord ppr)
        {
            await (await PollProgressTableGetAsync()).InsertAsync(ppr, true);
        }

        private async Task<IRelationalDatabaseTable<PollMediaInfoRecord>> PollMediaInfoTableGet()
        {
            if (_surveyDb == null)
            {
                await _loadTask;
            }
            return await _surveyDb.GetTableAsync<PollMediaInfoRecord>();
        }
        internal async Task<PollMediaInfoRecord> PollMediaInfoGetAsync(long id)
        {
            return await (await PollMediaInfoTableGet()).GetAsync(id);
        }
        /// <summary>
        /// The URL is bound as a parameter, with null turned into an empty string, while the
        /// numeric poll id is written into the SQL text. Returns the first match, or null when
        /// there is none.
        /// </summary>
        internal async Task<PollMediaInfoRecord> PollMediaInfoGetAsync(string url, long pollId)
        {
            IRelationalDatabaseTable<PollMediaInfoRecord> mpTable = await PollMediaInfoTableGet();
            string select = $"select * from {PollMediaInfoRecord.MEDIA_POLL_TABLE} where {PollMediaInfoRecord.URL_PATH} = " +
                    $"? AND {PollMediaInfoRecord.POLL_ID} = {pollId}";
            return (await mpTable.QueryAsync(select, url ?? string.Empty))?.FirstOrDefault();
        }
        internal async Task<IList<PollMediaInfoRecord>> PollMediaInfoGetAllAsync()
        {
            return await (await PollMediaInfoTableGet()).AllRecordsAsync();
        }
        /// <summary>
        /// Returns every media row attached to one poll, in whatever order the database yields
        /// them.
        /// </summary>
        internal async Task<IList<PollMediaInfoRecord>> PollMediaInfoGetRecordsForPoll(long pollId)
        {
            IRelationalDatabaseTable<PollMediaInfoRecord> mpTable = await PollMediaInfoTableGet();
            string select = "select * from " + PollMediaInfoRecord.MEDIA_POLL_TABLE +
                $" where {PollMediaInfoRecord.POLL_ID} = {pollId}";

            return await mpTable.QueryAsync(select);
        }
        internal async Task PollMediaInfoRemoveAsync(PollMediaInfoRecord mediaPollData)
        {
            await (await PollMediaInfoTableGet()).DeleteAsync(mediaPollData);
        }
        /// <summary>
        /// Deletes all media rows of one poll in a single statement instead of one row at a time.
        /// </summary>
        internal async Task PollMediaInfoRemoveRecordsForPoll(long pollId)
        {
            IRelationalDatabaseTable<PollMediaInfoRecord> mpTable = await PollMediaInfoTableGet();
            string delete = "delete from " + PollMediaInfoRecord.MEDIA_POLL_TABLE +
                    $" where {PollMediaInfoRecord.POLL_ID} = {pollId}";

            await mpTable.ExecuteAsync(delete);
        }
        internal async Task PollMediaInfoUpdateAsync(PollMediaInfoRecord mediaPollData)
        {
            await (await PollMediaInfoTableGet()).InsertAsync(mediaPollData, true);
        }

        private async Task<IRelationalDatabaseTable<UserMediaInfoRecord>> UserMediaTableGetAsync()
        {
            if (_surveyDb == null)
            {
                await _loadTask;
            }
            return await _surveyDb.GetTableAsync<UserMediaInfoRecord>();
        }
        internal async Task UserMediaInfoRecordAddAsync(UserMediaInfoRecord record)
        {
            await (await UserMediaTableGetAsync()).InsertAsync(record, true);
        }
        /// <summary>
        /// Looks the record up by id first, because the delete takes a record rather than a key.
        /// </summary>
        internal async Task UserMediaInfoRecordRemove(String Id)
        {
            var table = await UserMediaTableGetAsync();
            UserMediaInfoRecord record = await table.GetAsync(Id);
            await table.DeleteAsync(record);
        }
        internal async Task UserMediaInfoRecordRemoveAsync(UserMediaInfoRecord record)
        {
            await (await UserMediaTableGetAsync()).DeleteAsync(record);
        }
        internal async Task<IList<UserMediaInfoRecord>> UserMediaInfoRecordGetAll()
        {
            return await (await UserMediaTableGetAsync()).AllRecordsAsync();
        }
        /// <summary>
        /// A null id is bound as an empty string.
        /// </summary>
        internal async Task<IList<UserMediaInfoRecord>> UserMediaInfoRecordGetAll(string userPollStateId)
        {
            IRelationalDatabaseTable<UserMediaInfoRecord> table = await UserMediaTableGetAsync();
            string user_media = $"select * from {UserMediaInfoRecord.TABLE_NAME} where {UserMediaInfoRecord.COLUMN_USER_POLL_STATE_ID} = ?";

            return await table.QueryAsync(user_media, userPollStateId ?? string.Empty);
        }
        private async Task<IRelationalDatabaseTable<TransferRecord>> TransferTableGetAsync()
        {
            if (_surveyDb == null)
            {
                await _loadTask;
            }
            return await _surveyDb.GetTableAsync<TransferRecord>();
        }
        /// <summary>
        /// DISTINCT returns each user poll state id once, even when it has several transfer
        /// records.
        /// </summary>
        internal async Task<IList<string>> GetUnsyncedUserPollStateIdsAsync()
        {
            if (_surveyDb == null)
            {
                await _loadTask;
            }
            string query = "select DISTINCT " + TransferRecord.COLUMN_USER_POLL_STATE_ID +
                            " from " + TransferRecord.TABLE;

            return await _surveyDb.QueryScalarsAsync<string>(query);
        }

        /// <summary>
        /// Synchronous version. It uses the handle directly, without waiting for Load.
        /// </summary>
        internal void TransferRecordAdd(TransferRecord transferRecord)
        {
            var tranTable = _surveyDb.GetTable<TransferRecord>();
            tranTable.Insert(transferRecord, true);
        }

        internal async Task TransferRecordAddAsync(TransferRecord transferRecord)
        {
            await (await TransferTableGetAsync()).InsertAsync(transferRecord, true);
        }

        /// <summary>
        /// Looks up by the primary key column. FirstOrDefault returns null when no row matches.
        /// </summary>
        internal async Task<TransferRecord> TransferRecordTryGetAsync(int id)
        {
            IRelationalDatabaseTable<TransferRecord> table = await TransferTableGetAsync();
            string sql = "select * from " + TransferRecord.TABLE + " where " + TransferRecord.COLUMN_PK_WORK_ITEM_ID + " = ?";
            return (await table.QueryAsync(sql, id)).FirstOrDefault();
        }
        /// <summary>
        /// Returns every row in the transfer table, with no filter.
        /// </summary>
        internal async Task<IList<TransferRecord>> GetPendingTransferRecords()
        {
            IRelationalDatabaseTable<TransferRecord> table = await TransferTableGetAsync();
            string select = "select * from " + TransferRecord.TABLE;
            return await table.QueryAsync(select);
        }
        internal async Task<IList<TransferRecord>> TransferRecordGetForUserPollStateIdAsync(string userPollStateId)
        {
            IRelationalDatabaseTable<TransferRecord> table = await TransferTableGetAsync();
            string sql = $"select * from " + TransferRecord.TABLE + " where " +
                TransferRecord.COLUMN_USER_POLL_STATE_ID + " = ?";
            return await table.QueryAsync(sql, userPollStateId);
        }

        internal async Task TransferRecordRemoveAsync(int id)
        {
            (await TransferTableGetAsync()).Delete(id);
        }
        internal async Task TransferRecordRemoveAsync(TransferRecord record)
        {
            var table = await TransferTableGetAsync();
            table.Delete(record);
           
        }

        /// <summary>
        /// Wraps the same key-value table that stores the schema version key. It uses the handle
        /// without waiting for Load.
        /// </summary>
        internal IKeyValueStorage GetKeyValueStorageForSurveys()
        {
            return new KeyValueStorageSql(_surveyDb.GetTable<KeyValueSql>());
        }
    }
}
