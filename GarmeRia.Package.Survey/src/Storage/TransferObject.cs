/*
 * Kinds of transferred object, each with an explicit number; Unknown is 0 and so is the default.
 */
namespace GarmeRia.Package.Survey.Storage
{
    public enum TransferObject
    {
        Unknown = 0,
        SurveyContext = 1,
        SurveyResponse = 2,
        SurveyMedia = 3,
        SurveyBackup = 4,
        CallRecording = 5,
        CallRecordingInfo = 6

    }
}
