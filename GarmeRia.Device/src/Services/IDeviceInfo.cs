namespace GarmeRia.Device.Services
{
    /// <summary>
    /// Values are strings. InstallSource may hold LOADED_SIDELOADED or LOADED_UNKNOWN when no store
    /// name applies.
    /// </summary>
    public interface IDeviceInfo
    {
        /// <summary>
        /// Sideload meaning it was loaded by side loading. Been loaded from a USB, storage device without a app store involved.
        /// </summary>
        public const string LOADED_SIDELOADED = "SideLoaded";


        /// <summary>
        /// Cannot determine how this app was loaded
        /// </summary>
        public const string LOADED_UNKNOWN = "Unknown";

        /// <summary>
        /// True when the app is running on an emulator rather than physical hardware.
        /// </summary>
        bool IsEmulator { get; }
        string DeviceData { get; }
        string Fingerprint { get; }

        /// <summary>
        /// Compare against the LOADED_ constants rather than literal strings.
        /// </summary>
        string InstallSource { get; }

        string Language { get; }

        string Manufacturer { get; }

        string Model { get; }

        string Os { get; }

        string OsVersion { get; }

        string Platform { get; }

        string Product { get; }

        string Sdk { get; }

        string SdkId { get; }

        /// <summary>
        /// Hardware serial number of the physical device
        /// </summary>
        string Serial { get; }


        /// <summary>
        /// Time zone identifier reported by the device.
        /// </summary>
        string TimeZoneId { get; }

        /// <summary>
        /// Returns the unique ID for the physical device
        /// </summary>
        string Uuid { get; }
    }
}
