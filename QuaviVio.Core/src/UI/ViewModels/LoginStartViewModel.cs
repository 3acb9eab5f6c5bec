/*
 * The view model runs the first login step: it loads a country-code list and preselects an entry,
 * checks the entered phone number and country code, and asks the phone authentication method
 * whether the number is registered. The answer either switches the login view to login or
 * registration by message, or shows an error. OnLoad restores the phone number from LoginData and
 * loads country codes off the UI thread, then publishes them back on the UI thread. OnAppearing
 * decides from the service's update type whether the start button logs in or opens the app store,
 * and StartAction, run by StartCommand, reads that flag. GetLoginUserData refills the shared
 * LoginData object that travels with the view-change message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Pages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Core;
using GarmeRia.Core.Extensions;
using GarmeRia.Core.Models;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Network;
using GarmeRia.Package.Authentication;
using GarmeRia.Package.AuthenticationPhone;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Extensions;
using GarmeRia.UI.Common.Models;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
    public class LoginStartViewModel : ViewModelBase, ILoginStartViewModel, ILoginViewModelData
    {
        readonly IMessagingService _messagingService;
        readonly AuthenticationMethodPhone _authentication;
        readonly QuaviVioService _quaviVioService;

        bool _showUpdatePrompt;
        /// <summary>
        /// Starts as true, so the button logs in until OnAppearing has checked the update type.
        /// </summary>
        bool _showLogIn = true;
        string _phoneNumber;
        string _inlineError;
        IList<ListDisplayTemplate<CountryCodeInfo>> _countryCodeList;
        /// <summary>
        /// The value -1 means no country is selected, and StartAction rejects it with an inline
        /// error. OnLoad replaces it with the index chosen by SortAndGetSelectedIndex.
        /// </summary>
        int _selectedCountryCode = -1;

        public LoginStartViewModel(IMessagingService messagingService, AuthenticationMethodPhone authentication, QuaviVioService quaviVioService)
        {
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _authentication = authentication ?? throw new ArgumentNullException(nameof(authentication));
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));
            // The async lambda is passed as an Action, so it runs as async void. Only the part of
            // StartAction inside its try block has its exceptions caught.
            StartCommand = new Command(async () => await StartAction());
        }

        /// <summary>
        /// Set from outside and shared with the next view. GetLoginUserData creates it when it is
        /// null and otherwise reuses and overwrites the same instance.
        /// </summary>
        public LoginUserData LoginData { get; set; }

        public bool ShowUpdatePrompt
        {
            get => _showUpdatePrompt;
            set
            {
                SetProperty(ref _showUpdatePrompt, value);
            }
        }

        public bool ShowLogIn
        {
            get => _showLogIn;
            set
            {
                SetProperty(ref _showLogIn, value);
            }
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                SetProperty(ref _phoneNumber, value);
            }
        }

        public string InlineError
        {
            get => _inlineError;
            set
            {
                SetProperty(ref _inlineError, value);
            }
        }

        public IList<ListDisplayTemplate<CountryCodeInfo>> CountryCodeList
        {
            get => _countryCodeList;
            set
            {
                SetProperty(ref _countryCodeList, value);
            }
        }

        public int SelectedCountryCode
        {
            get => _selectedCountryCode;
            set
            {
                SetProperty(ref _selectedCountryCode, value);
            }
        }

        public ICommand StartCommand { get; }

        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);
            // Restores an earlier entry when the user comes back to this view. A null LoginData
            // leaves the field empty.
            PhoneNumber = LoginData?.PhoneEntered;
            // OnLoad does not wait for this work, so the update prompt below can appear before the
            // country list arrives.
            ThreadHelper.RunOffUiThread(async () =>
            {
                var countryCodes = await _quaviVioService.GetCountryCodes();
                if (countryCodes != null)
                {
                    // Prefers the country chosen in an earlier attempt and falls back to the
                    // country code from the service's IP data.
                    var shortName = LoginData?.CountryCodeInfo?.ShortName ?? _quaviVioService?.IpData?.CountryCode;
                    var sortedAndSelected = countryCodes.SortAndGetSelectedIndex(shortName);
                    // Item1 is the sorted list and Item2 the index to select. A null or empty list
                    // leaves the previous list and selection unchanged, so with the initial -1
                    // StartAction refuses to continue.
                    if (sortedAndSelected.Item1 != null && sortedAndSelected.Item1.Count > 0)
                    {
                        // These setters raise bound change notifications, so they are applied on
                        // the UI thread.
                        ThreadHelper.RunOnUiThread(() =>
                        {
                            CountryCodeList = sortedAndSelected.Item1;
                            SelectedCountryCode = sortedAndSelected.Item2;
                        });
                    }
                }
            });
            // The flag is reset after the prompt is shown, so the prompt appears once for each
            // time the flag is set.
            if (ShowUpdatePrompt)
            {
                QuaviVioApp.ShowAppUpgrade(page, _quaviVioService, null);
                ShowUpdatePrompt = false;
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            IsBackAvailable = false;
            // This relies on UpdateType's ordering: every level below Critical still allows
            // login. At Critical, the start button becomes a link to the app store.
            ShowLogIn = _quaviVioService.UpdateType < UpdateType.Critical;
        }

        public override bool OnBackButton()
        {
            // Returning false means this view model does not handle the back press itself.
            return false;
        }

        async Task StartAction()
        {
            // When login is blocked at Critical, the button only opens the app store. This call
            // runs before the try block and does not set IsBusy.
            if (!ShowLogIn)
            {
                await _quaviVioService.GoToAppStoreAsync();
                return;
            }

            // The finally block clears IsBusy on every exit from the try, including the early
            // returns after failed checks.
            IsBusy = true;
            try
            {
                // The phone number is checked first, so with both fields missing only the
                // phone-number error is shown.
                if (string.IsNullOrEmpty(PhoneNumber))
                {
                    InlineError = Translate.GetTranslation("login.error_phonenumberempty", "Please enter a phone number.", null);
                    Tracker.TrackEvent("Registration_Stepone_Error", new Dictionary<string, string> { { "ERROR_KEY", "login.error_phonenumberempty" } });
                    return;
                }
                if (SelectedCountryCode < 0)
                {
                    InlineError = Translate.GetTranslation("login.error_selectcountrycode", "Please select a country code.", null);
                    Tracker.TrackEvent("Registration_Stepone_Error", new Dictionary<string, string> { { "ERROR_KEY", "login.error_selectcountrycode" } });
                    return;
                }
                InlineError = string.Empty;
                // The selected index picks the list entry. A null entry gives a null
                // countryCodeInfo, which is still passed to BuildPhoneNumber and stored.
                var countryCodeInfo = CountryCodeList[SelectedCountryCode]?.Item;
                // The combined number is both sent to IsRegistered and stored as FullPhoneNumber
                // for the next view.
                var phoneNumber = PhoneNumber.BuildPhoneNumber(countryCodeInfo);
                var response = await _authentication.IsRegistered(new Dictionary<string, string> { { AuthenticationMethodPhone.MobileNumberKey, phoneNumber } });
                var registered = response.IsRegisteredResponse;
                InlineError = string.Empty;
                // Only Registered and NotRegistered leave this view. The other listed cases keep
                // the user here with an inline error or a dialog, and unlisted values do nothing
                // except clear IsBusy.
                switch (registered)
                {
                    case IsRegisteredResponse.Registered:
                        var loginData = GetLoginUserData(countryCodeInfo, phoneNumber, response.CarrierId, response.CarrierName);
                        Tracker.TrackEvent("Registration_Stepone_Success", new Dictionary<string, string>
                        {
                            { "IsUserRegistered", "True" },
                            { "CarrierId", response.CarrierId.ToString() },
                            { "CarrierName", response.CarrierName },
                            { "GPAppVersion", AppConfig.Version.ToString() },
                            { "GPCountry", countryCodeInfo?.CountryCode }
                        });
                        // The filled LoginData travels with the message, so the login view
                        // receives the carrier and country details gathered here.
                        _messagingService.Send(new ChangeLoginViewMessage(ViewKey.Login, loginData), MessagingThread.Current);
                        return;
                    case IsRegisteredResponse.NotRegistered:
                        Tracker.TrackEvent("Registration_Stepone_Success", new Dictionary<string, string>
                        {
                            { "IsUserRegistered", "False" },
                            { "CarrierId", response.CarrierId.ToString() },
                            { "CarrierName", response.CarrierName },
                            { "GPAppVersion", AppConfig.Version.ToString() },
                            { "GPCountry", countryCodeInfo?.CountryCode }
                        });
                        // An unregistered user at Forced or above is sent to the
                        // upgrade prompt instead of registration. A registered user still goes on
                        // to log in at that level.
                        if (_quaviVioService.UpdateType >= UpdateType.Forced)
                        {
                            // Uses the Page from the base view model, because StartAction has no
                            // page parameter as OnLoad does.
                            QuaviVioApp.ShowAppUpgrade(Page, _quaviVioService, null);
                            return;
                        }
                        var registerData = GetLoginUserData(countryCodeInfo, phoneNumber, response.CarrierId, response.CarrierName);
                        _messagingService.Send(new ChangeLoginViewMessage(ViewKey.Register, registerData), MessagingThread.Current);
                        return;
                    // A failed connection is shown inline, so the user can simply press start
                    // again.
                    case IsRegisteredResponse.NoNetwork:
                        InlineError = QuickTranslate.ErrorNoNetworkText;
                        Tracker.TrackEvent("Registration_Stepone_Error", new Dictionary<string, string> { { "ERROR_KEY", "dialog.error_nonetwork" } });
                        return;
                    case IsRegisteredResponse.InvalidNumber:
                        InlineError = Translate.GetTranslation("login.error_phonenumberinvalid", "Incorrect mobile number format.", null);
                        Tracker.TrackEvent("Registration_Stepone_Error", new Dictionary<string, string> { { "ERROR_KEY", "login.error_phonenumberinvalid" } });
                        return;
                    case IsRegisteredResponse.NotMobile:
                        InlineError = Translate.GetTranslation("login.error_phonenumbernotmobile", "The entered phone number is not assigned to a mobile device.", null);
                        Tracker.TrackEvent("Registration_Stepone_Error", new Dictionary<string, string> { { "ERROR_KEY", "login.error_phonenumbernotmobile" } });
                        return;
                    case IsRegisteredResponse.Unknown:
                        // An unknown answer is treated as a system error and shown in a dialog
                        // rather than inline.
                        Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText, "Unknown registration response from the IsRegistered check", null);
                        return;
                }
            }
            catch (Exception ex)
            {
                // Any exception from validation, the IsRegistered call or navigation ends up here
                // and is shown with the exception attached.
                Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText, "Exception while trying to process the end users phone number", ex);
                IsBusy = false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Builds the data for the next view by clearing and refilling LoginData. Both password
        /// fields are emptied, so a new login or registration always starts without a password. The
        /// same shared instance is returned.
        /// </summary>
        LoginUserData GetLoginUserData(CountryCodeInfo countryCodeInfo, string fullPhoneNumber, int carrierId, string carrierName)
        {
            if (LoginData == null)
            {
                LoginData = new LoginUserData();
            }
            LoginData.ClearData();
            LoginData.FullPhoneNumber = fullPhoneNumber;
            LoginData.CountryCodeInfo = countryCodeInfo;
            LoginData.PhoneEntered = PhoneNumber;
            LoginData.Password = string.Empty;
            LoginData.PasswordConfirm = string.Empty;
            LoginData.CarrierId = carrierId;
            LoginData.CarrierName = carrierName;
            return LoginData;
        }
    }
}
