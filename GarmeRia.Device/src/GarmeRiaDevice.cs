/*
 * Holds the Android and iOS platform name constants and an empty Init hook.
 */
namespace GarmeRia.Device
{
    public static class GarmeRiaDevice
    {
        public const string Android = "Android";
        public const string iOS = "iOS";

        public static void Init()
        {
        }
    }
}
