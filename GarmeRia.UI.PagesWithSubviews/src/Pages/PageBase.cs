/*
 * Connects a ContentPage to a PageBaseController held as its BindingContext. Binding the
 * controller hands it the page, and the page's lifecycle, back-button and property-change events
 * are forwarded to it. Every forward is skipped when there is no controller.
 */
using System.ComponentModel;
using GarmeRia.UI.PagesWithSubviews.Controllers;
using Xamarin.Forms;

namespace GarmeRia.UI.PagesWithSubviews.Pages
{
    public abstract class PageBase : ContentPage
    {
        protected PageBaseController _pageController => (BindingContext as PageBaseController);

        public PageBase()
        {
            // Each page property change is reported to the controller by name.
            PropertyChanged += PagePropertyChanged;
        }

        public bool IsBusy
        {
            set
            {
                // Writes go to the controller so the IsBusy binding sees them; with no controller
                // the setter throws.
                if (_pageController != null)
                    _pageController.IsBusy = value;
                else
                    throw new InvalidNavigationException(
                        "As of Xamarin 4.3.0.991221 setting this doesn't do anything. Please use the IsBusy from your PageController. -Sam & Robin");
            }

        }

        void PagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _pageController?.OnPropertyHasChanged(e.PropertyName);
        }
	
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            _pageController?.OnBound(this);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _pageController?.OnAppearing();

			_pageController?.OnShow();
			
        }

        protected override bool OnBackButtonPressed()
        {            
            Core.Log.Info("***** BackButtonPressed *****");

            // The controller decides first; only when it returns false or is missing does the
            // default back handling run.
            var consumed = _pageController?.OnBackButton() ?? false;

            if (!consumed)
            {
                consumed = base.OnBackButtonPressed();
            }

            return consumed;
        }

        public virtual void OnHide() => _pageController?.OnHide();
        public virtual void OnShow() => _pageController?.OnShow();
		
        protected override void OnDisappearing()
        {
            // Hide comes before disappearing, then OnUnload, which by default unloads the
            // controller's view models on every disappearance.
            _pageController?.OnHide();
            _pageController?.OnDisappearing();
            base.OnDisappearing();
            OnUnload();
        }

        protected virtual void OnUnload() => _pageController?.OnUnload();
		
    }
}
