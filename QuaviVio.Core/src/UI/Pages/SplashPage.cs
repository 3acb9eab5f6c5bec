/*
 * Splash body page whose constructor sets a fixed hex background colour instead of the configured
 * one.
 */
using GarmeRia.Core.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Pages
{
    public class SplashPage : GarmeRia.UI.PagesWithSubviews.Pages.BodyPage
    {
        public SplashPage()
        {
            BackgroundColor = Color.FromHex("B1DCEB");
        }
    }
}
