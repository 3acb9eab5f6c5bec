/*
 * Package hooks for initialization, IoC library registration and view registration; all three
 * bodies are empty, so calling them has no effect.
 */
using GarmeRia.InversionOfControl.Common;
using GarmeRia.UI.PagesWithSubviews.Services;

namespace GarmeRia.Package.CommunityPolls
{
    public static class GarmeRiaPackageCommunityPolls
    {
        public static void Init()
        {
        }

        public static void RegisterPackageLibraries(IInversionOfControl ioc)
        {

        }

        public static void RegisterPackageViews(IViewFactory viewFactory)
        {

        }
    }
}
