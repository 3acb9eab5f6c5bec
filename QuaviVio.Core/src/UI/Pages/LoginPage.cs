/*
 * Login page shell whose constructor takes its background color from app configuration.
 */
using GarmeRia.UI.PagesWithSubviews.Pages;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Pages
{
	public class LoginPage : HeaderBodyFooterPage
	{
		public LoginPage()
		{
            BackgroundColor = AppConfig.GetBackgroundColor();
        }
	}
}
