/*
 * One row of the "translations" SQLite table: a culture, a group, a key and the text, under an
 * auto-incremented id.
 */
using SQLite;

namespace GarmeRia.Package.TranslatorFamilyLocalizations.Models
{
    [Table(TABLE)]
    public class TranslationRecord
    {
        public const string TABLE = "translations";

        [Column("id"), PrimaryKey, AutoIncrement]
        public int? Id { get; set; }

        public string Culture { get; set; }

        public string Group { get; set; } //This is needed to keep the keys from clashing

        public string Key{ get; set; }

        public string Translation { get; set; }

        /// <summary>
        /// Not a column; gives the "group.key" lookup form, e.g. "menu.title".
        /// </summary>
        [Ignore]
        public string GroupAndKey => Group + "." + Key;
    }
}
