/*
 * Stores a poll as a row of the SQLite poll table by adding table mapping to the Poll model, with
 * the poll id as the key in column pk_id.
 */
using GarmeRia.Package.Survey.Models;
using SQLite;

namespace GarmeRia.Package.Survey.Storage
{
    [Table(TABLE_NAME)]
    public class PollRecord : Poll
    {
        public const string TABLE_NAME = "poll";

        public const string COLUMN_POLL_ID = "pk_id";
        public const string POLL_TABLE = TABLE_NAME;
        public const string POLL_TEMP_TABLE = "poll_temp";
        public const string COLUMN_PK_ID = COLUMN_POLL_ID;
        public const string COLUMN_POLL_VERSION = nameof(PollVersion);
        public const string COLUMN_QUESTIONS_VERSION = nameof(QuestionsVersion);
        public const string COLUMN_TASK_TYPE = nameof(TaskType);

        public PollRecord()
        { }

        /// <summary>
        /// Turns a model into a storable row; the poll id is set after the base copy constructor
        /// runs.
        /// </summary>
        public PollRecord(Poll p) : base(p)
        {
            this.PollId = p.PollId;
        }

        [PrimaryKey, Column(COLUMN_POLL_ID)]
        public override long PollId { get; set; }
    }
}
