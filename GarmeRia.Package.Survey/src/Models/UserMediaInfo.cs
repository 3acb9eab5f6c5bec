/*
 * Links a stored media file, identified by directory and file name, to the user, poll, question
 * instance, response and poll state it belongs to.
 */
namespace GarmeRia.Package.Survey.Models
{
    public class UserMediaInfo
    {
        public UserMediaInfo()
        {
        }

        /// <summary>
        /// Copies each property one by one, so src must not be null, and any new property must also
        /// be copied here or copies will lose it.
        /// </summary>
        public UserMediaInfo(UserMediaInfo src)
        {
            Id = src.Id;
            TransferId = src.TransferId;
            UserId = src.UserId;
            UserResponseId = src.UserResponseId;
            UserPollStateId = src.UserPollStateId;
            PollId = src.PollId;
            PollQuestionInstanceId = src.PollQuestionInstanceId;
            Directory = src.Directory;
            FileName = src.FileName;
        }

        /// <summary>
        /// Virtual, so a subclass may override it, and the copy constructor reads src.Id through
        /// that override.
        /// </summary>
        public virtual string Id { get; set; }
        public string TransferId { get; set; }
        public long UserId { get; set; }
        public string UserResponseId { get; set; }
        public string UserPollStateId { get; set; }
        public long PollId { get; set; }
        public long PollQuestionInstanceId { get; set; }
        public string Directory { get; set; }
        public string FileName { get; set; }
    }
}
