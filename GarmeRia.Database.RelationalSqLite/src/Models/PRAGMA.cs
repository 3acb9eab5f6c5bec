using SQLite;

namespace GarmeRia.Database.RelationalSqLite.Models
{
    /// <summary>
    /// This returns You can use this to determine information about the Database table
    /// Requires SQLite 3.16 or newer
    /// </summary>
    /// <remarks>
    /// See https://www.sqlite.org/pragma.html#pragma_table_xinfo
    /// We are only using text types, but this could be extended to cover everything
    /// </remarks>
    public class PRAGMA_table_xinfo
    {
        [Column("cid")]
        public int Id { get; set; }
        [Column("name")]
        public string Name { get; set; }
        [Column("type")]
        public string Type { get; set; }
        [Column("notnull")]
        public bool NotNull { get; set; }
        [Column("dflt_value")]
        public string DefaultValue { get; set; }
        [Column("pk")]
        public bool PrimaryKey { get; set; }
        /// <summary>
        /// This property has no Column attribute, so its property name is used as the column name.
        /// </summary>
        public int Hidden { get; set; }
    }

    /// <summary>
    /// This returns a list of the tables and views in the database along with information about each
    /// Requires SQLite 3.37 or newer
    /// </summary>
    /// <remarks>
    /// See https://www.sqlite.org/pragma.html#pragma_table_list
    /// </remarks>
    public class PRAGMA_table_list
    {
        /// <summary>
        /// These columns follow the result of table_list, which needs a newer SQLite than
        /// table_xinfo.
        /// </summary>
        [Column("schema")]
        public string Schema { get; set; }
        [Column("name")]
        public string Name { get; set; }
        [Column("type")]
        public string Type { get; set; }
        [Column("ncol")]
        public int NumberOfColumns { get; set; }
        /// <summary>
        /// wr and strict come back as 0 or 1 and map to bool.
        /// </summary>
        [Column("wr")]
        public bool WithoutRowId { get; set; }
        [Column("strict")]
        public bool Strict { get; set; }
    }
}
