/*
 * Drives the login page. On load it fills the header, body, footer and busy slots with views from
 * the view factory. It then answers ChangeLoginViewMessage and LoginInAppUrl messages by building
 * the matching view and sending a NavActionMessage on the main thread, whose base handler sets the
 * back, close and navigation flags. LoginUserData carries the form values from screen to screen
 * through those messages and view models. The subscriptions made in OnLoad are removed in
 * OnUnload, so the two must stay paired.
 */
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.ViewModels;
using Xamarin.Forms;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.UI.PagesWithSubviews.Controllers;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;

namespace QuaviVio.Core.UI.Pages
{
    /// <summary>
    /// Mutable holder for what the user enters across the phone, register, confirm and reset
    /// screens; it travels in ChangeLoginViewMessage and is assigned to each new view model's
    /// LoginData.
    /// </summary>
    public class LoginUserData
	{
        public string FullPhoneNumber { get; set; }
        public GarmeRia.Core.Models.CountryCodeInfo CountryCodeInfo { get; set; }
        public string PhoneEntered { get; set; }
        public string Password { get; set; }
        public string PasswordConfirm { get; set; }
		public bool TermsAccpeted { get; set; }
		public bool AgeConfirmed { get; set; }
		public bool ReferredByAFriend { get; set; }
        public string ReferredCode { get; set; }
        public int CarrierId { get; set; }
        public string CarrierName { get; set; }

		/// <summary>
		/// Whenever a user uses back button without logging in, we will be clearing the data values in this object.
		/// </summary>
        public void ClearData()
        {
            FullPhoneNumber = null;
            CountryCodeInfo = null;
            PhoneEntered = null;
            Password = null;
            PasswordConfirm = null;
        }
    }

	public class LoginPageController : QuaviVioPageControllerBase
	{
        private readonly IViewFactory _viewFactory;
        private readonly IMessagingService _messagingService;
        private readonly QuaviVioService _quaviVioService;

        /// <summary>
        /// Read only inside the initializer that OnLoad passes to GetView for the start view, so it
        /// has to be set before the page loads to take effect.
        /// </summary>
        public bool CheckUpdatePrompt { get; set; }

        /// <summary>
        /// Keeps its own references to the same services it hands to the base constructor, and
        /// throws ArgumentNullException if any of them is null.
        /// </summary>
        public LoginPageController(IViewFactory viewFactory, IMessagingService messagingService, QuaviVioService quaviVioService)
            :base(messagingService, viewFactory, quaviVioService)
		{
			_viewFactory = viewFactory ?? throw new System.ArgumentNullException(nameof(viewFactory));
			_messagingService = messagingService ?? throw new System.ArgumentNullException(nameof(messagingService));
			_quaviVioService = quaviVioService ?? throw new System.ArgumentNullException(nameof(quaviVioService));
        }

		public override void OnLoad()
		{
            base.OnLoad();


            // These handlers follow the OnLoad/OnUnload lifetime, unlike the base NavActionMessage
            // subscription, which follows OnAppearing/OnDisappearing.
            _messagingService.Subscribe<ChangeLoginViewMessage>(this, ChangeViewHandler);
            _messagingService.Subscribe<LoginInAppUrl>(this, NavigationUrlHandler);


            // SUBVIEWS
            // Remember to add corresponding SubviewIndex Enum in Proper Order of visual appearance
            //Header
            var headerView = _viewFactory.GetView<QuaviVioHeaderViewModel>(vm => 
            {
					// The initial back visibility comes from IsBackAvailable, and
					// OnPropertyHasChanged updates it later when that property changes.
					vm.BackButtonAvailable = IsBackAvailable;

                // Close works only when the current body implements ISettingsViewModel: it asks
                // that view model for the view key it came from and navigates back there with its
                // LoginData and back hidden. Any other body just logs a critical message and stays
                // put.
                vm.CloseCommand = new Command(()=>
                {
                    var viewModel = Body?.BindingContext as ISettingsViewModel;
                    if (viewModel != null)
                    {
                        var viewKey = viewModel.GetSourceViewKey();
                        _messagingService.Send( new ChangeLoginViewMessage(viewKey, viewModel.LoginData) { ShowBack = false }, MessagingThread.MainThread);
                    }
                    else
                    {
                        Log.Critical("Close is not intentded the current viewModel");
                    }
                });
            });
            LoadSubview(SubviewIndex.Header, headerView);

			// Body
            var startView = _viewFactory.GetView<LoginStartViewModel>(vm => vm.ShowUpdatePrompt = CheckUpdatePrompt);
            LoadSubview(SubviewIndex.Contents1, startView);

            // Footer
            var footerView = _viewFactory.GetView<QuaviVioFooterLoginViewModel>();
            LoadSubview(SubviewIndex.Footer, footerView);

            // Busy Overlay
            var busyView = _viewFactory.GetView<ViewLoadingViewModel>();
            LoadSubview(SubviewIndex.Busy, busyView);
        }

        /// <summary>
        /// The body view model gets the first chance to handle back. The base runs only if the body
        /// returns false or no ViewModelBase is bound, and the result is true if either one handled
        /// it.
        /// </summary>
        public override bool OnBackButton()
        { 
            var retval = false;
            
            var bodyVm = Body?.BindingContext as ViewModelBase;
            if (bodyVm != null)
            { 
                retval = bodyVm.OnBackButton();
            }

            if (!retval)
            {
                retval = base.OnBackButton();
            }

            return retval;
        }

        /// <summary>
        /// After the base update, sets BackButtonAvailable again on the header and footer view
        /// models through the UI thread. A missing header or footer, or one bound to another view
        /// model type, is skipped.
        /// </summary>
        public override void OnPropertyHasChanged(string propertyName)
        {
            base.OnPropertyHasChanged(propertyName);

            if (propertyName == nameof(IsBackAvailable))
            {
                var headerViewModel = PageHeaderBodyFooter?.Header?.BindingContext as QuaviVioHeaderViewModel;
                if (headerViewModel != null)
                {
                    ThreadHelper.RunOnUiThread(() =>
                    {
                        headerViewModel.BackButtonAvailable = IsBackAvailable;
                    });
                }

                var footerViewModel = PageHeaderBodyFooter?.Footer?.BindingContext as QuaviVioFooterViewModel;
                if (footerViewModel != null)
                {
                    ThreadHelper.RunOnUiThread(() =>
                    {
                        footerViewModel.BackButtonAvailable = IsBackAvailable;
                    });
                }
            }
        }

        /// <summary>
        /// Drops the two subscriptions made in OnLoad, so change-view and URL messages no longer
        /// reach this controller after unload.
        /// </summary>
        public override void OnUnload()
        {
            base.OnUnload();

            _messagingService.Unsubscribe<ChangeLoginViewMessage>(this);
            _messagingService.Unsubscribe<LoginInAppUrl>(this);
        }


        /// <summary>
        /// Maps the message's ViewKey to a newly built view, hands it the login data and requests
        /// navigation. IsBusy is raised for the whole switch and cleared in finally even if
        /// building a view throws; unlike NavigationUrlHandler, it does not check IsBusy first.
        /// </summary>
        private void ChangeViewHandler(IMessagingService msgService, ChangeLoginViewMessage msg)
        {
            try
            {
                IsBusy = true;

                View nextPageView = null;
                bool removePrevView = false;
                bool showBack = false;

                // Login, Register, RegisterConfirm, ResetPassword and LoginStart keep the previous
                // view and hide back, taking LoginData from the message. Settings and
                // ChangeLanguage remove the previous view and show back.
                switch (msg.ViewKey)
                {
                    case ViewKey.Login:
                        nextPageView = _viewFactory.GetView<LoginPhoneViewModel>(vm => vm.LoginData = msg.LoginData);
                        removePrevView = false;
                        showBack = false;
                        break;
                    case ViewKey.Register:
                        nextPageView = _viewFactory.GetView<LoginRegisterViewModel>(vm => vm.LoginData = msg.LoginData);
                        removePrevView = false;
                        showBack = false;
                        break;
                    case ViewKey.RegisterConfirm:
                        nextPageView = _viewFactory.GetView<LoginRegisterConfirmViewModel>((vm) => vm.LoginData = msg.LoginData);
                        removePrevView = false;
                        showBack = false;
                        break;
                    case ViewKey.ResetPassword:
                        nextPageView = _viewFactory.GetView<LoginResetPasswordViewModel>((vm) => vm.LoginData = msg.LoginData);
                        removePrevView = false;
                        showBack = false;
                        break;
                    case ViewKey.LoginStart:
                        nextPageView = _viewFactory.GetView<LoginStartViewModel>((vm) => vm.LoginData = msg.LoginData);
                        removePrevView = false;
                        showBack = false;
                        break;
                    case ViewKey.ChangeLanguage:
                        nextPageView = _viewFactory.GetView<SettingsChangeLanguageViewModel>((vm) =>
                        {
                            LoginUserData loginData = null;
                            // For settings screens the login data is taken from the body currently
                            // shown, not from the message. It stays null when that body is not
                            // ILoginViewModelData.
                            if (PageHeaderBodyFooter?.Body?.BindingContext is ILoginViewModelData)
                            {
                                loginData = (PageHeaderBodyFooter?.Body?.BindingContext as ILoginViewModelData).LoginData;
                            }
                            // Source is the type of the body being left, or null when no body or
                            // binding context exists.
                            vm.Source = PageHeaderBodyFooter?.Body?.BindingContext?.GetType();
                            vm.AccessLevel = SettingsAccessLevel.Limited;
                            vm.LoginData = loginData;
                        });
                        removePrevView = true;
                        showBack = true;
                        break;
                    case ViewKey.Settings:
                        nextPageView = _viewFactory.GetView<SettingsHomeViewModel>((vm) =>
                        {
                            LoginUserData loginData = null;
                            if (PageHeaderBodyFooter?.Body?.BindingContext is ILoginViewModelData)
                            {
                                loginData = (PageHeaderBodyFooter?.Body?.BindingContext as ILoginViewModelData).LoginData;
                            }
                            vm.Source = PageHeaderBodyFooter?.Body?.BindingContext?.GetType();
                            vm.AccessLevel = SettingsAccessLevel.Limited;
                            vm.LoginData = loginData;
                        });
                        removePrevView = true;
                        showBack = true;
                        break;

                    // An unhandled key leaves nextPageView null, so no navigation message is sent
                    // and only the critical log records it.
                    default:
                        nextPageView = null;
                        Log.Critical("View " + msg.ViewKey.ToString() + " is not an implemented view.");
                        break;
                }

                // Navigation is requested by message rather than done here; the base
                // NavActionMessageHandler then applies removePrevView and showBack to the header
                // and footer.
                if (nextPageView != null)
                {
                    _messagingService.Send(
                        new NavActionMessage(nextPageView, removePrevView, showBack),
                        MessagingThread.MainThread);
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

		/// <summary>
		/// Opens an in-app URL view with the message's URL and back action, replacing the previous
		/// view and hiding back. A message arriving while IsBusy is true is dropped without
		/// navigating.
		/// </summary>
		private void NavigationUrlHandler(IMessagingService messagingService, LoginInAppUrl msg)
		{
            if (IsBusy)
            {
                return;
            }
            
            try
            {
				IsBusy = true;
                var view = _viewFactory.GetView<LoginUrlViewModel>(vm => 
				{ 
					vm.Url = msg.Url;
					vm.OnBackAction = msg.OnBackAction;
				});
				bool removePrevView = true;
				bool showBack = false;

                _messagingService.Send(
                    new NavActionMessage(view, removePrevView, showBack),
                    MessagingThread.MainThread);
            }
            finally
            {
                IsBusy = false;
            }
		}
    }
}
