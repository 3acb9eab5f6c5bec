/*
 * Adds the Authentication class to the given container through RegisterType, passing true as the
 * flag.
 */
using GarmeRia.InversionOfControl.Common;

namespace GarmeRia.Package.Authentication
{
    public static class GarmeRiaPackageAuthentication
    {
        public static void RegisterPackageLibraries(IInversionOfControl ioc)
        {
            ioc.RegisterType<Authentication>(true);
        }
    }
}
