/*
 * Stores a user's poll as a SQLite row that holds a few fields for queries plus the whole object
 * serialized as JSON. Extension methods convert between the row and the model in both directions.
 */
using GarmeRia.NewtonSoft;
using GarmeRia.Package.Survey.Models;

using SQLite;

namespace GarmeRia.Package.Survey.Storage
{
    [Table(TABLE_NAME)]
    class PollUserPollRecord
    {
        public const string TABLE_NAME = "poll_user_poll";

        [PrimaryKey, Column("pk_id")]
        public string UserPollStateId { get; set; }

        public long PollId { get; set; }

        public int PollVersion { get; set; }

        public string PollState { get; set; }

        public string PollInfoJson { get; set; }
    }

    static class PollUserPollRecordExtensions
    {
        /// <summary>
        /// Returns null for a missing row or for empty JSON. Otherwise only the JSON rebuilds the
        /// object, so the separate columns are never read back.
        /// </summary>
        internal static PollUserPoll ToUserPoll(this PollUserPollRecord pir)
        {
            if (pir == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(pir.PollInfoJson))
            {
                return null;
            }

            return JsonSerializer.Deserialize<PollUserPoll>(pir.PollInfoJson);
        }

        /// <summary>
        /// The id, poll id, state and version are copied into their own columns so rows can be
        /// looked up without parsing the JSON.
        /// </summary>
        internal static PollUserPollRecord ToPollUserPollRecord(this PollUserPoll pi)
        {
            var infoJson = JsonSerializer.SerializeToString(pi);
            return new PollUserPollRecord
            {
                UserPollStateId = pi.Id,
                PollId = pi.PollId,
                PollState = pi.PollState,
                PollVersion = pi.PollVersion,
                PollInfoJson = infoJson
            };
        }
    }
}
