using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.Core.Extensions;
using GarmeRia.Core.Services;
using GarmeRia.Database.Relational;
using SQLite;

namespace GarmeRia.Database.RelationalSqLite
{
    /// <summary>
    /// Async SqLite implementation for IDatabaseRelational interface.
    /// </summary>
    public class DatabaseMobileSqLiteAsync : IDatabaseRelational
    {
        /// <summary>
        /// Each operation is queued through the library's async connection; _dbConnectLock is only
        /// handed to the table wrappers.
        /// </summary>
        private SQLiteAsyncConnection _dbConnection;

        private Object _dbConnectLock = new object();

        private Dictionary<Type, Object> _lockableTables = new Dictionary<Type, Object>();

        private Object _lockLockableTables = new Object();

        /// <summary>
        /// Opens an async connection to the database file.
        /// </summary>
        /// <param name="path">The db path.</param>
        /// <param name="filename">The db name</param>
        /// <exception cref="ArgumentNullException">The path or the filename is not set.</exception>
        public DatabaseMobileSqLiteAsync(string path, string filename)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            if (string.IsNullOrWhiteSpace(filename))
            {
                throw new ArgumentNullException(nameof(filename));
            }

            var projectPath = Path.Combine(path, filename);
            var connectionString =
                new SQLiteConnectionString(projectPath, SQLiteOpenFlags.SharedCache | SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite, true, null, null, null, null,
                    "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff", true);
            // Same flags and date format as after a restore; the library opens the file lazily on
            // first use.
            this._dbConnection = new SQLiteAsyncConnection(connectionString);
        }

        #region Backup & Restore

        public string CreateBackup()
        {
            try
            {
                // The file is copied while the async connection may still be active.
                var source = _dbConnection.DatabasePath;
                // The UTC tick count keeps names unique, for example
                // "app.db_638000000000000000.back".
                var dest = _dbConnection.DatabasePath + "_" + DateTime.UtcNow.Ticks + ".back";
                File.Copy(source, dest, true);
                return dest;
            }
            catch (Exception exc)
            {
                Log.Error("DB backup failed!", exc);
                return null;
            }
        }

        public bool RestoreFromBackup(string backupPath)
        {
            if (string.IsNullOrEmpty(backupPath))
            {
                return false;
            }

            if (!File.Exists(backupPath))
            {
                return false;
            }

            var source = _dbConnection.DatabasePath;
            // Blocks until the async connection is closed so the file can be deleted and replaced.
            AsyncHelpers.RunSync(() => _dbConnection.CloseAsync());
            // Cached wrappers point at the closed connection and must be rebuilt on the next
            // GetTable call.
            lock (this._lockLockableTables)
            {
                this._lockableTables.Clear();
            }
            try
            {
                var temp = source + ".restore";
                File.Copy(backupPath, temp, true);
                if (File.Exists(source))
                {
                    File.Delete(source);
                }

                File.Move(temp, source);
                return true;
            }
            catch (Exception exc)
            {
                Log.Error("DB restore failed!", exc);
                return false;
            }
            finally
            {
                // Runs whether the copy succeeded or not, so the instance is always left with a
                // new connection.
                var projectPath = source;
                var connectionString =
                    new SQLiteConnectionString(projectPath, SQLiteOpenFlags.SharedCache | SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite, true, null, null, null, null,
                        "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff", true);
                _dbConnection = new SQLiteAsyncConnection(connectionString);
            }
        }

        #endregion



        #region Base functions

        /// <summary>
        /// Creates a new table.
        /// </summary>
        /// <typeparam name="T">Sets the type of the class to be used for the table</typeparam>
        public void CreateTable<T>() where T : new()
        {
            // Blocks the caller until the async call completes.
            AsyncHelpers.RunSync(() => this._dbConnection.CreateTableAsync<T>());
        }

        public async Task CreateTableAsync<T>() where T : new()
        {
            await this._dbConnection.CreateTableAsync<T>();
        }



        /// <summary>
        /// Drops a table.
        /// </summary>
        /// <typeparam name="T">Sets the type of the class of the table. The table name will be read by the class name T.</typeparam>
        public void DropTable<T>() where T : new()
        {
            // Like DropTableAsync, this removes the cached wrapper for T.
            AsyncHelpers.RunSync(() => this._dbConnection.DropTableAsync<T>());
            lock (this._lockLockableTables)
            {
                this._lockableTables.Remove(typeof(T));
            }
        }

        public async Task DropTableAsync<T>() where T : new()
        {
            await this._dbConnection.DropTableAsync<T>();

            // Removing the cached wrapper lets the next GetTable build a new one, and with create
            // set, recreate the table.
            var type = typeof(T);
            lock (this._lockLockableTables)
            {
                if (this._lockableTables.ContainsKey(type))
                {
                    this._lockableTables.Remove(type);
                }
            }
        }

        #endregion



        #region Relational functions

        /// <summary>
        /// The cached wrapper for the type, or null; read under the cache's lock.
        /// </summary>
        private object GetCachedTable(Type type)
        {
            lock (this._lockLockableTables)
            {
                this._lockableTables.TryGetValue(type, out var cached);
                return cached;
            }
        }

        /// <summary>
        /// Gets the relational database table.
        /// </summary>
        /// <typeparam name="T">Sets the type of the class of the table. The table name will be read by the class name T.</typeparam>
        /// <param name="create">If true the table will be created if not exists.</param>
        /// <returns>
        /// Returns the relational database table.
        /// </returns>
        public IRelationalDatabaseTable<T> GetTable<T>(bool create = false) where T : new()
        {
            // The first check may miss a concurrent add; the locked recheck keeps one
            // wrapper per type.
            var type = typeof(T);
            var table = (DatabaseTableMobileSqLiteAsync<T>)null;
            var cached = GetCachedTable(type);
            if (cached != null)
            {
                table = (DatabaseTableMobileSqLiteAsync<T>)cached;
            }
            else
            {
                if (create)
                {
                    // Blocks on table creation, and only on a cache miss.
                    this.CreateTable<T>();
                }

                table = new DatabaseTableMobileSqLiteAsync<T>(this._dbConnection, this._dbConnectLock);
                if (table != null)
                {
                    lock (this._lockLockableTables)
                    {
                        if (!this._lockableTables.ContainsKey(type))
                        {
                            this._lockableTables.Add(type, table);
                        }
                        else
                        {
                            table = (DatabaseTableMobileSqLiteAsync<T>)this._lockableTables[type];
                        }
                    }
                }
            }

            return table;
        }

        /// <summary>
        /// Same caching rules as GetTable; creation is awaited rather than blocked on.
        /// </summary>
        public async Task<IRelationalDatabaseTable<T>> GetTableAsync<T>(bool create = false) where T : new()
        {
            var type = typeof(T);
            var table = (DatabaseTableMobileSqLiteAsync<T>)null;
            var cached = GetCachedTable(type);
            if (cached != null)
            {
                table = (DatabaseTableMobileSqLiteAsync<T>)cached;
            }
            else
            {
                if (create)
                {
                    await this.CreateTableAsync<T>();
                }

                table = new DatabaseTableMobileSqLiteAsync<T>(this._dbConnection, this._dbConnectLock);
                if (table != null)
                {
                    lock (this._lockLockableTables)
                    {
                        if (!this._lockableTables.ContainsKey(type))
                        {
                            this._lockableTables.Add(type, table);
                        }
                        else
                        {
                            table = (DatabaseTableMobileSqLiteAsync<T>)this._lockableTables[type];
                        }
                    }
                }
            }

            return table;
        }



        /// <summary>
        /// Execute SQL statement on the database with out result data.
        /// </summary>
        /// <param name="sql">An SQL statement.</param>
        /// <param name="severity">Sets the log severity level to use. (Default: Debug)</param>
        /// <param name="args">A sequence of statement arguments.</param>
        /// <returns>The number of affected records.</returns>
        public int Execute(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args)
        {
            if (severity != LogSeverity.None)
            {
                this.WriteLog(severity, sql, args);
            }

            return AsyncHelpers.RunSync(() => this._dbConnection.ExecuteAsync(sql, args));
        }

        /// <summary>
        /// Execute SQL statement in an async task.
        /// </summary>
        /// <param name="sql">An SQL statement.</param>
        /// <param name="args">A sequence of statement arguments.</param>
        /// <param name="severity">Sets the log severity level to use. (Default: Debug)</param>
        /// <returns>The number of affected records.</returns>
        public Task<int> ExercuteAsync(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args)
        {
            if (severity != LogSeverity.None)
            {
                this.WriteLog(severity, sql, args);
            }

            return this._dbConnection.ExecuteAsync(sql, args);
        }

        /// <summary>
        /// Execute SQL statement on the database returning a result list of the records.
        /// </summary>
        /// <typeparam name="T">Sets the object type of the result list.</typeparam>
        /// <param name="sql">An SQL statement.</param>
        /// <param name="args">A sequence of statement arguments.</param>
        /// <param name="severity">Sets the log severity level to use. (Default: Debug)</param>
        /// <returns></returns>
        public IList<T> Query<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args) where T : new()
        {
            if (severity != LogSeverity.None)
            {
                this.WriteLog(severity, sql, args);
            }

            return AsyncHelpers.RunSync(() => this._dbConnection.QueryAsync<T>(sql, args));
        }

        /// <summary>
        /// Execute async SQL statement on the database returning a task with a result list of the records.
        /// </summary>
        /// <typeparam name="T">Sets the object type of the result list.</typeparam>
        /// <param name="sql">An SQL statement.</param>
        /// <param name="args">A sequence of statement arguments.</param>
        /// <param name="severity">Sets the log severity level to use. (Default: Debug)</param>
        /// <returns></returns>
        public async Task<IList<T>> QueryAsync<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args) where T : new()
        {
            if (severity != LogSeverity.None)
            {
                this.WriteLog(severity, sql, args);
            }

            return await this._dbConnection.QueryAsync<T>(sql, args);
        }

        /// <summary>
        /// Execute SQL statement in an SQL inline function (max, count, avg) on the database returning a result list of the primitive data. Use only for primitive data types.
        /// </summary>
        /// <typeparam name="T">Sets the object type of the result list.</typeparam>
        /// <param name="sql">An SQL statement.</param>
        /// <param name="args">A sequence of statement arguments.</param>
        /// <param name="severity">Sets the log severity level to use. (Default: Debug)</param>
        /// <returns>Returns a value</returns>
        public T QueryScalar<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args)
        {
            if (severity != LogSeverity.None)
            {
                this.WriteLog(severity, sql, args);
            }

            return AsyncHelpers.RunSync(() => this._dbConnection.ExecuteScalarAsync<T>(sql, args));
        }

        /// <summary>
        /// Execute async SQL statement in an SQL inline function (max, count, avg) on the database returning a result list of the primitive data. Use only for primitive data types.
        /// </summary>
        /// <typeparam name="T">Sets the object type of the result list.</typeparam>
        /// <param name="sql">An SQL statement.</param>
        /// <param name="args">A sequence of statement arguments.</param>
        /// <param name="severity">Sets the log severity level to use. (Default: Debug)</param>
        /// <returns>Returns a value</returns>
        public Task<T> QueryScalarAsync<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args)
        {
            if (severity != LogSeverity.None)
            {
                this.WriteLog(severity, sql, args);
            }

            return this._dbConnection.ExecuteScalarAsync<T>(sql, args);
        }

        /// <summary>
        /// Execute SQL statement in an SQL inline function (max, count, avg) on the database returning a result list of the primitive data. Use only for primitive data types.
        /// </summary>
        /// <typeparam name="T">Sets the object type of the result list.</typeparam>
        /// <param name="sql">An SQL statement.</param>
        /// <param name="args">A sequence of statement arguments.</param>
        /// <param name="severity">Sets the log severity level to use. (Default: Debug)</param>
        /// <returns>Returns a result list of the queried data.</returns>
        public IList<T> QueryScalars<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args)
        {
            if (severity != LogSeverity.None)
            {
                this.WriteLog(severity, sql, args);
            }

            return AsyncHelpers.RunSync(() => this._dbConnection.QueryScalarsAsync<T>(sql, args));
        }

        /// <summary>
        /// Execute async SQL statement in an SQL inline function (max, count, avg) on the database returning a result list of the primitive data. Use only for primitive data types.
        /// </summary>
        /// <typeparam name="T">Sets the object type of the result list.</typeparam>
        /// <param name="sql">An SQL statement.</param>
        /// <param name="severity">Sets the log severity level to use. (Default: Debug)</param>
        /// <param name="args">A sequence of statement arguments.</param>
        /// <returns>
        /// Returns a result list of the queried data.
        /// </returns>
        public async Task<IList<T>> QueryScalarsAsync<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args)
        {
            if (severity != LogSeverity.None)
            {
                this.WriteLog(severity, sql, args);
            }

            return await this._dbConnection.QueryScalarsAsync<T>(sql, args);
        }

        #endregion



        /// <summary>
        /// Clears the cache first, then blocks until the connection is closed.
        /// </summary>
        public void Dispose()
        {
            this._lockableTables.Clear();
            AsyncHelpers.RunSync(() => this._dbConnection.CloseAsync());
        }


    }
}
