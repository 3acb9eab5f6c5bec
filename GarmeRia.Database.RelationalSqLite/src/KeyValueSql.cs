/*
 * Maps one key_value row for sqlite-net; Key is the primary key, so inserting with replace
 * overwrites the existing pair.
 */
using GarmeRia.KeyValueStorage.Common;
using SQLite;

namespace GarmeRia.Database.RelationalSqLite
{
    public static class KeyValueSqlConstants
    {
        internal const string TABLE_NAME = "key_value";
        internal const string COLUMN_KEY = "key";
        internal const string COLUMN_VALUE = "value";
    }

    [Table(KeyValueSqlConstants.TABLE_NAME)]
    public class KeyValueSql : IKeyValue
    {
        [PrimaryKey]
        [Column(KeyValueSqlConstants.COLUMN_KEY)]
        public string Key { get; set; }

        [Column(KeyValueSqlConstants.COLUMN_VALUE)]
        public string Value { get; set; }

        public override string ToString()
        {
            // Key "a" and Value "1" give "a:1"; a null part becomes empty text.
            return Key + ":" + Value;
        }
    }
}
