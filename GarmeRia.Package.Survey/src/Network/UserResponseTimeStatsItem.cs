/*
 * Holds response-time statistics for one mix of poll method, task type, question type and
 * language: count, average, standard deviation, minimum and maximum.
 */
using System;

namespace GarmeRia.Package.Survey.Network
{
    public class UserResponseTimeStatsItem
    {
        public long Id { get; set; }
        /// <summary>
        /// Both timestamps default to local time from DateTime.Now, not UTC.
        /// </summary>
        public DateTime CreatedDate { get; set; } = DateTime.Now;
        public DateTime ModifiedDate { get; set; } = DateTime.Now;

        public string PollMethodType { get; set; } = string.Empty;
        public string TaskType { get; set; } = string.Empty;
        public string QuestionType { get; set; } = string.Empty;
        public string Language { get; set; } = string.Empty;

        /// <summary>
        /// Joins the four text fields with hyphens; for example, "CATI", "Survey", "Single" and
        /// "en" give "CATI-Survey-Single-en", and all-empty defaults give "---".
        /// </summary>
        public string Key => string.Join("-", PollMethodType, TaskType, QuestionType, Language);

        public long ResponseCount { get; set; }
        public double AvgResponseTime { get; set; }
        public double StdDevResponseTime { get; set; }
        public double MinLOIResponseTime { get; set; }
        public double MaxLOIResponseTime { get; set; }
    }
}
