/*
 * Factory for the database backed by SQLiteAsyncConnection: it hands out a builder or opens the
 * database directly.
 */
using System.Threading.Tasks;
using GarmeRia.Database.Relational;

namespace GarmeRia.Database.RelationalSqLite
{
    public class DatabaseFactoryMobileSqLiteAsync : IDatabaseRelationalFactory
    {
        public IDatabaseRelationalBuilder GetRelationalBuilder()
        {
            return new DatabaseBuilderMobileSqLiteAsync();
        }

        public Task<IDatabaseRelational> OpenDatabaseAsync(string dbPath, string dbName)
        {
            // Construction runs on the calling thread and the result is wrapped in a completed
            // task, so a blank path or name throws ArgumentNullException here.
            return Task.FromResult((IDatabaseRelational)new DatabaseMobileSqLiteAsync(dbPath, dbName));
        }
    }
}
