/*
 * Declares a factory that hands out a builder or asynchronously opens a database by path and name.
 */
using System.Threading.Tasks;

namespace GarmeRia.Database.Relational {
    public interface IDatabaseRelationalFactory {
        IDatabaseRelationalBuilder GetRelationalBuilder();
        Task<IDatabaseRelational> OpenDatabaseAsync(string dbPath, string dbName);
    }
}
