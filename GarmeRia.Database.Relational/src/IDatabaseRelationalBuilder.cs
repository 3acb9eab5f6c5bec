/*
 * Declares a builder that makes a relational database from a path and name.
 */
namespace GarmeRia.Database.Relational {
    public interface IDatabaseRelationalBuilder {
        IDatabaseRelational Build(string dbPath, string dbName);
    }

}
