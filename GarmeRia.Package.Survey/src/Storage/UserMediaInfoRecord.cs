/*
 * Maps UserMediaInfo onto the media_user table by overriding Id as the pk_id primary key. The copy
 * constructor turns a plain UserMediaInfo into a storable row.
 */
using SQLite;

using GarmeRia.Core;
using GarmeRia.FileSystem.Common;
using GarmeRia.Database.Relational;
using GarmeRia.Database.RelationalSqLite;
using GarmeRia.Package.Survey.Models;

namespace GarmeRia.Package.Survey.Storage
{
    [Table(UserMediaInfoRecord.TABLE_NAME)]
    internal class UserMediaInfoRecord : UserMediaInfo
    {
        public const string TABLE_NAME = "media_user";
        public const string COLUMN_PK_ID = "pk_id";
        /// <summary>
        /// The column is named after the property, and UserMediaInfoRecordGetAll(string) filters on
        /// it.
        /// </summary>
        public const string COLUMN_USER_POLL_STATE_ID = nameof(UserPollStateId);

        [PrimaryKey, Column(COLUMN_PK_ID)]
        public override string Id { get; set; }

        public UserMediaInfoRecord()
        {
        }
        public UserMediaInfoRecord(UserMediaInfo src) : base(src)
        {
            Id = src.Id;
        }
    }
}
