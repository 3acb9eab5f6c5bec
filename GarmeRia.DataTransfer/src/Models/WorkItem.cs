/*
 * Maps one queued transfer onto a SQLite row under the DAL's column names, and offers a field copy
 * that leaves the row key alone.
 */
using SQLite;

namespace GarmeRia.DataTransfer.Models
{
    /// <summary>
    /// One queued transfer. The column names are the ones the DAL's raw SQL uses.
    /// </summary>
    public class WorkItem
    {
        public const string TableName = "work_items";

        /// <summary>
        /// SQLite assigns this on insert. The copy helper skips it, so a target keeps pointing at
        /// its own row.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [Column("_id")]
        public int Id { get; set; }

        [Column("user_identifier")]
        public string UserIdentifier { get; set; }

        [Column("source_key")]
        public string SourceKey { get; set; }

        [Column("input_type")]
        public InputType InputType { get; set; }

        /// <summary>
        /// DataTransferProcess sets this to InProgress before sending, then to Success or Failed,
        /// and saves the item after each change.
        /// </summary>
        [Column("status")]
        public WorkItemStatus Status { get; set; }

        /// <summary>
        /// For DownloadHttp items, DataTransferProcess overwrites this with the downloaded text.
        /// </summary>
        [Column("data")]
        public string Data { get; set; }

        [Column("file_path")]
        public string FilePath { get; set; }

        [Column("url")]
        public string Url { get; set; }

        [Column("content_type")]
        public string ContentType { get; set; }

        [Column("token")]
        public string Token { get; set; }
    }

    public static class WorkItemConstants
    {
        /// <summary>
        /// Copies every column but the Id from source onto target.
        /// </summary>
        public static void SetMySharedVariables(WorkItem target, WorkItem source)
        {
            // Strings and enums are assigned, so reassigning a property on source later does not
            // reach target.
            target.UserIdentifier = source.UserIdentifier;
            target.SourceKey = source.SourceKey;
            target.InputType = source.InputType;
            target.Status = source.Status;
            target.Data = source.Data;
            target.FilePath = source.FilePath;
            target.Url = source.Url;
            target.ContentType = source.ContentType;
            target.Token = source.Token;
        }
    }
}
