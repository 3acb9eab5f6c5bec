using GarmeRia.UI.Common.ViewModels;
using GarmeRia.UI.PagesWithSubviews.Controllers;
using GarmeRia.UI.PagesWithSubviews.Pages;
using Xamarin.Forms;

namespace GarmeRia.UI.PagesWithSubviews.ViewModels
{
	/// <summary>
	/// <see cref="ViewModelBase"/> are the base class for any view model in this framework.
	/// It is optional to use, but provides general properties to access all parts of the framework
	/// </summary>
	public class ViewModelBase : NotifyBase
	{
		/// <summary>
		/// Gets the <see cref="PageBase"/> this <see cref="ViewModelBase"/> is loaded into.
		/// This page will not be available to the <see cref="ViewModelBase"/> until after
		/// after the <see cref="OnLoad(PageBase)"/> is called.
		/// It is a best practice to access the page after <see cref="OnAppearing"/> and before
		/// <see cref="OnDisappearing"/>
		/// </summary>
		/// <value>The page.</value>
		public PageBase Page { get; private set; }

		/// <summary>
		/// Gets the controller, which has the major functional parts of the <see cref="ViewModelBase"/>.
		/// This includes but is not limited to handling loading/unloading, shutdown, wake up
		/// </summary>
		/// <value>The page controller.</value>
		public PageBaseController PageController => (Page as BindableObject)?.BindingContext as PageBaseController;

		/// <summary>
		/// Setting this value will show/hide the loading wheel
		/// </summary>
		/// <value><c>true</c> if is busy; otherwise, <c>false</c>.</value>
		public bool IsBusy
		{
			// Reads false when no page or controller is attached yet, for example before OnLoad.
			get { return PageController?.IsBusy ?? false; }
			set
			{
				// Without a controller the value is dropped and no change notification is raised,
				// so setting IsBusy before OnLoad has no effect.
				if ((PageController != null) && (PageController.IsBusy != value))
				{
					PageController.IsBusy = value;
					// Notification fires only on a real change, which keeps bindings from looping
					// when a value is set back to itself.
					NotifyWatchers();
				}
			}
		}

		/// <summary>
		/// Setting this value will hide or show the back button
		/// </summary>
		/// <value><c>true</c> if is back available; otherwise, <c>false</c>.</value>
		public bool IsBackAvailable
		{
			// Write-only property that, like IsBusy, is ignored until a page with a controller is
			// attached.
			set
			{
				if ((PageController != null) && (PageController.IsBackAvailable != value))
				{
					PageController.IsBackAvailable = value;
					NotifyWatchers();
				}
			}
		}

		/// <summary>
		/// Called when the ViewModel is combined with its partner view
		/// </summary>
		/// <param name="page">The PageBase object this ViewModel has been combined with</param>
		public virtual void OnLoad(PageBase page)
		{
			// Page stays null until this runs, so PageController and IsBusy read as null and false
			// before load. Overrides should call the base method.
			Page = page;
		}

		/// <summary>
		/// Called right before the associated view is added to the visual tree renderer
		/// </summary>
		public virtual void OnAppearing()
		{
			//placeholder for overrides
		}

		/// <summary>
		/// Called when the hardware back button is pressed.  Only Android has a hardware back button.
		/// Other OSs will never call this method
		/// </summary>
		/// <returns>true if the OS should handle a backwards navigation; otherwise false</returns>
		public virtual bool OnBackButton()
		{
			// The default of false leaves back handling to the caller rather than to the OS.
			return false;
		}

		/// <summary>
		/// Similar, to OnDisappearing, but this method is called if another <see cref="ViewModelBase"/> covers 100% view
		/// of this instance's associated view.  Exiting the room would warrent that your page had a right to stop work, be it
		/// loops or the like.
		/// </summary>
		public virtual void OnHide()
		{
			//placeholder for overrides
		}

		/// <summary>
		/// Called when the page is no longer covered, and now visually the next active Ui Presenter
		/// </summary>
		public virtual void OnShow()
		{
			//placeholder for overrides
		}

		/// <summary>
		/// Called right before the associated view is removed from the visual tree renderer
		/// </summary>
		public virtual void OnDisappearing()
		{
			//placeholder for overrides
		}

		/// <summary>
		/// Called when the page has been unloaded.  This has no meaning in .Net and serves only as
		/// a convenience for other purposes
		/// </summary>
		public virtual void OnUnload()
		{
			//placeholder for overrides
		}
	}
}
