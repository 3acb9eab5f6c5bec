namespace GarmeRia.Package.Survey.Messaging
{
    public enum SurveyDataMessageType
    {
        /// <summary>
        /// Its value 0 is also the default.
        /// </summary>
        CachLoaded = 0,
        Changed,
        SurveyChange,
        SurveyDataSyncComplete,
        Update
    }
}
