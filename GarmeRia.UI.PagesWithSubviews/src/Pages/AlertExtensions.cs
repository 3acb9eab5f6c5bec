/*
 * Extension methods test for, show and hide an alert view on a page, and handle only BodyPage and
 * HeaderBodyFooterPage. When the page's binding context is the matching controller, showing and
 * hiding go through that controller's subview at the Alert frame number. Without such a
 * controller, showing sets the page's Alert property directly. Hiding always clears Alert as well.
 */
using Xamarin.Forms;
using GarmeRia.Core;
using GarmeRia.UI.PagesWithSubviews.Controllers;
using GarmeRia.Device.Extensions;

namespace GarmeRia.UI.PagesWithSubviews.Pages
{
	public static class AlertExtensions
	{
		public static bool HasAlert(this PageBase page)
		{
			if (page is BodyPage bodyPage)
			{
				return bodyPage.Alert != null;
			}
			else if (page is HeaderBodyFooterPage headerPage)
			{
				return headerPage.Alert != null;
			}

			// Any other PageBase subtype counts as having no alert.
			return false;
		}

		public static void HideAlert(this PageBase page)
		{
			if (page is BodyPage bodyPage)
			{
				// Subview removal and the Alert reset run together in one UI-thread callback,
				// controller first.
				ThreadHelper.RunOnUiThread(() =>
					{
						if (bodyPage.BindingContext is BodyPageController pageController)
						{
							pageController.RemoveSubview((int)BodyPage.Frames.Alert);
						}

						bodyPage.Alert = null;
					});

				return;
			}
			else if (page is HeaderBodyFooterPage hbfPage)
			{
				ThreadHelper.RunOnUiThread(() =>
					{
						if (hbfPage.BindingContext is HeaderBodyFooterPageController pageController)
						{
							pageController.RemoveSubview((int)BodyPage.Frames.Alert);
						}

						hbfPage.Alert = null;
					});
				return;
			}
		}

		public static void ShowCustomAlert(this PageBase page, View dialogView)
		{
			if (page is BodyPage bodyPage)
			{
				if (bodyPage.BindingContext is BodyPageController pageController)
				{
					pageController.LoadSubview((int)BodyPage.Frames.Alert, dialogView);
				}
				else
				{
					bodyPage.Alert = dialogView;
				}
				return;
			}
			else if (page is HeaderBodyFooterPage hbfPage)
			{
				if (hbfPage.BindingContext is HeaderBodyFooterPageController pageController)
				{
					pageController.LoadSubview((int)BodyPage.Frames.Alert, dialogView);
				}
				else
				{
					hbfPage.Alert = dialogView;
				}
				return;
			}

			// Other page types are only logged, and nothing is shown.
			Log.Critical("Unable to show an error dialog for this type of PageBase");
		}
	}
}
