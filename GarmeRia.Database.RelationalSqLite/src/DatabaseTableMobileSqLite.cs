using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarmeRia.Database.Relational;
using SQLite;

namespace GarmeRia.Database.RelationalSqLite
{
    /// <summary>
    /// Wraps one record type. Plain methods never lock; the Locked variants serialise on the lock
    /// shared with the owning database's schema calls.
    /// </summary>
    public class DatabaseTableMobileSqLite<T> : IRelationalDatabaseTable<T> where T : new()
    {
        private SQLiteConnection _db;
        private Object _dbLock;

        public DatabaseTableMobileSqLite(SQLiteConnection db, Object dbLock)
        {
            // A null connection or lock is rejected here, so the wrapper can never be left half
            // set up.
            this._db = db ?? throw new ArgumentNullException(nameof(db));
            this._dbLock = dbLock ?? throw new ArgumentNullException(nameof(dbLock));
        }



        /// <summary>
        /// Gets all records.
        /// </summary>
        /// <returns>Result with a datalist.</returns>
        public IList<T> AllRecords()
        {
            // Materialises the whole table into memory.
            return this._db.Table<T>().ToList();
        }

        /// <summary>
        /// Gets all records.
        /// </summary>
        /// <returns>Result with a datalist.</returns>
        public async Task<IList<T>> AllRecordsAsync()
        {
            // AllRecords runs on the thread pool without taking the shared lock.
            return await Task.Run(() => this.AllRecords());
        }

        /// <summary>
        /// Gets all records locked for thread save access.
        /// </summary>
        /// <returns>Result with a datalist.</returns>
        public IList<T> AllRecordsLocked()
        {
            lock (this._dbLock)
            {
                return AllRecords();
            }
        }



        /// <summary>
        /// Executes a SQL query.
        /// </summary>
        public void Execute(string sql, params object[] args)
        {
            this._db.Execute(sql, args);
        }

        /// <summary>
        /// Executes a SQL query.
        /// </summary>
        public async Task ExecuteAsync(string sql, params object[] args)
        {
            await Task.Run(() => Execute(sql, args));
        }

        /// <summary>
        /// Executes a SQL query locked for thread save access.
        /// </summary>
        public void ExecuteLocked(string sql, params object[] args)
        {
            lock (this._dbLock)
            {
                Execute(sql, args);
            }
        }



        /// <summary>
        /// Inserts a record. Sets replace to true as default value.
        /// </summary>
        /// <param name="obj">The record object to insert.</param>
        public void Insert(T obj, bool replace = true)
        {
            if (replace)
            {
                // With replace, a row with the same primary key is overwritten instead of raising
                // a constraint error.
                this._db.InsertOrReplace(obj);
            }
            else
            {
                this._db.Insert(obj);
            }
        }

        /// <summary>
        /// Inserts a record. Sets replace to true as default value.
        /// </summary>
        /// <param name="obj">The record object to insert.</param>
        public async Task InsertAsync(T obj, bool replace = true)
        {
            await Task.Run(() => Insert(obj, replace));
        }

        /// <summary>
        /// Inserts a record locked for thread save access. Sets replace to true as default value.
        /// </summary>
        /// <param name="obj">The record object to insert.</param>
        public void InsertLocked(T obj, bool replace = true)
        {
            lock (this._dbLock)
            {
                Insert(obj, replace);
            }
        }



        /// <summary>
        /// Inserts all records in a list.
        /// </summary>
        /// <param name="list">List with record objects to insert.</param>
        /// <returns>Sum of created records.</returns>
        public int InsertAll(IEnumerable<T> list)
        {
            return this._db.InsertAll(list);
        }

        /// <summary>
        /// Inserts all records in a list.
        /// </summary>
        /// <param name="list">List with record objects to insert.</param>
        /// <returns>Task with sum of created records.</returns>
        public async Task<int> InsertAllAsync(IEnumerable<T> list)
        {
            var copied = 0;
            // The count is captured through the closure because the task is awaited without a
            // result.
            await Task.Run(() => copied = this._db.InsertAll(list));
            return copied;
        }

        /// <summary>
        /// Inserts all records in a list locked for thread save access.
        /// </summary>
        /// <param name="list">List with record objects to insert.</param>
        /// <returns>Sum of created records.</returns>
        public int InsertAllLocked(IEnumerable<T> list)
        {
            lock (this._dbLock)
            {
                return this._db.InsertAll(list);
            }
        }



        /// <summary>
        /// Gets a record or if empty a new record.
        /// </summary>
        /// <param name="primaryKey">The key of the row.</param>
        /// <returns>The record object found or a new record object.</returns>
        public T Get(Object primaryKey)
        {
            // A missing key yields a new default T instead of throwing, so callers cannot tell a
            // missing row from an empty one.
            try
            {
                return this._db.Get<T>(primaryKey);
            }
            catch (InvalidOperationException)
            {
                return new T();
            }
        }

        /// <summary>
        /// Gets a record or if empty a new record.
        /// </summary>
        /// <param name="primaryKey">The key of the row.</param>
        /// <returns>The result record object found or a new record object.</returns>
        public async Task<T> GetAsync(Object primaryKey)
        {
            return await Task.Run(() => Get(primaryKey));
        }

        /// <summary>
        /// Gets a record or if empty a new record locked for thread save access.
        /// </summary>
        /// <param name="primaryKey">The key of the row.</param>
        /// <returns>The record object found or a new record object.</returns>
        public T GetLocked(Object primaryKey)
        {
            lock (this._dbLock)
            {
                return Get(primaryKey);
            }
        }



        /// <summary>
        /// Updates a record where its primarykey fields fits the one of the object given.
        /// </summary>
        /// <param name="obj">The record object to update.</param>
        /// <returns>True if a row has been changed.</returns>
        public bool Update(T obj)
        {
            // The method returns false when no row matched the primary key.
            return this._db.Update(obj) > 0;
        }

        /// <summary>
        /// Updates a record where its primarykey fields fits the one of the object given.
        /// </summary>
        /// <param name="obj">The record object to update.</param>
        /// <returns>True if a row has been changed.</returns>
        public async Task<bool> UpdateAsync(T obj)
        {
            return await Task.Run(() => Update(obj));
        }

        /// <summary>
        /// Updates a record where its primarykey fields fits the one of the object given locked for thread save access.
        /// </summary>
        /// <param name="obj">The record object to update.</param>
        /// <returns>True if a row has been changed.</returns>
        public bool UpdateLocked(T obj)
        {
            lock (this._dbLock)
            {
                return Update(obj);
            }
        }



        /// <summary>
        /// Deletes a record where its primarykey fields fits the one of the object given.
        /// </summary>
        /// <param name="obj">The record object to delete.</param>
        public void Delete(T obj)
        {
            this._db.Delete(obj);
        }

        /// <summary>
        /// Deletes a record where its primarykey fields fits the one of the object given.
        /// </summary>
        /// <param name="obj">The record object to delete.</param>
        public async Task DeleteAsync(T obj)
        {
            await Task.Run(() => Delete(obj));
        }

        /// <summary>
        /// Deletes a record where its primarykey fields fits the one of the object given locked for thread save access.
        /// </summary>
        /// <param name="obj">The record object to delete.</param>
        public void DeleteLocked(T obj)
        {
            lock (this._dbLock)
            {
                Delete(obj);
            }
        }



        /// <summary>
        /// Deletes a record where its primary key fits the given one.
        /// </summary>
        /// <param name="primaryKey">The primary key to use for delete.</param>
        public void Delete(Object primaryKey)
        {
            this._db.Delete<T>(primaryKey);
        }

        /// <summary>
        /// Deletes a record where its primary key fits the given one.
        /// </summary>
        /// <param name="primaryKey">The primary key to use for delete.</param>
        public async Task DeleteAsync(Object primaryKey)
        {
            await Task.Run(() => Delete(primaryKey));
        }

        /// <summary>
        /// Deletes a record where its primary key fits the given one locked for thread save access.
        /// </summary>
        /// <param name="primaryKey">The primary key to use for delete.</param>
        public void DeleteLocked(Object primaryKey)
        {
            lock (this._dbLock)
            {
                // Calls the connection directly rather than Delete(object), with the same effect
                // under the lock.
                this._db.Delete<T>(primaryKey);
            }
        }



        /// <summary>
        /// Deletes all records in the table.
        /// </summary>
        public void DeleteAll()
        {
            this._db.DeleteAll<T>();
        }

        /// <summary>
        /// Deletes all records in the table.
        /// </summary>
        public async Task DeleteAllAsync()
        {
            await Task.Run(() => DeleteAll());
        }

        /// <summary>
        /// Deletes all records in the table locked for thread save access.
        /// </summary>
        public void DeleteAllLocked()
        {
            lock (this._dbLock)
            {
                DeleteAll();
            }
        }



        /// <summary>
        /// Queries records in the table. 
        /// </summary>
        /// <param name="sql">An SQL statement.</param>
        /// <param name="args">A sequence of statement arguments.</param>
        /// <returns>A result list of the queried data.</returns>
        public IList<T> Query(String sql, params Object[] args)
        {
            // The SQL may select from any table; columns are mapped onto T by name.
            return this._db.Query<T>(sql, args);
        }

        /// <summary>
        /// Queries records in the table. 
        /// </summary>
        /// <param name="sql">An SQL statement.</param>
        /// <param name="args">A sequence of statement arguments.</param>
        /// <returns>A Task with the result list of the queried data.</returns>
        public async Task<IList<T>> QueryAsync(String sql, params Object[] args)
        {
            return await Task.Run(() => Query(sql, args));
        }

        /// <summary>
        /// Queries records in the table locked for thread save access.
        /// </summary>
        /// <param name="sql">An SQL statement.</param>
        /// <param name="args">A sequence of statement arguments.</param>
        /// <returns>A result list of the queried data.</returns>
        public IList<T> QueryLocked(String sql, params Object[] args)
        {
            lock (this._dbLock)
            {
                return Query(sql, args);
            }
        }



    }
}
