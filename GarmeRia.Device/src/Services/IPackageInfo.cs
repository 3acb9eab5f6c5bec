/*
 * Read-only contract exposing the app's name, build, version and data strings, plus its store
 * name, identifier and link.
 */
namespace GarmeRia.Device.Services
{
    public interface IPackageInfo
    {
        string App { get; }

        string AppBuild { get; }

        string AppData { get; }

        string AppVersion { get; }

        string Store { get; }

        string StoreId { get; }

        string StoreLink { get; }
    }
}
