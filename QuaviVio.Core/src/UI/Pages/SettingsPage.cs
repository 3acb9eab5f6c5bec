/*
 * Settings page whose only setup beyond its header-body-footer base is taking its background
 * colour from the app configuration.
 */
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.ViewModels;
using GarmeRia.Core.Models;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Pages
{
    public class SettingsPage : GarmeRia.UI.PagesWithSubviews.Pages.HeaderBodyFooterPage
    {
        public SettingsPage()
        {
            BackgroundColor = AppConfig.GetBackgroundColor();
        }
    }
}
