/*
 * Records a user's progress through one poll version: state id, task type, survey state text, file
 * name, status and last update time. The parameterless constructor leaves everything at defaults,
 * so UpdatedUtc starts at DateTime.MinValue.
 */
using System;

namespace GarmeRia.Package.Survey.Models
{
    public class PollProgress
    {
        public PollProgress()
        {
        }

        /// <summary>
        /// Copies all eight properties one by one; a null argument throws on the first read.
        /// </summary>
        public PollProgress(PollProgress pollProgress)
        {
            this.UserPollStateId = pollProgress.UserPollStateId;
            this.TaskType = pollProgress.TaskType;
            this.PollId = pollProgress.PollId;
            this.PollVersion = pollProgress.PollVersion;
            this.SurveyState = pollProgress.SurveyState;
            this.FileName = pollProgress.FileName;
            this.PollStatus = pollProgress.PollStatus;
            this.UpdatedUtc = pollProgress.UpdatedUtc;
        }

        public virtual string UserPollStateId { get; set; }
        public virtual string TaskType { get; set; }
        public virtual long PollId { get; set; }
        public virtual int PollVersion { get; set; }
        public virtual string SurveyState { get; set; }
        public virtual string FileName { get; set; }

        public virtual PollStatus PollStatus { get; set; }

        public virtual DateTime UpdatedUtc { get; set; }
    }
}
