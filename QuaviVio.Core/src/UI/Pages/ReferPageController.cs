/*
 * Builds the refer screen's layout and keeps its back-button state in step. OnLoad asks the view
 * factory for a header, body, footer and loading popup view and places each in its page slot. The
 * body view is kept so that OnBackButton can hand the press to its view model. When the base class
 * reports a change to IsBackAvailable, OnPropertyHasChanged copies the new value into the header
 * and footer view models on the UI thread.
 */
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.ViewModels;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.UI.PagesWithSubviews.Services;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace QuaviVio.Core.UI.Pages
{
    public class ReferPageController : QuaviVioPageControllerBase
    {
        private readonly IViewFactory _viewFactory;
        private readonly IMessagingService _messagingService;
        private readonly QuaviVioService _quaviVioService;

        /// <summary>
        /// Set in OnLoad; until then OnBackButton finds no binding context and only returns true.
        /// </summary>
        private View _bodyView;
        private QuaviVioFooterViewModel _footerViewModel;

        public ReferPageController(IViewFactory viewFactory, IMessagingService messagingService, QuaviVioService quaviVioService) : base(messagingService, viewFactory, quaviVioService)
        {
            _viewFactory = viewFactory ?? throw new System.ArgumentNullException("viewFactory");
            _messagingService = messagingService ?? throw new System.ArgumentNullException("messagingService");
            _quaviVioService = quaviVioService ?? throw new System.ArgumentNullException("quaviVioService");
        }

        public override void OnLoad()
        {
            base.OnLoad();

            //---------------------------------------
            // Load views
            //---------------------------------------

            // Get views
            var headerView = _viewFactory.GetView<QuaviVioHeaderViewModel>(vm =>
            {
                // The header starts with its back button hidden; OnPropertyHasChanged shows it
                // later once IsBackAvailable changes.
                vm.BackButtonAvailable = false;
            });

            // Load view
            LoadSubview(PageSlot.Header, headerView);

            var bodyView = _viewFactory.GetView<ReferHomeViewModel>();

            LoadSubview(PageSlot.Body, bodyView);
            // Kept so OnBackButton can reach the body view model without going through the page's
            // slots.
            _bodyView = bodyView;

            var footerView = _viewFactory.GetView<QuaviVioFooterViewModel>(vm =>
            {
                _footerViewModel = vm;

            });

            // Load view
            LoadSubview(PageSlot.Footer, footerView);

            var viewLoading = _viewFactory.GetView<ViewLoadingViewModel>();
            LoadSubview(PageSlot.Popup, viewLoading);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
        }

        public override bool OnBackButton()
        {
            // Only a body whose binding context derives from the library ViewModelBase gets the
            // press; either way the method returns true.
            var bodyViewModel = _bodyView?.BindingContext as GarmeRia.UI.PagesWithSubviews.ViewModels.ViewModelBase;
            bodyViewModel?.OnBackButton();
            
            return true;
        }

        public override void OnPropertyHasChanged(string propertyName)
        {
            base.OnPropertyHasChanged(propertyName);

            if (propertyName == "IsBackAvailable")
            {
                // The view models are read from the bound page's slots rather than from fields, so
                // nothing happens if the page or a slot isn't bound yet.
                var headerViewModel = this.PageHeaderBodyFooter?.Header?.BindingContext as QuaviVioHeaderViewModel;

                if (headerViewModel != null)
                {
                    // The property is set through RunOnUiThread so any bound controls are updated
                    // on the UI thread.
                    GarmeRia.Device.Extensions.ThreadHelper.RunOnUiThread(() =>
                    {
                        headerViewModel.BackButtonAvailable = this.IsBackAvailable;
                    });
                }

                var footerViewModel = this.PageHeaderBodyFooter?.Footer?.BindingContext as QuaviVioFooterViewModel;

                if (footerViewModel != null)
                {
                    GarmeRia.Device.Extensions.ThreadHelper.RunOnUiThread(() =>
                    {
                        footerViewModel.BackButtonAvailable = this.IsBackAvailable;
                    });
                }
            }
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        public override void OnUnload()
        {
            base.OnUnload();
        }
    }
}
