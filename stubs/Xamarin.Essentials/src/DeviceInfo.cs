// Stands in for Xamarin.Essentials.DeviceInfo: reports this machine (the DMI vendor and product
// names when the system exposes them, the OS version and name).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Xamarin.Essentials
{
    public enum DeviceType
    {
        Unknown,
        Physical,
        Virtual
    }

    public readonly struct DeviceIdiom
    {
        private readonly string _name;

        private DeviceIdiom(string name) => _name = name;

        /// <summary>
        /// Desktop is the only idiom in this stub; Xamarin.Essentials also defines Phone, Tablet,
        /// TV, Watch and Unknown.
        /// </summary>
        public static DeviceIdiom Desktop { get; } = new DeviceIdiom("Desktop");

        public override string ToString() => _name ?? "Unknown";
    }

    public readonly struct DevicePlatform
    {
        private readonly string _name;

        private DevicePlatform(string name) => _name = name;

        public static DevicePlatform Create(string name) => new DevicePlatform(name);

        public override string ToString() => _name ?? "Unknown";
    }

    public static class DeviceInfo
    {
        public static string Model => Dmi("product_name") ?? Environment.MachineName;

        public static string Manufacturer => Dmi("sys_vendor") ?? "Unknown";

        public static Version Version => Environment.OSVersion.Version;

        public static DevicePlatform Platform => DevicePlatform.Create(RuntimeInformation.OSDescription.Split(' ')[0]);

        public static DeviceIdiom Idiom => DeviceIdiom.Desktop;

        /// <summary>
        /// Always Physical here; Xamarin.Essentials reports Virtual on an emulator or simulator.
        /// </summary>
        public static DeviceType DeviceType => DeviceType.Physical;

        private static string Dmi(string name)
        {
            var path = "/sys/class/dmi/id/" + name;
            try
            {
                return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }
    }
}
