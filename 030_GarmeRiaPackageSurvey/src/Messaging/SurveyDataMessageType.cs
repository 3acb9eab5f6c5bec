namespace GarmeRia.Package.Survey.Messaging
{
    public enum SurveyDataMessageType
    {
        /// <summary>
        /// The only message type. Its value 0 is also the default.
        /// </summary>
        CachLoaded = 0
    }
}
