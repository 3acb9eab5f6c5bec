/*
 * Stores a poll's progress as a row of the SQLite poll_progress table by adding table mapping to
 * the PollProgress model. The constants give the stored column names for queries.
 */
using GarmeRia.Package.Survey.Models;

using SQLite;

namespace GarmeRia.Package.Survey.Storage
{
    [Table(TABLE)]
    class PollProgressRecord : PollProgress
    {
        public const string TABLE = "poll_progress";

        public const string COLUMN_USER_POLL_STATE_ID = "pk_id";
        public const string POLL_PROGRESS_TABLE = TABLE;
        public const string COLUMN_PK_ID = COLUMN_USER_POLL_STATE_ID;
        public const string COLUMN_TASK_TYPE = nameof(TaskType);
        public const string COLUMN_POLL_ID = nameof(PollId);
        public const string COLUMN_POLL_VERSION = nameof(PollVersion);
        public const string COLUMN_SURVEY_STATE = nameof(SurveyState);
        public const string COLUMN_FILE_NAME = nameof(FileName);
        public const string COLUMN_POLL_STATUS = nameof(PollStatus);
        public const string COLUMN_UPDATED_UTC = nameof(UpdatedUtc);

        public PollProgressRecord()
        { }

        /// <summary>
        /// Builds a storable row from a plain model, with the user poll state id set here after the
        /// base copy constructor runs.
        /// </summary>
        public PollProgressRecord(PollProgress pollProgress) : base(pollProgress)
        {
            this.UserPollStateId = pollProgress.UserPollStateId;
        }

        /// <summary>
        /// Overriding the id lets the primary key attribute and the pk_id column name apply to it,
        /// so each user poll state id can appear in only one row.
        /// </summary>
        [PrimaryKey, Column(COLUMN_USER_POLL_STATE_ID)]
        public override string UserPollStateId { get; set; }
    }
}
