/*
 * Declares a typed table whose rows are instances of T, which must have a parameterless
 * constructor. Every operation comes in three forms: a synchronous method, a Task-returning Async
 * method, and a Locked method with the same signature as the synchronous one. The operations cover
 * reading all rows, raw SQL commands and queries, lookup by primary key, insert, bulk insert,
 * update and delete.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarmeRia.Database.Relational {
    public interface IRelationalDatabaseTable<T> where T : new() {
        IList<T> AllRecords();
        Task<IList<T>> AllRecordsAsync();
        IList<T> AllRecordsLocked();

        void Execute(string sql, params object[] args);
        Task ExecuteAsync(string sql, params object[] args);
        void ExecuteLocked(string sql, params object[] args);

        T Get(object primaryKey);
        Task<T> GetAsync(object primaryKey);
        T GetLocked(object primaryKey);

        /// <summary>
        /// Replace defaults to true unless the caller passes false.
        /// </summary>
        void Insert(T obj, bool replace = true);
        Task InsertAsync(T obj, bool replace = true);
        void InsertLocked(T obj, bool replace = true);

        int InsertAll(IEnumerable<T> list);
        Task<int> InsertAllAsync(IEnumerable<T> list);
        int InsertAllLocked(IEnumerable<T> list);

        bool Update(T obj);
        Task<bool> UpdateAsync(T obj);
        bool UpdateLocked(T obj);

        void Delete(T obj);
        Task DeleteAsync(T obj);
        void DeleteLocked(T obj);

        /// <summary>
        /// This overload takes the key as a plain object rather than a T instance.
        /// </summary>
        void Delete(object primaryKey);
        Task DeleteAsync(object primaryKey);
        void DeleteLocked(object primaryKey);

        void DeleteAll();
        Task DeleteAllAsync();
        void DeleteAllLocked();

        IList<T> Query(string sql, params object[] args);
        Task<IList<T>> QueryAsync(string sql, params object[] args);
        IList<T> QueryLocked(string sql, params object[] args);
    }
}
