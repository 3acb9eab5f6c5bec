using GarmeRia.InversionOfControl.Common;
using GarmeRia.UI.PagesWithSubviews.Pages;
using Xamarin.Forms;

[assembly: LinkerSafe]

namespace GarmeRia.UI.PagesWithSubviews
{
	public abstract class ApplicationPaged : Application
	{
	    /// <summary>
	    /// Create any dependency injection here <see cref="ILoad"/>
	    /// This method will be injected with all <see cref="ILoad"/> classes in reverse order by load order
	    /// </summary>
		public abstract void InitializeApplication(params ILoad[] loadItems);

		/// <summary>
		/// Handles loading a page that is dependent
		/// on the <see cref="GarmeRia.UI.PagesWithSubviews.Controllers.PageBaseController"/>
		/// </summary>
		/// <param name="page">The <see cref="PageBase"/> that is to be loaded</param>
		/// <returns>The <see cref="GarmeRia.UI.PagesWithSubviews.Pages.PageBase"/> that was created</returns>
		public Page LoadPage(PageBase page)
		{
			// A page that is already the MainPage is not loaded a second time, so its controller's
			// OnLoad runs only when switching to a different page.
			if (MainPage as PageBase != page)
			{
				// Pages whose binding context is not a PageBaseController are returned unchanged
				// without any load call.
				if (page.BindingContext is GarmeRia.UI.PagesWithSubviews.Controllers.PageBaseController pageBaseController)
				{
					pageBaseController.OnLoad();
				}
			}

			// The page is returned but not assigned to MainPage; the caller decides where it goes.
			return page;
		}
	}
}
