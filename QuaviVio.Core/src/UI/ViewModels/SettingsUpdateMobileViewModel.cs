/*
 * Drives a two-step mobile number change for the signed-in user. On load, LoadData fetches country
 * codes off the UI thread, preselects one and shows the current number. StartUpdate asks for
 * confirmation, then ProceedWithUpdate looks up the carrier, checks whether the number is already
 * registered and may warn about the carrier before ExecuteSendConfirmationCode requests a code and
 * switches to the second step. ConfirmAndUpdate sends the entered code, stores any returned
 * session token, saves the new number into the user info and navigates back. GetEntryPhoneNumber
 * composes the number from CountryCodeList, SelectedCountryCode and PhoneNumber, and both steps
 * and the CanUpdate check rely on it.
 */
#region usings

using QuaviVio.Core.Models;
using QuaviVio.Core.Network;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Authentication;
using GarmeRia.Package.AuthenticationPhone;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Extensions;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

#endregion

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// View model for the settings page that changes the mobile number. IsFirstStep and
    /// IsSecondStep select which half of the page is active, and OnBackButton uses them to decide
    /// between stepping back and leaving the page.
    /// </summary>
    public class SettingsUpdateMobileViewModel : SettingsViewModelBase
    {
        #region fields

        private readonly IRestService _restService;
        private readonly INetworkSettings _networkSettings;
        private readonly IAuthenticationSettings _authSettings;
        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;
        /// <summary>
        /// Supplies the cached user info, which holds the current number and user id, and also the
        /// country code list and IP country used for preselection.
        /// </summary>
        private readonly QuaviVioService _quaviVioService;
        private readonly Settings _settings;
        private readonly Authentication _authentication;

        #endregion

        /// <summary>
        /// Bound to the first-step button and enabled through CanUpdate. It opens the confirmation
        /// dialog rather than sending anything directly.
        /// </summary>
        public ICommand StartUpdate { get; }

        public ICommand Resend { get; }

        public ICommand ConfirmAndUpdate { get; }

        public UpdateMobileNumberInfo UpdateMobileNumberInfo { get; set; }

        #region constructors and destructors

        public SettingsUpdateMobileViewModel(IRestService restService, INetworkSettings networkSettings, IMessagingService messagingService, IViewFactory viewFactory, QuaviVioService quaviVioService, IAuthenticationSettings authSettings, Settings settings, Authentication authentication)
        {
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));
            _authSettings = authSettings ?? throw new ArgumentNullException(nameof(authSettings));
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            _authentication = authentication ?? throw new ArgumentNullException(nameof(authentication));

            // The async lambdas let the commands await the request methods, so exceptions surface
            // inside those methods' own try blocks.
            StartUpdate = new Command(OpenConfirmMobileNumberUpdate);
            Resend = new Command(async () => await ConfirmResendConfirmationCode());
            ConfirmAndUpdate = new Command(async () => await ConfirmAndUpdateMobile());

            // The page always starts on the number entry step.
            IsFirstStep = true;
            IsSecondStep = false;
        }

        #endregion

        #region Fields

        /// <summary>
        /// -1 means no country is selected. GetEntryPhoneNumber, UpdateMobileNumberAsync and the
        /// CanUpdate check all treat a negative index as no country.
        /// </summary>
        private int _selectedCountryCode = -1;

        private bool _isFirstStep = true;
        private bool _isSecondStep;

        private string _confirmationCode = "";

        private string _errorText = "";
        /// <summary>
        /// Sorted country entries shown in the picker. SelectedCountryCode is an index into this
        /// list, not a dialling code.
        /// </summary>
        private IList<GarmeRia.UI.Common.Models.ListDisplayTemplate<GarmeRia.Core.Models.CountryCodeInfo>> _countryCodeList;
        private string _inlineError;
        private string _phoneNumber;
        private string _currentPhoneNumber;
        private bool _canUpdate;

        #endregion

        #region properties

        public int SelectedCountryCode
        {
            get => _selectedCountryCode;
            set => SetProperty(ref _selectedCountryCode, value, nameof(SelectedCountryCode));
        }

        public bool IsFirstStep
        {
            get => _isFirstStep;
            set => SetProperty(ref _isFirstStep, value, nameof(IsFirstStep));
        }

        public bool IsSecondStep
        {
            get => _isSecondStep;
            set => SetProperty(ref _isSecondStep, value, nameof(IsSecondStep));
        }

        public string ConfirmationCode
        {
            get => _confirmationCode;
            set => SetProperty(ref _confirmationCode, value, nameof(ConfirmationCode));
        }

        public string ErrorText
        {
            get => _errorText;
            set => SetProperty(ref _errorText, value, nameof(ErrorText));
        }

        public IList<GarmeRia.UI.Common.Models.ListDisplayTemplate<GarmeRia.Core.Models.CountryCodeInfo>> CountryCodeList
        {
            get => _countryCodeList;
            set => SetProperty(ref _countryCodeList, value, nameof(CountryCodeList));
        }

        public string InlineError
        {
            get => _inlineError;
            set => SetProperty(ref _inlineError, value, nameof(InlineError));
        }

        /// <summary>
        /// Raw number as typed. Leading zeros are stripped only when the full number is composed,
        /// not here.
        /// </summary>
        public string PhoneNumber
        {
            get => this._phoneNumber;
            set => SetProperty(ref this._phoneNumber, value, nameof(this.PhoneNumber));
        }

        /// <summary>
        /// Set once by LoadData from the user info so the page can show the number being replaced.
        /// </summary>
        public string CurrentPhoneNumber
        {
            get => this._currentPhoneNumber;
            set => SetProperty(ref this._currentPhoneNumber, value, nameof(this.CurrentPhoneNumber));
        }

        public bool CanUpdate
        {
            get => this._canUpdate;
            set => SetProperty(ref this._canUpdate, value, nameof(this.CanUpdate));
        }

        public Pages.UpdateMobileNumberData UpdateMobileNumberData { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// Returns the dialling code of the selected country followed by PhoneNumber with its
        /// leading zeros trimmed. For example, with a country code of "44" and an entry of
        /// "07123456789", the result is "447123456789". An out-of-range index or an empty list
        /// drops the country part. An empty PhoneNumber returns null even when a country is
        /// selected.
        /// </summary>
        public string GetEntryPhoneNumber()
        {
            var sb = new StringBuilder();

            GarmeRia.Core.Models.CountryCodeInfo cc = null;

            // The range check guards against the -1 initial value and against a list replaced by
            // LoadData with fewer entries.
            if (CountryCodeList != null && SelectedCountryCode >= 0 && SelectedCountryCode < CountryCodeList.Count)
            {
                cc = CountryCodeList[SelectedCountryCode]?.Item;

                sb.Append(cc?.CountryCode ?? string.Empty);
            }

            // Only zeros are trimmed, so an input of "000" leaves an empty string and the result
            // is just the country code.
            if (!string.IsNullOrEmpty(PhoneNumber))
            {
                var PhoneNumberWithoutZero = PhoneNumber.TrimStart('0');
                sb.Append(PhoneNumberWithoutZero);
                return sb.ToString();
            }

            return null;
        }

        /// <summary>
        /// First step of the update. It clears any earlier error and asks for confirmation. Cancel
        /// only hides the alert, and Proceed runs ProceedWithUpdate.
        /// </summary>
        public void OpenConfirmMobileNumberUpdate()
        {
            ErrorText = string.Empty;

            var title = Translate.GetTranslation("settings.update_mobile_number", "Update Mobile Number");

            var message = Translate.GetTranslation("settings.update_mobile_number_confirm_message", "Are you sure you would like to update your Mobile Number?<br/> You will not be able to update your number again for #HOURS# hrs. (#DAYS# days)", new Dictionary<string, string> { { "HOURS", "168" }, { "DAYS", "7" } });

            Page.ShowDialogChoose(title, message, QuickTranslate.DialogCancel, () =>
            {
                Page.HideAlert();
            }, QuickTranslate.DialogProceed, async () =>
            {
                await ProceedWithUpdate();
            }, null, "GeoDialogBlueChoose");
        }

        /// <summary>
        /// Second step. It submits ConfirmationCode with the composed number. An empty code makes
        /// no request and only toggles IsBusy. A rejected code sets ErrorText and keeps the user on
        /// this step. Success stores the token and saves the number. Any exception is shown as a
        /// system error dialog.
        /// </summary>
        public async Task ConfirmAndUpdateMobile()
        {
            try
            {
                IsBusy = true;

                if (!string.IsNullOrEmpty(ConfirmationCode))
                {
                    var phoneNumber = GetEntryPhoneNumber();

                    var responseAuthenticationPhone = await UpdateMobileNumberAsync(phoneNumber, ConfirmationCode);

                    // A missing or failed response (the server refuses a wrong code) is read as a
                    // wrong code.
                    if (responseAuthenticationPhone == null || !responseAuthenticationPhone.IsSuccess())
                    {
                        var invalidConfirmationCode = Translate.GetTranslation("settings.invalid_confirmation_code_msg", "The confirmation code you provided is not valid, please try to enter it again");
                        ErrorText = invalidConfirmationCode;
                        return;
                    }
                    else
                    {
                        ResponseAuthenticationPhone info = responseAuthenticationPhone;

                        // The token and user id are replaced only when the server returns a
                        // non-empty token. Otherwise the existing session stays as it is.
                        string token = info.SessionToken;
                        if (!string.IsNullOrEmpty(token))
                        {
                            _authentication.SetToken(token);
                            _authentication.SetUserId(info.UserId);
                        }

                        var userInfo = _quaviVioService.UserInfo;
                        // The cached user info now holds the composed number, including the
                        // country code, so CurrentPhoneNumber will show it on the next load.
                        userInfo.MobileNumber = phoneNumber;
                        _quaviVioService.SetUserInfo(userInfo, true);

                        // Clearing the second step first makes OnBackButton navigate to the user
                        // profile instead of just returning to the first step.
                        IsSecondStep = false;

                        OnBackButton();
                    }
                }
            }
            catch (Exception e)
            {
                Page.ShowDialogSystemError("Error", e.Message, e);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Checks the number before a code is sent. A failed carrier lookup ends with an
        /// invalid-number dialog. A network failure on the registration check shows the network
        /// error and stops. A number already registered offers a contact link. An unsupported
        /// carrier asks for confirmation, and any other number goes straight to sending the code.
        /// Exceptions are only logged.
        /// </summary>
        public async Task ProceedWithUpdate()
        {
            try
            {
                Page.HideAlert();

                try
                {
                    IsBusy = true;

                    var phonenumber = GetEntryPhoneNumber();

                    // A null lookup result is treated as an invalid number, so the registration
                    // request is made only when the carrier lookup returned something.
                    var result = await GetMobileNumberInfo(phonenumber);

                    bool isRegistered = false;

                    if (result != null)
                    {
                        var response = await new RequestIsRegistered(phonenumber).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

                        if (!response.IsSuccess())
                        {
                            Page.ShowNetworkError(response);
                            return;
                        }
                        else
                        {
                            isRegistered = response.IsRegistered;
                        }
                    }

                    if (result == null)
                    {
                        //Invalid mobile number

                        var letsUpdateNumber = Translate.GetTranslation("settings.mobile_number_dialog_title", "Mobile Number");

                        var formattedMessage = Translate.GetTranslation("settings.invalid_mobilenumber_message", "Invalid mobile number. Please verify that #PHONENUMBER# is correct and try again", new Dictionary<string, string> { { "PHONENUMBER", phonenumber } });

                        Page.ShowDialogAccept(letsUpdateNumber, formattedMessage, QuickTranslate.DialogClose, null, null, "GeoDialogInfoAccept");

                        return;
                    }

                    if (isRegistered)
                    {
                        //Number registered to a diffeent user message

                        var numberRegisteredTitle = Translate.GetTranslation("settings.number_registered_title", "Number already Registered");

                        var numberRegisteredMessage = Translate.GetTranslation("settings.number_register_message", "The number you are updating is already a number associated with a user account.<br/><br/>Please check that the number is correct or contact us so that we can support you with this update.");

                        Page.ShowDialogChoose(numberRegisteredTitle, numberRegisteredMessage, QuickTranslate.DialogClose, () =>
                        {
                            Page.HideAlert();
                        }, Translate.GetTranslation("settings.contact_us", "Contact Us"), () =>
                        {
                            // Builds the FAQ view with this view model as its source and passes on
                            // the current access level and login data. The message's two flags are
                            // passed as true.
                            var vm = _viewFactory.GetView<SettingsFaqsViewModel>(m =>
                            {
                                m.Source = typeof(SettingsUpdateMobileViewModel);
                                m.AccessLevel = AccessLevel;
                                m.LoginData = LoginData;
                                m.FaqContactData = new FaqContactData
                                {
                                    FaqSource = typeof(SettingsUpdateMobileViewModel)
                                };
                            });
                            _messagingService.Send(new UI.Messages.NavActionMessage(vm, true, true));
                        }, null, "GeoDialogInfoChoose");

                        return;
                    }

                    // The warning appears when the carrier does not support cashout or has no
                    // internal carrier id. Choosing Proceed still sends the code, as the supported
                    // path does.
                    if (!result.IsCashoutSupported || result.InternalCarrierId == 0)
                    {
                        var ChangeOfCarrierTitle = Translate.GetTranslation("settings.change_in_carrier_title", "Change in Carrier");

                        var changeOfCarrierMessage = Translate.GetTranslation("settings.change_in_carrier_message", "Please be aware that you are proceeding with changing your number to a carrier/network that <b>we do not support</b> for airetime/incetives. <br/> Please ensure that you redeem you airetime before you proceed with changing your number.<br/>Are you sure you would like to proceed with changing your number even if you will not be able to redeem your earnings with airtime?");

                        Page.ShowDialogChoose(ChangeOfCarrierTitle, changeOfCarrierMessage, QuickTranslate.DialogCancel, () =>
                        {
                            Page.HideAlert();
                        }, QuickTranslate.DialogProceed, async () =>
                        {
                            await ExecuteSendConfirmationCode(phonenumber);
                        }, null, "GeoDialogInfoChoose");
                    }
                    else
                    {
                        await ExecuteSendConfirmationCode(phonenumber);
                    }
                }
                catch (Exception e)
                {
                    GarmeRia.Core.Log.Error("ProceedWithUpdate", e);
                }
                finally
                {
                    IsBusy = false;
                }
            }
            catch (Exception ex)
            {
                GarmeRia.Core.Log.Error("ProceedWithUpdate", ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Requests a code for the given number and records the send time in Settings before
        /// looking at the result, so the time is saved even when the server returns an error code.
        /// Code 0 switches to the second step. Code 1001 shows the per-hour message limit. Any
        /// other code shows its number and message.
        /// </summary>
        public async Task ExecuteSendConfirmationCode(string phonenumber)
        {
            var result = await SendConirmationCode(phonenumber);

            _settings.UpdateResetSent(phonenumber, DateTime.UtcNow);

            switch (result.Code)
            {
                case 0:
                    IsSecondStep = true;
                    IsFirstStep = false;
                    break;
                case 1001:
                    var exceededTitle = Translate.GetTranslation("settings.confirmation_code", "Confirmation Code");
                    var exceededMsg = Translate.GetTranslation("settings.confirmation_exceed_number", "Exceeded number of notification messages per hour");
                    Page.ShowDialogAccept(exceededTitle, exceededMsg, QuickTranslate.DialogClose, null, null, "GeoDialogInfoAccept");
                    break;
                default:
                    Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText,
                        $"Unexpected response code when requesting the confirmation code. {result.Code} {result.Message}");
                    break;
            }
        }

        /// <summary>
        /// Asks before resending. The number is composed once, before the dialog, so the resend
        /// uses the number as it was when the user tapped Resend.
        /// </summary>
        public async Task ConfirmResendConfirmationCode()
        {
            await Task.Delay(0);
            var phonenumber = GetEntryPhoneNumber();
            var title = Translate.GetTranslation("settings.confirmation_code_resend", "Confirm confirmation code resend");
            var message = Translate.GetTranslation("settings.confirmation_code_resend_message", "It would take up to #MINUTES# minutes to receive the code. Do you want to wait a little longer before retrying?",
                new Dictionary<string, string> { { "MINUTES", "10" } });
            var resendTxt = Translate.GetTranslation("dialog.resend", "Resend");
            Page.ShowDialogChoose(title, message, QuickTranslate.DialogCancel, () =>
           {
               Page.HideAlert();
           }, resendTxt, async () =>
           {
               await ExecuteSendConfirmationCode(phonenumber);
           }, null, "GeoDialogYellowChoose");
        }

        /// <summary>
        /// Runs off the UI thread, waits briefly, reads the current number, then fetches the
        /// country codes. The list, the selected index and CurrentPhoneNumber are assigned together
        /// on the UI thread, and only when the sorted list is non-empty. A null or empty result
        /// leaves the earlier list and selection in place. Errors are logged and never shown.
        /// </summary>
        public void LoadData()
        {
            ThreadHelper.RunOffUiThread(async () =>
            {
                try
                {
                    IsBusy = true;
                    await Task.Delay(500);

                    var currentphoneNumber = _quaviVioService.UserInfo.MobileNumber;

                    var countrycodeInfos = await _quaviVioService.GetCountryCodes();
                    if (countrycodeInfos != null)
                    {
                        // Preselection prefers the country from UpdateMobileNumberData and falls
                        // back to the IP-derived country code. If neither is present, null is
                        // passed to the sort.
                        string preSelected = UpdateMobileNumberData?.CountryCodeInfo?.ShortName ?? _quaviVioService?.IpData?.CountryCode;

                        // Item1 is the sorted list and Item2 is the index of the preselected entry
                        // within it. That index is what SelectedCountryCode stores.
                        var sortedAndSelected = countrycodeInfos.SortAndGetSelectedIndex(preSelected);



                        if (sortedAndSelected.Item1 != null && sortedAndSelected.Item1.Count > 0)
                        {
                            ThreadHelper.RunOnUiThread(() =>
                            {
                                CountryCodeList = sortedAndSelected.Item1;
                                SelectedCountryCode = sortedAndSelected.Item2;
                                CurrentPhoneNumber = currentphoneNumber;
                            });
                        }
                    }
                }
                catch (Exception e)
                {
                    GarmeRia.Core.Log.Error("LoadData", e);
                }
                finally
                {
                    // IsBusy is cleared whether loading finishes normally or throws.
                    IsBusy = false;
                }
            });
        }

        /// <summary>
        /// Builds a fixed-width label by padding the dialling code with spaces to 14 characters and
        /// then adding "- " and the country name. For example, "44" becomes "44" followed by twelve
        /// spaces, then "- " and the name. Codes already 14 or more characters long get no padding.
        /// </summary>
        private string FormatCountyCode(GarmeRia.Core.Models.CountryCodeInfo cc)
        {
            var sb = new StringBuilder();
            sb.Append(cc.CountryCode ?? "");

            while (sb.Length < 14)
                sb.Append(' ');

            sb.Append("- ").Append(cc.Name);

            return sb.ToString();
        }

        /// <summary>
        /// Returns the carrier lookup response for the composed number. ProceedWithUpdate reads
        /// null as an invalid number.
        /// </summary>
        private async Task<RequestCarrierLookupResponse> GetMobileNumberInfo(string mobileNumber)
        {
            return await new RequestCarrierLookup(mobileNumber)
                .DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);
        }

        /// <summary>
        /// Sends the code request in profile update mode, with carrier id 0 and the currently
        /// loaded UI culture as the message language.
        /// </summary>
        private async Task<ResponseGeneric> SendConirmationCode(string mobileNumber)
        {
            var request = new RequestSendConfirmation();

            var requestData = new RequestSendConfirmationData
            {
                CarrierId = 0,
                Language = Translate.GetLoadedCulture(),
                MobileNumber = mobileNumber,
                Mode = RequestSendConfirmationMode.ProfileUpdate,
            };

            return await request.DoRequestAsync(requestData, _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);
        }

        /// <summary>
        /// Sends the new number and code along with the user id from the cached user info. The
        /// country field takes the selected entry's dialling code, or stays empty when no valid
        /// index is selected.
        /// </summary>
        private async Task<ResponseAuthenticationPhone> UpdateMobileNumberAsync(string newMobileNumber, string confirmationCode)
        {
            string country = string.Empty;

            if (CountryCodeList != null && SelectedCountryCode >= 0 && SelectedCountryCode < CountryCodeList.Count)
            {
                var cc = CountryCodeList[SelectedCountryCode]?.Item;

                country = cc.CountryCode;
            }

            var request = new RequestUpdateMobileNumber();

            var requestData = new UpdateMobileNumberUserData
            {
                ConfirmationCode = confirmationCode,
                User = new UpdateMobileNumberUser
                {
                    MobileNumber = newMobileNumber,
                    Country = country,
                    UserId = _quaviVioService.UserInfo.UserId
                }
            };

            return await request.DoRequestAsync(requestData, _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Enables the back button each time the page appears, so OnBackButton is reachable from
        /// both steps.
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();
            IsBackAvailable = true;
        }

        /// <summary>
        /// Country data is loaded when the page is given to this view model, not in the
        /// constructor.
        /// </summary>
        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);

            LoadData();
        }

        /// <summary>
        /// On the second step, back returns to number entry and returns false without navigating.
        /// Otherwise it opens the user profile with this page's source, access level and login data
        /// and returns true.
        /// </summary>
        public override bool OnBackButton()
        {
            if (IsSecondStep)
            {
                IsSecondStep = false;
                IsFirstStep = true;

                return false;
            }

            var vm = _viewFactory.GetView<SettingsUserProfileViewModel>(m =>
            {
                m.Source = Source;
                m.AccessLevel = AccessLevel;
                m.LoginData = LoginData;
            });
            _messagingService.Send(new UI.Messages.NavActionMessage(vm, true, true));

            return true;
        }

        /// <summary>
        /// Recomputes CanUpdate on the UI thread after any other property changes. CanUpdate is
        /// excluded because it is the value this handler sets. For example, country code "44" plus
        /// "712345678" composes an 11-character number and enables the button, while "4471234567"
        /// has only 10 characters and disables it.
        /// </summary>
        public override void OnPropertyHasChanged(string propertyName)
        {
            if (propertyName != nameof(CanUpdate))
            {
                ThreadHelper.RunOnUiThread(() =>
                {
                    var phonenumber = GetEntryPhoneNumber();

                    // The button is enabled only for a composed number longer than 10 characters
                    // and a valid selected index, including 0, the first entry of the sorted list.
                    if (!string.IsNullOrEmpty(phonenumber) && phonenumber.Length > 10 && SelectedCountryCode >= 0)
                    {
                        CanUpdate = true;
                    }
                    else
                    {
                        CanUpdate = false;
                    }
                });
            }

            // The base handler runs after the UI-thread work has been queued, so it may run before
            // CanUpdate has been updated.
            base.OnPropertyHasChanged(propertyName);
        }
        #endregion
    }
}
