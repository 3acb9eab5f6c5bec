/*
 * SQLite row type for transfer_record: one row per work item, keyed by an integer work item id.
 * Each row links a transfer object, optional extra data and a retry count to a user poll state id.
 * SurveyDatabase adds these rows, lists the distinct user poll state ids across them, and fetches
 * or removes rows by id or by user poll state id.
 */
using SQLite;

namespace GarmeRia.Package.Survey.Storage
{
    [Table(TransferRecord.TABLE)]
    public class TransferRecord
    {
        public const string TABLE = "transfer_record";
        public const string COLUMN_PK_WORK_ITEM_ID = "pk_work_item_id";
        public const string COLUMN_WORK_ITEM_IDENTIFIER = "work_item_identifier";
        public const string COLUMN_TRANSFER_OBJECT = "transfer_object";
        public const string COLUMN_USER_POLL_STATE_ID = "user_poll_state_id";
        public const string COLUMN_EXTRA_DATA = "extra_data";
        public const string COLUMN_RETRY_COUNT = "retry_count";

        /// <summary>
        /// The parameterless constructor lets the SQLite mapper create instances when it reads
        /// rows.
        /// </summary>
        public TransferRecord()
        {
        }
        public TransferRecord(int workItemId, string workItemIdentifier, TransferObject transferObject,
            string userPollStateId)
        {
            WorkItemId = workItemId;
            WorkItemIdentifier = workItemIdentifier;
            TransferObject = transferObject;
            UserPollStateId = userPollStateId;
        }
        /// <summary>
        /// Primary key, so TransferRecordTryGetAsync and TransferRecordRemoveAsync(int) address
        /// rows by this value.
        /// </summary>
        [PrimaryKey, Column(COLUMN_PK_WORK_ITEM_ID)]
        public int WorkItemId { get; set; }
        [Column(COLUMN_WORK_ITEM_IDENTIFIER)]
        public string WorkItemIdentifier { get; set; }
        [Column(COLUMN_TRANSFER_OBJECT)]
        public TransferObject TransferObject { get; set; }
        [Column(COLUMN_USER_POLL_STATE_ID)]
        public string UserPollStateId { get; set; }
        [Column(COLUMN_EXTRA_DATA)]
        public string ExtraData { get; set; }
        [Column(COLUMN_RETRY_COUNT)]
        public int RetryCount { get; set; }
    }
}
