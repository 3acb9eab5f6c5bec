/*
 * Supplies Android device and install details to the shared device-info base by reading Build, the
 * secure settings and the package manager. Several values are computed on first access and then
 * cached in fields, so later reads skip the system query. Serial depends on Uuid: when neither
 * build serial source gives a usable value, it takes the Android ID. Uuid caches an empty string
 * when the read fails.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using GarmeRia.Device.Services;
using GarmeRia.Core;

namespace GarmeRia.Device.Android.Services
{
    public class DeviceInfoAndroid : DeviceInfoBase
    {
        private const string ANDROID_PLATFORM = "Android";
        private const string AMAZON_PLATFORM = "amazon-fireos";
        private const string AMAZON_DEVICE = "Amazon";

        private string _installSource;

        /// <summary>
        /// This field is static, so the emulator check runs once per process and is shared by every
        /// instance; the other cached fields are per instance.
        /// </summary>
        private static bool? _isEmulator;
        private string _platform;
        private string _serial;
        private string _uuid;

        
        public override string InstallSource
        {
            get
            {
                // The cache test is null-or-empty, so only a non-empty result is kept.
                // GetInstallSource returns either a fixed label or an installer package name.
                if(string.IsNullOrEmpty(_installSource)){
                    _installSource = GetInstallSource();
                }
                return _installSource;
            }
        }

        public override bool IsEmulator
        {
            get
            {
                if (_isEmulator == null)
                {
                    string fingerprint = Build.Fingerprint;
                    // A fingerprint containing "vbox" or "generic" counts as an emulator. The
                    // match is case-sensitive.
                    _isEmulator = (fingerprint.Contains("vbox") || fingerprint.Contains("generic"));
                }
                return _isEmulator.Value;
            }
        }

        public override string Fingerprint => Build.Fingerprint;

        public override string Platform
        {
            get
            {
                if (_platform == null)
                {
                    // Decided once from the manufacturer; only an exact "Amazon" match gives the
                    // Fire OS label.
                    if (IsAmazonDevice())
                    {
                        _platform = AMAZON_PLATFORM;
                    }
                    else
                    {
                        _platform = ANDROID_PLATFORM;
                    }
                }
                return _platform;
            }
        }

        public override string Product => Build.Product;

        public override string Serial
        {
            get
            {
                if (_serial == null)
                {
                    _serial = Build.Serial;
                    // Build.Serial is tried first. When it is blank, "unknown" or "0", the getter
                    // asks Build.GetSerial instead.
                    if (InvalidSerial(_serial))
                    {
                        try
                        {
                            _serial = Build.GetSerial();
                        }
                        catch (Java.Lang.SecurityException)
                        {
                            // Build.GetSerial raises SecurityException when the app lacks
                            // permission to read the serial. That becomes an empty string here, so
                            // the check below moves on to Uuid.
                            _serial = string.Empty;
                        }
                        catch (Exception ex)
                        {
                            // Other failures are only logged. _serial keeps the rejected
                            // Build.Serial value, which the next check also rejects.
                            Log.Error($"Unexpected error {ex}");
                        }
                    }

                    if (InvalidSerial(_serial))
                    {
                        // Example: Build.Serial "unknown" with GetSerial denied gives "" and then
                        // the Android ID. If Uuid is empty too, Serial is cached as empty and not
                        // retried.
                        _serial = Uuid;
                    }
                }
                return _serial;
            }
        }

        public override string Sdk => Build.VERSION.Sdk;

        public override string SdkId => ((int)global::Android.OS.Build.VERSION.SdkInt).ToString();

        public override string Uuid
        {
            get
            {
                if (_uuid == null)
                {
                    try
                    {
                        var context = Application.Context;
                        // Reads the Android ID from secure settings through the application's
                        // content resolver.
                        _uuid = Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId);
                    }
                    catch (Java.Lang.SecurityException)
                    {
                        // Failures cache an empty string, so a failed read is not repeated on
                        // later accesses.
                        _uuid = string.Empty;
                    }
                    catch (Exception ex)
                    {
                        Log.Error($"Unexpected error {ex}");
                        _uuid = string.Empty;
                    }
                }
                return _uuid;
            }
        }
        private static bool InvalidSerial(string serial)
        {
            // Example: null, "   ", "unknown" and "0" are all rejected; any other text, even "00",
            // is accepted.
            return string.IsNullOrWhiteSpace(serial) ||
                    serial == "unknown" ||
                    serial == "0";
        }

        private bool IsAmazonDevice()
        {
            // String.Equals here is ordinal and case-sensitive, so "amazon" or "AMAZON" would not
            // match.
            if (Build.Manufacturer.Equals(AMAZON_DEVICE))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get the installer source id
        /// </summary>
        /// <returns>The install source.
        /// Unknown if cannot be determined
        /// SideLoaded if the package installer if there is no pacakge installer package
        /// Or package name of app store installed from</returns>
        private string GetInstallSource()
        {
            try
            {
                var packageName = Application.Context.PackageName;
                if (string.IsNullOrEmpty(packageName))
                {
                    return "Unknown";
                }
                // A null installer name is reported as "SideLoaded". Any exception thrown above
                // ends as "Unknown" after logging.
                return GetInstallerSource(packageName) ?? "SideLoaded";
            }
            catch (Exception e)
            {
                GarmeRia.Core.Log.Error($"Unable to get the install package name", e);
                return "Unknown";
            }
        }

        private string GetInstallerSource(string packageName)
        {
            // API 33 and later use GetInstallSourceInfo and read its installing package; older
            // levels use GetInstallerPackageName.
            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 33)
            {
                InstallSourceInfo data = Application.Context.PackageManager.GetInstallSourceInfo(packageName);
                return data.InstallingPackageName;
            }
            else
            {
                var installPackageNameObsolete = Application.Context.PackageManager.GetInstallerPackageName(packageName);
                // On the older path a null installer name becomes "SideLoaded" here, before the
                // caller's own null check.
                return installPackageNameObsolete ?? "SideLoaded";
            }
        }
    }
}
