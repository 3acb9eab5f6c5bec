/*
 * Stores a Language as a row of the "languages" SQLite table, keyed by its culture.
 */
using GarmeRia.Package.Translator;
using SQLite;

namespace GarmeRia.Package.TranslatorFamilyLocalizations.Models
{
    [Table(TABLE)]
    public class LanguageRecord : Language
    {
        public const string TABLE = "languages";

        [Column("Id"), PrimaryKey]
        public new string Id
        {
            get => Culture;
            set => Culture = value;
        }

        public LanguageRecord()
        {
        }

        public LanguageRecord(Language l) : base(l)
        {
        }
    }
}
