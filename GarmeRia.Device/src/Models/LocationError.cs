namespace GarmeRia.Device.Models
{
    /// <summary>
    /// Success is 0, so a default or unset value reads as success. Every other value is a failure
    /// that callers branch on.
    /// </summary>
    public enum LocationError
    {
        /// <summary>
        /// Location retrieving was a success
        /// </summary>
        Success = 0,
        /// <summary>
        /// Location retrieving has been canceled
        /// </summary>
        Cancelled = 1,
        /// <summary>
        /// Location data in the cache is not accurate enough to be presented
        /// as we are still retrieving new location data
        /// </summary>
        LoadingException = 2,
        /// <summary>
        /// We not running on anything, like an IoT etc
        /// </summary>
        NotSupported = 3,
        /// <summary>
        /// The location service is not enaabled on the phone
        /// </summary>
        HansetLocationServiceOff = 4,
        /// <summary>
        /// Location permission was not set
        /// </summary>
        PermissionNotSet = 5,
        /// <summary>
        /// In iOS this means the user has disabled location updates in general settings for GarmeRia, has disabled location for all apps, or has set the location to just not be done on start. However if the user can change these settings then this can be resolved and tried again
        /// </summary>
        AppServiceNotEnabled = 6,
        /// <summary>
        /// An exception occurred during the location retrieval
        /// </summary>
        RetrievingException = 7,
        /// <summary>
        /// Location retrieving timed out
        /// </summary>
        TimeOut = 8
    }
}
