/*
 * Builds the database backed by SQLiteAsyncConnection for a given directory and file name.
 */
using GarmeRia.Database.Relational;

namespace GarmeRia.Database.RelationalSqLite
{
    public class DatabaseBuilderMobileSqLiteAsync : IDatabaseRelationalBuilder
    {
        /// <summary>
        /// Internal: code outside this assembly gets this builder from the async factory.
        /// </summary>
        internal DatabaseBuilderMobileSqLiteAsync()
        {
        }

        public IDatabaseRelational Build(string dbPath, string dbName)
        {
            // Each call opens a new connection; a blank path or name throws ArgumentNullException.
            return new DatabaseMobileSqLiteAsync(dbPath, dbName);
        }
    }
}
