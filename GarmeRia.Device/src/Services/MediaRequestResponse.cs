namespace GarmeRia.Device.Services
{
    /// <summary>
    /// The status of an Async method as completed
    /// </summary>
    public enum MediaRequestResponse
    {
        /// <summary>
        /// Only Success means the accompanying bytes are usable.
        /// </summary>
        Success = 0,

        NotSupported = 1,

        PermissionDenied = 2,

        /// <summary>
        /// The request finished but returned nothing, such as when the user cancels.
        /// </summary>
        NoData = 3,
        NotEnoughSpace = 4,
        UnknownError = 5,
    }
}
