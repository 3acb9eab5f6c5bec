/*
 * Supplies default device and locale details from Xamarin.Essentials, Xamarin.Forms and the
 * current culture, and leaves the platform-specific identifiers abstract for each platform
 * subclass. Subclasses can return Unimplemented for values their platform cannot provide.
 */
using System;
using System.Globalization;
using GarmeRia.Core;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarmeRia.Device.Services
{
    public abstract class DeviceInfoBase : IDeviceInfo
    {
        public abstract string Fingerprint { get; }
        public abstract string InstallSource { get; }
        public abstract string Product { get; }
        public abstract string Serial { get; }
        public abstract string Sdk { get; }
        public abstract string SdkId { get; }
        public abstract string Uuid { get; }
        /// <summary>
        /// Reports an emulator only when Essentials classifies the device type as virtual;
        /// subclasses may override with their own checks.
        /// </summary>
        public virtual bool IsEmulator => DeviceInfo.DeviceType == DeviceType.Virtual;

        /// <summary>
        /// Joins the upper-cased Manufacturer, the model, the idiom and the device type with single
        /// spaces.
        /// </summary>
        public virtual string DeviceData =>
            $"{Manufacturer} {Model} {DeviceInfo.Idiom} {DeviceInfo.DeviceType}";

        public virtual string Language => CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

        public virtual string Manufacturer => DeviceInfo.Manufacturer.ToUpper();

        public virtual string Model => DeviceInfo.Model;

        public virtual string Os => Xamarin.Forms.Device.RuntimePlatform;

        public virtual string OsVersion => DeviceInfo.Version.ToString();

        public virtual string Platform => $"{DeviceInfo.Platform}";

        public virtual string TimeZoneId => TimeZoneInfo.Local.Id;

        /// <summary>
        /// Logs a warning naming the item and returns the given fallback, or "n/a" when none is
        /// passed, so a subclass property can return it directly.
        /// </summary>
        protected string Unimplemented(string item, string noAnsResp = null)
        {
            Log.Warning($"{item} type not implemented");
            return noAnsResp ?? "n/a";
        }
    }
}
