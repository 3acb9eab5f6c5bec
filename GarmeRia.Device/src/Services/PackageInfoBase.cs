/*
 * Base package information read from Xamarin.Essentials AppInfo: name with version, build, package
 * name and version. Store defaults to null, and the two store members log a critical message and
 * return null unless a subclass overrides them.
 */
using GarmeRia.Core;
using Xamarin.Essentials;

namespace GarmeRia.Device.Services
{
    public abstract class PackageInfoBase : IPackageInfo
    {
        /// <summary>
        /// Joins the app name and version string with a single space.
        /// </summary>
        public virtual string App => $"{AppInfo.Name} {AppInfo.VersionString}";

        public virtual string AppBuild => AppInfo.BuildString;

        public virtual string AppData => AppInfo.PackageName;

        public virtual string AppVersion => AppInfo.VersionString;

        public virtual string Store => null;

        /// <summary>
        /// Each read logs at critical level, so frequent callers fill the log until this is
        /// overridden.
        /// </summary>
        public virtual string StoreId
        {
            get
            {
                Log.Critical("Store id needs to be customized per App/Os Deliverable");
                return null;
            }
        }

        public virtual string StoreLink
        {
            get
            {
                Log.Critical("StoreLink needs to be customized per App/Os Deliverable");
                return null;
            }
        }
    }
}
