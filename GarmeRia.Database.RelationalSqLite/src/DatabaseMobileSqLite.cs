using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.Core.Services;
using GarmeRia.Database.Relational;
using SQLite;

namespace GarmeRia.Database.RelationalSqLite
{
    /// <summary>
    /// SqLite implementation for IDatabaseRelational interface.
    /// </summary>
    public class DatabaseMobileSqLite : IDatabaseRelational
    {
        private SQLiteConnection _dbConnection;

        private Object _dbConnectLock = new object();

        /// <summary>
        /// Cache of one table wrapper per record type, so repeated GetTable calls share the same
        /// instance and the same lock object.
        /// </summary>
        private Dictionary<Type, Object> _lockableTables = new Dictionary<Type, Object>();

        private Object _lockLockableTables = new Object();

        /// <summary>
        /// Opens a connection to the database file.
        /// </summary>
        /// <param name="path">The db path.</param>
        /// <param name="filename">The db name</param>
        /// <exception cref="ArgumentNullException">The path or the filename is not set.</exception>
        public DatabaseMobileSqLite(string path, string filename)
        {
            // Whitespace-only values are rejected as well as null, so a blank directory never
            // reaches Path.Combine.
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            if (string.IsNullOrWhiteSpace(filename))
            {
                throw new ArgumentNullException(nameof(filename));
            }

            var projectPath = Path.Combine(path, filename);
            // Open flags and date format must stay identical to those used when reconnecting after
            // a restore, or the reopened file would read dates differently.
            var connectionString =
                new SQLiteConnectionString(projectPath, SQLiteOpenFlags.SharedCache | SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite, true, null, null, null, null,
                    "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff", true);
            // SQLiteConnectionWithLock is stored as its base type; the methods here do not take
            // its internal lock, so serialisation relies on _dbConnectLock.
            _dbConnection = new SQLiteConnectionWithLock(connectionString);
        }

        #region Backup & Restore

        /// <summary>
        /// Copies the file while the connection stays open. Returns the backup path, or null when
        /// the copy fails; the error is logged rather than thrown.
        /// </summary>
        public string CreateBackup()
        {
            try
            {
                var source = _dbConnection.DatabasePath;
                // The UTC tick count keeps names unique per call, for example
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

        /// <summary>
        /// Returns false without touching the open connection when the path is empty or the file
        /// does not exist.
        /// </summary>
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
            // The connection is released before the file is deleted, since an open handle can
            // block deletion or keep writing to the old file.
            _dbConnection.Dispose();
            // Cached table wrappers hold the disposed connection, so they are dropped and rebuilt
            // on the next GetTable call.
            lock (this._lockLockableTables)
            {
                this._lockableTables.Clear();
            }
            try
            {
                // The backup is copied beside the live file first, so the live file is only
                // removed once a complete copy exists.
                var restorePath = source + ".restore";
                File.Copy(backupPath, restorePath, true);

                if (File.Exists(source))
                {
                    File.Delete(source);
                }

                File.Move(restorePath, source);
                return true;
            }
            catch (Exception exc)
            {
                Log.Error("DB restore failed!", exc);
                return false;
            }
            finally
            {
                // Runs on success and failure alike, so the instance always ends with an open
                // connection, even if the copy left the file missing.
                var projectPath = source;
                var connectionString =
                    new SQLiteConnectionString(projectPath, SQLiteOpenFlags.SharedCache | SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite, true, null, null, null, null,
                        "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff", true);
                _dbConnection = new SQLiteConnectionWithLock(connectionString);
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
            // Takes the same lock the table wrappers use for their Locked methods, so schema
            // changes do not run alongside those calls.
            lock (this._dbConnectLock)
            {
                this._dbConnection.CreateTable<T>();
            }
        }

        public async Task CreateTableAsync<T>() where T : new()
        {
            // Runs the blocking call on a thread-pool thread; the lock is taken there, not on the
            // caller's thread.
            await Task.Run(() => this.CreateTable<T>());
        }



        /// <summary>
        /// Drops a table.
        /// </summary>
        /// <typeparam name="T">Sets the type of the class of the table. The table name will be read by the class name T.</typeparam>
        public void DropTable<T>() where T : new()
        {
            lock (this._dbConnectLock)
            {
                // The cached wrapper for T is removed after the drop, so GetTable builds a new
                // one and can create the table again.
                this._dbConnection.DropTable<T>();
                lock (this._lockLockableTables)
                {
                    this._lockableTables.Remove(typeof(T));
                }
            }
        }

        public async Task DropTableAsync<T>() where T : new()
        {
            await Task.Run(() => this.DropTable<T>());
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
            // The first lookup may miss a concurrent add; the locked recheck below decides which
            // wrapper wins when two threads race.
            var type = typeof(T);
            var table = (DatabaseTableMobileSqLite<T>)null;
            var cached = GetCachedTable(type);
            if (cached != null)
            {
                table = (DatabaseTableMobileSqLite<T>)cached;
            }
            else
            {
                if (create)
                {
                    // Only called on a cache miss, so create has no effect once a wrapper for T is
                    // cached.
                    this.CreateTable<T>();
                }

                table = new DatabaseTableMobileSqLite<T>(this._dbConnection, this._dbConnectLock);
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
                            // Another thread added a wrapper first; its instance is returned so
                            // all callers share one.
                            table = (DatabaseTableMobileSqLite<T>)this._lockableTables[type];
                        }
                    }
                }
            }

            return table;
        }

        /// <summary>
        /// Same caching rules as GetTable; only table creation is awaited.
        /// </summary>
        public async Task<IRelationalDatabaseTable<T>> GetTableAsync<T>(bool create = false) where T : new()
        {
            var type = typeof(T);
            var table = (DatabaseTableMobileSqLite<T>)null;
            var cached = GetCachedTable(type);
            if (cached != null)
            {
                table = (DatabaseTableMobileSqLite<T>)cached;
            }
            else
            {
                if (create)
                {
                    await this.CreateTableAsync<T>();
                }

                table = new DatabaseTableMobileSqLite<T>(this._dbConnection, this._dbConnectLock);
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
                            table = (DatabaseTableMobileSqLite<T>)this._lockableTables[type];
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

            return this._dbConnection.Execute(sql, args);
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

            return Task.Run(() => this._dbConnection.Execute(sql, args));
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

            return this._dbConnection.Query<T>(sql, args);
        }

        /// <summary>
        /// Execute async SQL statement on the database returning a task with a result list of the records.
        /// </summary>
        /// <typeparam name="T">Sets the object type of the result list.</typeparam>
        /// <param name="sql">An SQL statement.</param>
        /// <param name="args">A sequence of statement arguments.</param>
        /// <param name="severity">Sets the log severity level to use. (Default: Debug)</param>
        /// <returns></returns>
        public Task<IList<T>> QueryAsync<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args) where T : new()
        {
            if (severity != LogSeverity.None)
            {
                this.WriteLog(severity, sql, args);
            }

            return Task.Run<IList<T>>(() => this._dbConnection.Query<T>(sql, args));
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

            return this._dbConnection.ExecuteScalar<T>(sql, args);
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

            return Task.Run(() => this._dbConnection.ExecuteScalar<T>(sql, args));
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

            return this._dbConnection.QueryScalars<T>(sql, args);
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
        public Task<IList<T>> QueryScalarsAsync<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args)
        {
            if (severity != LogSeverity.None)
            {
                this.WriteLog(severity, sql, args);
            }

            return Task.Run<IList<T>>(() => this._dbConnection.QueryScalars<T>(sql, args));
        }

        #endregion

        /// <summary>
        /// Clears cached wrappers first so no cached wrapper is handed out after the connection
        /// closes.
        /// </summary>
        public void Dispose()
        {
            this._lockableTables.Clear();
            this._dbConnection.Close();
            this._dbConnection.Dispose();
        }


    }
}
