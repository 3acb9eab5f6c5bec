using System;

namespace GarmeRia.AudioRecording.Models
{
    /// <summary>
    /// Meta data about one recorded phone call: who was called, when and for how long, and the
    /// loudness of the recording (its max dB level and the percentage of clipped samples).
    /// </summary>
    public class CallInfo
    {
        public string MobileNumber { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public double DurationSeconds { get; set; }
        public double MaxDb { get; set; }
        public double ClippingPercentage { get; set; }
    }
}
