/*
 * Supplies a logging helper that appends extra values to a message, and declares a relational
 * database contract. The contract covers backup and restore, raw SQL commands and queries that
 * each take a log severity and trailing arguments, and typed table creation, dropping and lookup.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.Core.Services;

namespace GarmeRia.Database.Relational {
    public static class IDatabaseRelationalExtensions {
        /// <summary>
        /// The database instance is not used; each argument is appended after one space, so msg
        /// "Open" with args {"a", 3} logs "Open a 3", and with no arguments msg is logged
        /// unchanged.
        /// </summary>
        public static void WriteLog(this IDatabaseRelational db, LogSeverity severity, string msg, params object[] args) {
            var sb = new StringBuilder(msg);
            foreach (var v in args) {
                sb.Append(string.Format(" {0}", v));
            }
            Log.Write(severity, sb.ToString(), null, null);
        }
    }

    public interface IDatabaseRelational {
        string CreateBackup();
        bool RestoreFromBackup(string backupPath);
        /// <summary>
        /// Severity defaults to Debug, so callers pass it explicitly before any trailing arguments.
        /// </summary>
        int Execute(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args);
        Task<int> ExercuteAsync(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args);
        /// <summary>
        /// The parameterless-constructor constraint on T lets implementations create one result
        /// object per row.
        /// </summary>
        IList<T> Query<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args) where T : new();
        Task<IList<T>> QueryAsync<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args) where T : new();
        T QueryScalar<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args);
        Task<T> QueryScalarAsync<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args);
        IList<T> QueryScalars<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args);
        Task<IList<T>> QueryScalarsAsync<T>(string sql, LogSeverity severity = LogSeverity.Debug, params object[] args);
        void CreateTable<T>() where T : new();
        Task CreateTableAsync<T>() where T : new();
        void DropTable<T>() where T : new();
        Task DropTableAsync<T>() where T : new();
        /// <summary>
        /// The create flag defaults to false.
        /// </summary>
        IRelationalDatabaseTable<T> GetTable<T>(bool create = false) where T : new();
        Task<IRelationalDatabaseTable<T>> GetTableAsync<T>(bool create = false) where T : new();
    }

}
