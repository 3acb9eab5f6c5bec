/*
 * Global holder for the platform helper; SetUp must run before file-reading nodes or a refresh use
 * it, since until then the property is null.
 */
using GarmeRia.Mobile.Web.Services;

namespace GarmeRia.Mobile.Web
{
    public static class GarmeRiaWeb
    {
        public static IWebOsHelper WebOsHelper { get; private set; }

        public static void SetUp(IWebOsHelper osHelper)
        {
            WebOsHelper = osHelper;
        }
    }
}
