/*
 * String names of question types, each constant equal to its own member name.
 */
namespace GarmeRia.Package.Survey.Models
{
    public static class QuestionTypes
    {
        public const string MobileNumber = "MobileNumber";
        public const string MediaCollection = "MediaCollection";
        public const string StartRecording = "StartRecording";
        public const string VideoCollection = "VideoCollection";
    }
}
