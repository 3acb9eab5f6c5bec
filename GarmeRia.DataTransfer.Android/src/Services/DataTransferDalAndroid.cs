/*
 * Stores queued transfer work items in an SQLite database on Android. Construction starts one
 * background load per process that opens DataTransfer.db and creates or migrates the work_items
 * table; only after that does it publish the shared _db handle, which all instances use along with
 * the load task. Async members await the load while _db is still null, and synchronous writes
 * defer themselves to a background task. Synchronous reads don't wait: they log and return null or
 * an empty list. Items are matched by user identifier and status, and results are ordered by _id,
 * so the lowest id counts as the oldest.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using GarmeRia.Database.RelationalSqLite;
using GarmeRia.Database.Relational;
using GarmeRia.Core;
using GarmeRia.Core.Services;
using GarmeRia.DataTransfer.Android.Models;
using System.Collections;
using GarmeRia.DataTransfer.Models;
using GarmeRia.DataTransfer.Services;
using GarmeRia.FileSystem.Common;

namespace GarmeRia.DataTransfer.Android.Services
{
    public class DataTransferDalAndroid : IDataTransferDal
    {
        /// <summary>
        /// Each instance sets this, but Load reads it only from the instance whose constructor
        /// starts the load task.
        /// </summary>
        private string _appDirPath;

        /// <summary>
        /// Because this is static, the load runs once per process however many instances are built;
        /// _loadTaskLock guards it.
        /// </summary>
        static Task _loadTask = null;
        static readonly object _loadTaskLock = new object();
        
        private const string VERSION_KEY = "dbVersion";
        /// <summary>
        /// Stays null until Load has finished creating or migrating the schema, and the other
        /// members treat a non-null value as meaning the database is ready.
        /// </summary>
        static DatabaseMobileSqLiteAsync _db = null;

        // The version of our current database
        // Version 1 : Initial release of the table
        // Version 2 : Added a String FilePath (_id, user_identifier, source_key, worker_id, input_type, status, data, file_path, content_type, token)
        private const int DB_VERSION = 2;

        /// <summary>
        /// A null file system throws ArgumentNullException. The outer null check skips the lock
        /// once the task exists, and the inner check stops two threads that both saw null from each
        /// starting a load.
        /// </summary>
        public DataTransferDalAndroid(IFileSystemMobile fileSystem)
        {
            if (fileSystem == null)
            {
                throw new ArgumentNullException("fileSystem");
            }
            _appDirPath = fileSystem.GetAppDirectory();
            
            // Setup task to load DB
            if (_loadTask == null)
            {
                lock (_loadTaskLock)
                {
                    if(_loadTask == null)
                    {
                        _loadTask = Task.Run(() => { Load(); });
                    }
                }
            }
        }
        
        /// <summary>
        /// A version of -1 means no version key is stored. With no key and no work_items table,
        /// Load builds a fresh version 2 schema. With no key but an existing table, that table is
        /// from version 1 and is migrated in place. A stored version of 0 or more skips both
        /// branches.
        /// </summary>
        private void Load()
        {
            DatabaseMobileSqLiteAsync db = new DatabaseMobileSqLiteAsync(_appDirPath, "DataTransfer.db");
            IRelationalDatabaseTable<KeyValueSql> keyValue = db.GetTable<KeyValueSql>(true);
            int version = keyValue.GetInt(VERSION_KEY, -1);
            if (version < 0)
            {
                // Database never set-up, set it up.
                IRelationalDatabaseTable<WorkItemAndroid> work_items = null;
                // Counts sqlite_master entries of type table with this name, so the result is 0 or
                // 1.
                int result = db.QueryScalar<int>("SELECT Count(name) FROM sqlite_master where type == 'table' AND name = '" + WorkItemAndroid.TableName + "'", LogSeverity.ReportAndIgnore);
                if (result == 0)
                {
                    InitiateNewDatabase(db);
                }
                else
                {
                    // We had to add a new column FilePath, correct empty data column after the addition
                    db.Execute("ALTER TABLE " + WorkItemAndroid.TableName + " ADD file_path varchar", LogSeverity.ReportAndIgnore);
                    // File-based rows kept their path in data. It is copied into file_path before
                    // data is cleared on the next line; swapping the two statements would lose
                    // every path.
                    db.Execute(string.Format("UPDATE  {0} SET {1} = {2} WHERE input_type == {3}", WorkItemAndroid.TableName, "file_path", "data", (int)InputType.FileOrByteArray), LogSeverity.ReportAndIgnore);
                    db.Execute(string.Format("UPDATE  {0} SET {1} = '' WHERE input_type == {2}", WorkItemAndroid.TableName, "data", (int)InputType.FileOrByteArray), LogSeverity.ReportAndIgnore);
                    work_items = db.GetTable<WorkItemAndroid>();

                    // Upgrade to version 2, important to do after, so if we didn't crash it's okay to update the version
                    keyValue.SetInt(VERSION_KEY, DB_VERSION);
                }
            }

            // Update data-base if it's not the latest version
            UpdateDatabase(db);

            // Assigned last, so no caller sees a handle whose schema is still being built.
            _db = db;
        }

        /// <summary>
        /// Reached only when no version is stored and the table is missing. It writes the current
        /// version so the next Load takes neither branch.
        /// </summary>
        private void InitiateNewDatabase(DatabaseMobileSqLiteAsync db)
        {
            Log.Info($"{nameof(InitiateNewDatabase)} in {nameof(DataTransferDalAndroid)} at version {DB_VERSION}");
            db.CreateTable<WorkItemAndroid>();
            IRelationalDatabaseTable<KeyValueSql> keyValue = db.GetTable<KeyValueSql>();
            keyValue.SetInt(VERSION_KEY, DB_VERSION);
        }

        // Update the database accordingly if it's not at the recent version.
        private void UpdateDatabase(DatabaseMobileSqLiteAsync db)
        {
            IRelationalDatabaseTable<KeyValueSql> keyValue = db.GetTable<KeyValueSql>();
            int version = keyValue.GetInt(VERSION_KEY, -1);
        }

        /// <summary>
        /// Inserts a new row every time, even when a pending item with the same identifier exists.
        /// If the database is still loading, the insert is deferred and runs after this method
        /// returns.
        /// </summary>
        public WorkItem AddItem(string sourceKey, string identifier, string data, string filePath, InputType inputType, string url, string typeHeader, string token)
        {
            WorkItemAndroid item = new WorkItemAndroid()
            {
                UserIdentifier = identifier,
                SourceKey = sourceKey,
                InputType = inputType,
                Url = url,
                ContentType = typeHeader,
                Token = token,
                Data = data,
                FilePath = filePath,
                Status = WorkItemStatus.Pending
            };
            InsertWorkItem(item);
            return item;
        }

        /// <summary>
        /// Looks up the lowest-id pending row for identifier. If one is found, all its transfer
        /// fields are overwritten and its status is set back to Pending, keeping its id and
        /// identifier; otherwise a new pending row is inserted. For example, two calls with
        /// identifier "a" before any processing leave one row holding the second call's values.
        /// While the database is loading, the lookup returns null, so this path inserts.
        /// </summary>
        public WorkItem AddOrUpdateItem(string requestSource, string identifier, string data, string filePath, InputType transferType, string url, string typeHeader, string token)
        {
            WorkItemAndroid result = GetWorkItemAndroid(identifier, WorkItemStatus.Pending);
            if (result == null)
            {
                // Create New
                result = new WorkItemAndroid()
                {
                    UserIdentifier = identifier,
                    SourceKey = requestSource,
                    InputType = transferType,
                    Url = url,
                    ContentType = typeHeader,
                    Token = token,
                    Data = data,
                    FilePath = filePath,
                    Status = WorkItemStatus.Pending
                };
                InsertWorkItem(result);
            }
            else
            {
                // Update
                result.SourceKey = requestSource;
                result.InputType = transferType;
                result.Url = url;
                result.ContentType = typeHeader;
                result.Token = token;
                result.Data = data;
                result.FilePath = filePath;
                result.Status = WorkItemStatus.Pending;
                _db.GetTable<WorkItemAndroid>().Update(result);
            }
            return result;
        }

        /// <summary>
        /// If loading is unfinished, the insert goes to a background task that awaits _loadTask.
        /// The caller returns at once, and any exception from the insert stays inside that task.
        /// </summary>
        private void InsertWorkItem(WorkItemAndroid item)
        {
            if (_db == null)
            {
                // _loadTask is going to be started by constructor.
                Task.Run(async () => {
                    await _loadTask;
                    _db.GetTable<WorkItemAndroid>().Insert(item, false);
                });
            }
            else
            {
                _db.GetTable<WorkItemAndroid>().Insert(item, false);
            }
        }

        private void UpdateWorkItem(WorkItemAndroid item)
        {
            if (_db == null)
            {
                // _loadTask is going to be started by constructor.
                Task.Run(async () => {
                    await _loadTask;
                    _db.GetTable<WorkItemAndroid>().Update(item);
                });
            }
            else
            {
                _db.GetTable<WorkItemAndroid>().Update(item);
            }
        }

        /// <summary>
        /// A fresh GUID identifier means each call adds its own row, unlike AddOrUpdateItem.
        /// </summary>
        public WorkItem AddUniqueItem(string sourceKey, string data, string filePath, InputType transferType, string url, string typeHeader, string token)
        {
            string uniqueIdentifier = Guid.NewGuid().ToString();
            return AddItem(sourceKey, uniqueIdentifier, data, filePath, transferType, url, typeHeader, token);
        }

        public WorkItem DownloadItem(string sourceKey, string identifier, string url)
        {
            return DownloadItem(sourceKey, identifier, url, null);
        }

        /// <summary>
        /// Queues an HTTP download with no content type. It goes through AddOrUpdateItem, so a
        /// pending item with the same identifier is reused and repeated requests collapse into one
        /// row.
        /// </summary>
        public WorkItem DownloadItem(string sourceKey, string identifier, string url, string token)
        {
            string data = null; // Downloaded as string
            string filePath = null; // Downloaded as file
            return AddOrUpdateItem(sourceKey, identifier, data, filePath, InputType.DownloadHttp, url, null, token);
        }

        /// <summary>
        /// Returns the pending row with the lowest _id, or null when none is pending or the
        /// database is still loading.
        /// </summary>
        public WorkItem GetNextPendingWorkItem()
        {
            // We should have an initial work item being pending.
            IList<WorkItem> workItems = GetWorkItems(WorkItemStatus.Pending);
            WorkItem result = workItems.FirstOrDefault();
            return result;
        }

        public WorkItem GetWorkItem(int id)
        {
            return GetWorkItemAndroid(id);
        }

        /// <summary>
        /// Returns null both when no row has this id and when the database has not finished
        /// loading; only the loading case logs an error.
        /// </summary>
        public WorkItemAndroid GetWorkItemAndroid(int id)
        {
            string sql = "select * from " + WorkItemAndroid.TableName + " where _id = ?";
            if (_db != null)
            {
                IRelationalDatabaseTable<WorkItemAndroid> table = _db.GetTable<WorkItemAndroid>();
                WorkItemAndroid result = table.Query(sql, id).FirstOrDefault();
                return result;
            }
            else
            {
                // _loadTask should be started by constructor, either way we need to wait for it to finish.
                Log.Error("GetWorkItem: Doing a query before _loadTask was finished!");
                Log.Info(sql);
                return null;
            }
        }

        public WorkItem GetWorkItem(string identifier, WorkItemStatus status)
        {
            return GetWorkItemAndroid(identifier, status);
        }

        /// <summary>
        /// Status is bound as its integer value, and when several rows match, the lowest _id wins.
        /// </summary>
        private WorkItemAndroid GetWorkItemAndroid(string identifier, WorkItemStatus status)
        {
            string sql = "select * from " + WorkItemAndroid.TableName + " where user_identifier = ? and status = ? order by _id";
            if (_db != null)
            {
                IRelationalDatabaseTable<WorkItemAndroid> table = _db.GetTable<WorkItemAndroid>();
                WorkItemAndroid result = table.Query(sql, identifier, (int)status).FirstOrDefault();
                return result;
            }
            else
            {
                // _loadTask should be started by constructor, either way we need to wait for it to finish.
                Log.Error("GetWorkItem: Doing a query before _loadTask was finished!");
                Log.Info(sql);
                return null;
            }
        }

        /// <summary>
        /// Copies each row into a List&lt;WorkItem&gt; to widen the element type. While the
        /// database loads, it returns an empty list rather than null.
        /// </summary>
        public IList<WorkItem> GetWorkItems(WorkItemStatus status)
        {
            // Select every entry that is on status for the table
            string sql = "select * from " + WorkItemAndroid.TableName + " where status = ? order by _id";
            List<WorkItem> results = new List<WorkItem>();
            if (_db != null)
            {
                IRelationalDatabaseTable<WorkItemAndroid> table = _db.GetTable<WorkItemAndroid>();
                IList<WorkItemAndroid> androidItems = table.Query(sql, (int)status);

                foreach (WorkItemAndroid item in androidItems)
                {
                    results.Add(item);
                }
            }
            else
            {
                // _loadTask should be started by constructor, either way we need to wait for it to finish.
                Log.Error("GetWorkItems: Doing a query before _loadTask was finished!");
                Log.Info(sql);
            }
            return results;
        }
        
        /// <summary>
        /// Returns every row for the source, whatever its status, in _id order. The list is empty
        /// while loading.
        /// </summary>
        public IList<WorkItem> GetWorkItemsForSource(string sourceKey)
        {
            List<WorkItem> result = new List<WorkItem>();
            string sql = "select * from " + WorkItemAndroid.TableName + " where source_key = ? order by _id";
            
            if(_db != null)
            {
                IRelationalDatabaseTable<WorkItemAndroid> table = _db.GetTable<WorkItemAndroid>();
                IList<WorkItemAndroid> androidItems = table.Query(sql, sourceKey);
                foreach (WorkItemAndroid item in androidItems)
                {
                    result.Add(item);
                }
            }
            else
            {
                // _loadTask should be started by constructor, either way we need to wait for it to finish.
                Log.Error("GetWorkItemsForSource: Doing a query before _loadTask was finished!");
                Log.Info(sql);
            }
            return result;
        }

        /// <summary>
        /// Unlike the synchronous reads, this waits for the load, so it works right after
        /// construction.
        /// </summary>
        public async Task RemoveWorkItemAsync(int workItemId)
        {
            // Wait for db task to finish
            if (_db == null)
            {
                await _loadTask;
            }

            IRelationalDatabaseTable<WorkItemAndroid> table = _db.GetTable<WorkItemAndroid>();
            await table.DeleteAsync(workItemId);
        }

        /// <summary>
        /// item must not be null, and only its Id is used.
        /// </summary>
        public async Task RemoveWorkItemAsync(WorkItem item)
        {
            await RemoveWorkItemAsync(item.Id);
        }

        /// <summary>
        /// Turns every InProgress row of sourceKey back into Pending so GetNextPendingWorkItem can
        /// return it again. Rows of other sources or other statuses are left untouched.
        /// </summary>
        public async Task ResetInProgressRecordsAsync(string sourceKey)
        {
            // Wait for db task to finish
            if (_db == null)
            {
                await _loadTask;
            }

            // Update records from InProgress to Pending.
            string sql = $"update {WorkItemAndroid.TableName} set status = {(int)WorkItemStatus.Pending} where source_key = ? and status = {(int)WorkItemStatus.InProgress}";
            IRelationalDatabaseTable<WorkItemAndroid> table = await _db.GetTableAsync<WorkItemAndroid>();
            await table.ExecuteAsync(sql, sourceKey);
        }

        /// <summary>
        /// Changes only the status column and leaves the other stored fields as they are. An id
        /// with no row changes nothing.
        /// </summary>
        public async Task SetStatusAsync(int workItemId, WorkItemStatus status)
        {
            // Wait for db task to finish
            if (_db == null)
            {
                await _loadTask;
            }

            string sql = $"update {WorkItemAndroid.TableName} set status = ? where _id = ?";
            IRelationalDatabaseTable<WorkItemAndroid> table = await _db.GetTableAsync<WorkItemAndroid>();
            await table.ExecuteAsync(sql, (int)status, workItemId);
        }

        /// <summary>
        /// A null item is ignored. While the database loads, the update is handed to
        /// UpdateItemAsync on a background task, and this method returns before it runs. If
        /// conversion yields null, meaning a plain WorkItem whose id has no row, the update is
        /// skipped.
        /// </summary>
        public void UpdateItem(WorkItem item)
        {
            if (item != null)
            {
                if (_db == null)
                {
                    // _loadTask is going to be started by constructor.
                    Task.Run(async () => {
                        await UpdateItemAsync(item);
                    });
                }
                else
                {
                    IRelationalDatabaseTable<WorkItemAndroid> table = _db.GetTable<WorkItemAndroid>();
                    WorkItemAndroid workItem = ConvertToWorkItemAndroid(item);
                    if (workItem != null)
                    {
                        table.Update(workItem);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same steps as UpdateItem, but awaits both the load and the update itself.
        /// </summary>
        public async Task UpdateItemAsync(WorkItem item)
        {
            if (item != null)
            {
                if (_db == null)
                {
                    await _loadTask;
                }
                IRelationalDatabaseTable<WorkItemAndroid> table = _db.GetTable<WorkItemAndroid>();
                WorkItemAndroid workItem = ConvertToWorkItemAndroid(item);
                if (workItem != null)
                {
                    await table.UpdateAsync(workItem);
                }
            }
        }

        /// <summary>
        /// A WorkItemAndroid is returned as it is, so updates write it directly. Any other WorkItem
        /// is matched by Id to a stored row, which then receives the item's shared fields. With no
        /// match, the result is null unless create is true, in which case a new empty row object is
        /// returned. This needs _db to be set, and both callers here make sure of that first.
        /// </summary>
        private WorkItemAndroid ConvertToWorkItemAndroid(WorkItem item, bool create=false)
        {
            // See if this is a pointer to our database
            if(item == null)
            {
                return null;
            }
            if (item is WorkItemAndroid)
            {
                // This is already what we need
                return item as WorkItemAndroid;
            }

            // Get our from our database
            IRelationalDatabaseTable<WorkItemAndroid> table = _db.GetTable<WorkItemAndroid>();
            WorkItemAndroid result = table.Get(item.Id);
            if(result == null && create)
            {
                // Create an empty one
                result = new WorkItemAndroid();
            }
            if (result != null)
            {
                // Change all but the ID
                WorkItemConstants.SetMySharedVariables(result, item);
            }
            return result;
        }

    }
}
