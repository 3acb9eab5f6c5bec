namespace GarmeRia.Package.Survey.Messaging
{
    /// <summary>
    /// Survey recording action.
    /// </summary>
    public enum SurveyRecordingAction
    {
        Start,
        Stop
    }
}
