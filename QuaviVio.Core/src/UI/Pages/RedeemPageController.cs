/*
 * Controls the redeem page. OnLoad fills the header, body, footer and busy slots and keeps the
 * RedeemHomeViewModel body view in _bodyView. That stored view is the target for back handling and
 * for RefreshPageDataAsync, which awaits the base hook and then the view model's AutoRefresh. Deep
 * links pass straight through unless the page has an alert up; then a redirect warning is shown
 * and the link is processed again only if the user accepts.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.ViewModels;
using Xamarin.Forms;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.UI.PagesWithSubviews.Controllers;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;

namespace QuaviVio.Core.UI.Pages
{
    public class RedeemPageController : QuaviVioPageControllerBase
	{
		private readonly IViewFactory _viewFactory;
		private readonly IMessagingService _messagingService;
		private readonly IRestService _restService;
		private readonly INetworkSettings _networkSettings;
        private readonly QuaviVioService _geoService;

        /// <summary>
        /// Assigned only in OnLoad, so back handling and refresh always address the home view,
        /// whatever body is currently displayed.
        /// </summary>
        private View _bodyView;

		public RedeemPageController(
			IViewFactory viewFactory, 
			IMessagingService messagingService, 
			QuaviVioService quaviVioService,
			IRestService restService, 
			INetworkSettings networkSettings)
            : base(messagingService, viewFactory, quaviVioService)
		{ 		
			_viewFactory = viewFactory ?? throw new System.ArgumentNullException(nameof(viewFactory));
			_messagingService = messagingService ?? throw new System.ArgumentNullException(nameof(messagingService));
			_restService = restService ?? throw new System.ArgumentNullException(nameof(restService));
			_networkSettings = networkSettings ?? throw new System.ArgumentNullException(nameof(networkSettings));
            _geoService = quaviVioService ?? throw new System.ArgumentNullException(nameof(quaviVioService));
        }

        public override void OnLoad()
		{
            base.OnLoad();

            // SUBVIEWS
            //Header
            var headerView = _viewFactory.GetView<QuaviVioHeaderViewModel>(vm => vm.BackButtonAvailable = false);
            LoadSubview(SubviewIndex.Header, headerView);

            // Body
            var startView = _viewFactory.GetView<RedeemHomeViewModel>();
            LoadSubview(SubviewIndex.Contents1, startView);
            _bodyView = startView;

            // Footer
            var footerView = _viewFactory.GetView<QuaviVioFooterViewModel>();
            LoadSubview(SubviewIndex.Footer, footerView);

            // Busy Overlay
            var busyView = _viewFactory.GetView<ViewLoadingViewModel>();
            LoadSubview(SubviewIndex.Busy, busyView);
		}

        public override void OnAppearing()
        {
            base.OnAppearing();
        }

		/// <summary>
		/// Passes back to the home view model but ignores its result and always returns true, so
		/// base back handling never runs from this page.
		/// </summary>
		public override bool OnBackButton()
		{
            var bodyVm = _bodyView?.BindingContext as ViewModelBase;
            if (bodyVm != null)
            {
                bodyVm.OnBackButton();
            }
            return true;
        }

		/// <summary>
		/// Same header and footer BackButtonAvailable update as the base, repeated on the UI
		/// thread; any other view model type is skipped.
		/// </summary>
		public override void OnPropertyHasChanged(string propertyName)
		{
			base.OnPropertyHasChanged(propertyName);
		   
			if (propertyName == nameof(IsBackAvailable))
			{
				var headerViewModel = PageHeaderBodyFooter?.Header?.BindingContext as QuaviVioHeaderViewModel;
				if (headerViewModel != null)
				{
					ThreadHelper.RunOnUiThread(()=>
					{
						headerViewModel.BackButtonAvailable = IsBackAvailable;
					});
				}

				var footerViewModel = PageHeaderBodyFooter?.Footer?.BindingContext as QuaviVioFooterViewModel;
				if (footerViewModel != null)
				{
					ThreadHelper.RunOnUiThread(()=>
					{
						footerViewModel.BackButtonAvailable = IsBackAvailable;
					});
				}
			}
		}

        /// <summary>
        /// Skips AutoRefresh when _bodyView is null or not bound to a RedeemHomeViewModel, for
        /// example before OnLoad has run.
        /// </summary>
        public override async Task RefreshPageDataAsync()
        {
            Log.Info("RedeemPageController.RefreshPageDataAsync");
            await base.RefreshPageDataAsync();
            var thisViewModel = _bodyView?.BindingContext as RedeemHomeViewModel;
            if (thisViewModel != null)
            {
                await thisViewModel.AutoRefresh();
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

        /// <summary>
        /// Returns true to let the link proceed when no body view model is bound or no alert is
        /// showing. With an alert present, it returns false to hold the link and shows the redirect
        /// warning. On Yes it calls PocessDeepLink with the same route and info, off the UI thread.
        /// </summary>
        public override Task<bool> PerformDeepLinkAsync(string navRoute, IDictionary<string, string> info)
        {
            if (PageHeaderBodyFooter.Body.BindingContext == null)
            {
                return Task.FromResult(true);
            }
            var bodyViewModel = PageHeaderBodyFooter.Body.BindingContext.GetType();
            var pageBase = PageBase;
            if (pageBase.HasAlert())
            {
                ShowGenericRedirectWarning(() =>
                {
                    QuaviVioApp.PocessDeepLink(_messagingService, navRoute, info);
                });
                return Task.FromResult(false);
            }
            return Task.FromResult(true);
        }
    }
}
