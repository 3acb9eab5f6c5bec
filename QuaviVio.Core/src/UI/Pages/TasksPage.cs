/*
 * Tasks page that only sets its background colour from the app configuration.
 */
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Pages
{
    public class TasksPage : GarmeRia.UI.PagesWithSubviews.Pages.HeaderBodyFooterPage
    {
        public TasksPage()
        {
            BackgroundColor = AppConfig.GetBackgroundColor();
        }
    }
}
