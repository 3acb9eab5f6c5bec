/*
 * Hosts the settings screen and decides how deep links behave while settings are shown. OnLoad
 * fills the header, body, footer and loading popup slots, and starts the body as a
 * SettingsHomeViewModel at full access. The header's close command rebuilds that home view,
 * carrying over source, access level and login data from whichever settings view is showing. Back
 * presses go to the body view model, and IsBackAvailable changes are mirrored into header and
 * footer on the UI thread. PerformDeepLinkAsync puts a warning in front of a deep link while one
 * of three contact views is open.
 */
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.ViewModels;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Pages
{
    /// <summary>
    /// Bundles the phone number and password values entered while changing the mobile number;
    /// ClearData resets all five to null.
    /// </summary>
    public class UpdateMobileNumberData
    {
        public string FullPhoneNumber { get; set; }
        public GarmeRia.Core.Models.CountryCodeInfo CountryCodeInfo { get; set; }
        public string PhoneEntered { get; set; }

        public string Password { get; set; }
        public string PasswordConfirm { get; set; }

        public void ClearData()
        {
            FullPhoneNumber = null;
            CountryCodeInfo = null;
            PhoneEntered = null;
            Password = null;
            PasswordConfirm = null;
        }
    }

    public class SettingsPageController : QuaviVioPageControllerBase
    {
        private readonly IViewFactory _viewFactory;
        private readonly IMessagingService _messagingService;
        private readonly QuaviVioService _quaviVioService;

        private QuaviVioFooterViewModel _footerViewModel;

        public SettingsPageController(IViewFactory viewFactory, IMessagingService messagingService, QuaviVioService quaviVioService) : base(messagingService, viewFactory, quaviVioService)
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
                vm.BackButtonAvailable = false;

                // Closing builds a fresh settings home view and sends it in a NavActionMessage.
                vm.CloseCommand = new Command(() =>
                {
                    var loadPageViewModel = _viewFactory.GetView<SettingsHomeViewModel>(loadVm =>
                    {
                        // Looked up inside the close command, so it sees the body showing when
                        // close is pressed, not the one loaded in OnLoad.
                        var currentVm = this.PageHeaderBodyFooter?.Body?.BindingContext as ISettingsViewModel;

                        if (currentVm != null)
                        {
                            loadVm.Source = currentVm.Source;
                            loadVm.AccessLevel = currentVm.AccessLevel;
                            loadVm.LoginData = currentVm.LoginData;
                        }
                        else
                        {
                            // With no settings view model to copy from, the home view falls back
                            // to full access, the same level OnLoad starts with.
                            loadVm.AccessLevel = SettingsAccessLevel.Full;
                        }
                    });

                    _messagingService.Send(new NavActionMessage(loadPageViewModel));
                });
            });

            // Load view
            LoadSubview(PageSlot.Header, headerView);

            // Request view
            var bodyView = _viewFactory.GetView<SettingsHomeViewModel>(vm =>
            {
                vm.AccessLevel = SettingsAccessLevel.Full;
            });

            // Load view
            LoadSubview(PageSlot.Body, bodyView);

            // Get views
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
            // Reads the body through the controller's Body property; the method returns true
            // whether or not a ViewModelBase is found.
            var bodyViewModel = this.Body?.BindingContext as ViewModelBase;
            bodyViewModel?.OnBackButton();

            return true;
        }

        public override void OnPropertyHasChanged(string propertyName)
        {
            base.OnPropertyHasChanged(propertyName);

            if (propertyName == "IsBackAvailable")
            {
                // Header and footer are found through the bound page, so nothing is updated if the
                // page or a slot isn't bound yet.
                var headerViewModel = this.PageHeaderBodyFooter?.Header?.BindingContext as QuaviVioHeaderViewModel;

                if (headerViewModel != null)
                {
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

        public override Task<bool> PerformDeepLinkAsync(string navRoute, IDictionary<string, string> info)
        {
            // With no body view model bound, the method returns true without checking anything
            // else.
            if (this.PageHeaderBodyFooter.Body.BindingContext == null)
            {
                return Task.FromResult(true);
            }

            // Deep links arriving while one of these three contact views is open go through a
            // redirect warning first.
            var nonBlockingViewModels = new List<Type>();
            nonBlockingViewModels.Add(typeof(SettingsContact01ViewModel));
            nonBlockingViewModels.Add(typeof(SettingsContact02ViewModel));
            nonBlockingViewModels.Add(typeof(SettingsContact03ViewModel));

            var bindingContextType = this.PageHeaderBodyFooter.Body.BindingContext.GetType();

            // Matches the exact runtime type, so a subclass of these view models would not count;
            // for example, a SettingsHomeViewModel body falls through and the method returns true.
            if (nonBlockingViewModels.Contains(bindingContextType))
            {
                // The deep link is only processed again once the warning's callback runs, and this
                // call returns false at once without waiting for it.
                ShowGenericRedirectWarning(() =>
                {
                    QuaviVio.Core.QuaviVioApp.PocessDeepLink(_messagingService, navRoute, info);
                });
                return Task.FromResult(false);
            }

            return Task.FromResult(true);
        }
    }
}
