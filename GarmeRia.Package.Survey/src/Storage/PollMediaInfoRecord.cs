/*
 * Maps the SQLite media_poll table, where each row links a poll's media URL to a local file path;
 * the name constants let queries refer to the table and its columns.
 */
using SQLite;

namespace GarmeRia.Package.Survey.Storage
{
    [Table(TABLE_NAME)]
    public class PollMediaInfoRecord
    {
        public const string TABLE_NAME = "media_poll";
        public const string MEDIA_POLL_TABLE = TABLE_NAME;
        public const string POLL_ID = nameof(PollId);
        public const string URL_PATH = nameof(UrlPath);

        [PrimaryKey, AutoIncrement, Column("_id")]
        public int? Id { get; set; }

        public long PollId { get; set; }

        public string UrlPath { get; set; }

        public string FilePath { get; set; }
    }
}
