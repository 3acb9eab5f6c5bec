// Stands in for Xamarin.Essentials.AppInfo: the app is the entry assembly of this process.
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        private static AssemblyName Entry => (Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly).GetName();

        public static string PackageName => Entry.Name;

        public static string Name => Entry.Name;

        public static string VersionString => Entry.Version?.ToString(3) ?? "1.0.0";

        public static string BuildString => (Entry.Version?.Revision ?? 0).ToString();
    }
}
