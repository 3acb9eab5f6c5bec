/*
 * Factory for the synchronous SQLite database: it hands out a builder or opens the database
 * directly.
 */
using System.Threading.Tasks;
using GarmeRia.Database.Relational;

namespace GarmeRia.Database.RelationalSqLite
{
    public class DatabaseFactoryMobileSqLite : IDatabaseRelationalFactory
    {
        public IDatabaseRelationalBuilder GetRelationalBuilder()
        {
            return new DatabaseBuilderMobileSqLite();
        }

        public Task<IDatabaseRelational> OpenDatabaseAsync(string dbPath, string dbName)
        {
            // Opens on the calling thread and wraps the result in a completed task, so a blank
            // path or name throws ArgumentNullException here, not from the task.
            return Task.FromResult((IDatabaseRelational)new DatabaseMobileSqLite(dbPath, dbName));
        }
    }
}
