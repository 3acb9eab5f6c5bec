/*
 * Builds the synchronous SQLite database for a given directory and file name.
 */
using GarmeRia.Database.Relational;

namespace GarmeRia.Database.RelationalSqLite
{
    public class DatabaseBuilderMobileSqLite : IDatabaseRelationalBuilder
    {
        /// <summary>
        /// Internal: code outside this assembly gets this builder from the factory.
        /// </summary>
        internal DatabaseBuilderMobileSqLite()
        {
        }

        public IDatabaseRelational Build(string dbPath, string dbName)
        {
            return new DatabaseMobileSqLite(dbPath, dbName);
        }
    }
}
