/*
 * Wraps an sqlite-net asynchronous connection as a table of T and offers each operation in three
 * forms. The async method awaits the connection directly. The synchronous method runs the same
 * call through AsyncHelpers.RunSync. The Locked method holds the caller-supplied lock while
 * calling the synchronous form. Callers that pass the same lock object to several tables have
 * their Locked calls serialized against one another, while the async and plain synchronous methods
 * take no lock.
 */
using GarmeRia.Core.Extensions;
using GarmeRia.Database.Relational;
using SQLite;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarmeRia.Database.RelationalSqLite
{
    /// <summary>
    /// The new() constraint lets GetAsync return a freshly constructed T when no row matches.
    /// </summary>
    public class DatabaseTableMobileSqLiteAsync<T> : IRelationalDatabaseTable<T> where T : new()
    {
        private SQLiteAsyncConnection _db;
        /// <summary>
        /// Used only by the Locked methods; it is supplied by the caller, not owned here, and may
        /// be shared with other tables.
        /// </summary>
        private readonly object _dbLock;

        /// <summary>
        /// Both arguments are required, and a null one throws ArgumentNullException naming it.
        /// </summary>
        public DatabaseTableMobileSqLiteAsync(SQLiteAsyncConnection db, object dbLock)
        {
            _db = db ?? throw new ArgumentNullException("db");
            _dbLock = dbLock ?? throw new ArgumentNullException("dbLock");
        }

        /// <summary>
        /// An empty table gives an empty list.
        /// </summary>
        public IList<T> AllRecords()
        {
            return AsyncHelpers.RunSync(() => _db.Table<T>().ToListAsync());
        }

        public async Task<IList<T>> AllRecordsAsync()
        {
            return await this._db.Table<T>().ToListAsync();
        }

        public IList<T> AllRecordsLocked()
        {
            lock (_dbLock)
            {
                return AllRecords();
            }
        }

        public void Execute(string sql, params object[] args)
        {
            // The affected-row count from ExecuteAsync is discarded; ? placeholders in sql are
            // bound from args in order.
            AsyncHelpers.RunSync(() => _db.ExecuteAsync(sql, args));
        }

        public async Task ExecuteAsync(string sql, params object[] args)
        {
            await this._db.ExecuteAsync(sql, args);
        }

        public void ExecuteLocked(string sql, params object[] args)
        {
            lock (_dbLock)
            {
                Execute(sql, args);
            }
        }

        /// <summary>
        /// With replace true, a row with the same primary key is overwritten; with false, a
        /// duplicate key makes the insert fail.
        /// </summary>
        public void Insert(T obj, bool replace = true)
        {
            if (replace)
            {
                AsyncHelpers.RunSync(() => _db.InsertOrReplaceAsync(obj));
            }
            else
            {
                AsyncHelpers.RunSync(() => _db.InsertAsync(obj));
            }
        }

        public async Task InsertAsync(T obj, bool replace = true)
        {
            if (replace)
            {
                await this._db.InsertOrReplaceAsync(obj);
            }
            else
            {
                await this._db.InsertAsync(obj);
            }
        }

        public void InsertLocked(T obj, bool replace = true)
        {
            lock (_dbLock)
            {
                Insert(obj, replace);
            }
        }

        public int InsertAll(IEnumerable<T> list)
        {
            return AsyncHelpers.RunSync(() => _db.InsertAllAsync(list));
        }

        public async Task<int> InsertAllAsync(IEnumerable<T> list)
        {
            return await this._db.InsertAllAsync(list);
        }

        public int InsertAllLocked(IEnumerable<T> list)
        {
            lock (_dbLock)
            {
                return InsertAll(list);
            }
        }

        /// <summary>
        /// Unlike GetAsync, this form does not catch the InvalidOperationException that the lookup
        /// throws for a missing key, so that exception reaches the caller.
        /// </summary>
        public T Get(object primaryKey)
        {
            return AsyncHelpers.RunSync(() => _db.GetAsync<T>(primaryKey));
        }

        public async Task<T> GetAsync(object primaryKey)
        {
            try
            {
                return await this._db.GetAsync<T>(primaryKey);
            }
            catch (InvalidOperationException)
            {
                return new T();
            }
        }

        public T GetLocked(object primaryKey)
        {
            lock (_dbLock)
            {
                return Get(primaryKey);
            }
        }

        public bool Update(T obj)
        {
            // UpdateAsync reports rows changed, so true means a row matched T's primary key and
            // false that none did.
            return AsyncHelpers.RunSync(() => _db.UpdateAsync(obj)) > 0;
        }

        public async Task<bool> UpdateAsync(T obj)
        {
            return await this._db.UpdateAsync(obj) > 0;
        }

        public bool UpdateLocked(T obj)
        {
            lock (_dbLock)
            {
                return Update(obj);
            }
        }

        public void Delete(T obj)
        {
            AsyncHelpers.RunSync(() => _db.DeleteAsync(obj));
        }

        public async Task DeleteAsync(T obj)
        {
            await this._db.DeleteAsync(obj);
        }

        public void DeleteLocked(T obj)
        {
            lock (_dbLock)
            {
                Delete(obj);
            }
        }

        public void Delete(object primaryKey)
        {
            AsyncHelpers.RunSync(() => _db.DeleteAsync<T>(primaryKey));
        }

        public async Task DeleteAsync(object primaryKey)
        {
            await this._db.DeleteAsync<T>(primaryKey);
        }

        public void DeleteLocked(object primaryKey)
        {
            lock (_dbLock)
            {
                // Makes the same call as Delete(object), directly inside the lock.
                AsyncHelpers.RunSync(() => _db.DeleteAsync<T>(primaryKey));
            }
        }

        public void DeleteAll()
        {
            AsyncHelpers.RunSync(() => _db.DeleteAllAsync<T>());
        }

        public async Task DeleteAllAsync()
        {
            await this._db.DeleteAllAsync<T>();
        }

        public void DeleteAllLocked()
        {
            lock (_dbLock)
            {
                DeleteAll();
            }
        }

        public IList<T> Query(string sql, params object[] args)
        {
            // Result columns map onto T's properties by column name.
            return AsyncHelpers.RunSync(() => _db.QueryAsync<T>(sql, args));
        }

        public async Task<IList<T>> QueryAsync(string sql, params object[] args)
        {
            return await this._db.QueryAsync<T>(sql, args);
        }

        public IList<T> QueryLocked(string sql, params object[] args)
        {
            lock (_dbLock)
            {
                return Query(sql, args);
            }
        }
    }
}
