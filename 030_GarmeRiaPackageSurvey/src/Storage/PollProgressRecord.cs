using GarmeRia.Package.Survey.Models;

using SQLite;

namespace GarmeRia.Package.Survey.Storage
{
    [Table(TABLE)]
    class PollProgressRecord : PollProgress
    {
        public const string TABLE = "poll_progress";

        public const string COLUMN_USER_POLL_STATE_ID = "pk_id";

        public PollProgressRecord()
        { }

        /// <summary>
        /// The key is copied explicitly because this type overrides it to add the primary key
        /// mapping.
        /// </summary>
        public PollProgressRecord(PollProgress pollProgress) : base(pollProgress)
        {
            this.UserPollStateId = pollProgress.UserPollStateId;
        }

        /// <summary>
        /// Progress rows are keyed by user poll state id, so saving the same state again replaces
        /// the same row.
        /// </summary>
        [PrimaryKey, Column(COLUMN_USER_POLL_STATE_ID)]
        public override string UserPollStateId { get; set; }
    }
}
