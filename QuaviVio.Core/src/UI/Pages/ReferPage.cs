/*
 * Refer page shell; its constructor takes the background color from app configuration.
 */
using GarmeRia.UI.PagesWithSubviews.Pages;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Pages
{
	public class ReferPage : HeaderBodyFooterPage
	{
        public ReferPage()
        {
            BackgroundColor = AppConfig.GetBackgroundColor();
        }
    }
}
