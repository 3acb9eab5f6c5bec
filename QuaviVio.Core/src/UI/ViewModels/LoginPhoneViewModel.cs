/*
 * View model for the phone-number-and-password login step, taking a LoginUserData from an earlier
 * step and binding the page's password field, inline error text and forgot-password link.
 * LoginAction checks the password length, authenticates through the phone method, stores the
 * returned user id and token, refreshes application and user data, and sends an Enter action
 * message. ForgotPasswordAction either checks that the server answers and moves to the reset view,
 * or first requests a password-reset confirmation for the phone number. Every change of login view
 * happens by sending a ChangeLoginViewMessage that carries the same LoginData. Both actions return
 * at once while IsBusy is set, so repeated taps are dropped while a request is pending.
 */
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Pages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Package.Authentication;
using GarmeRia.Package.Authentication.Network;
using GarmeRia.Package.AuthenticationPhone;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Components;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.Generic;
using System.Text;
using Xamarin.Forms;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Network.Common.Network;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// Every dependency is required; the constructor throws ArgumentNullException for any null
    /// argument, so a half-built instance cannot exist.
    /// </summary>
    public class LoginPhoneViewModel : ViewModelBase, ILoginPhoneViewModel, ILoginViewModelData
    {

        /// <summary>
        /// Receives the user id and token after a successful sign-in; its IsLoggedIn is read
        /// afterwards to decide whether user data and tracking follow.
        /// </summary>
        private readonly Authentication _auth;
        private readonly AuthenticationMethodPhone _method;
        private readonly IAuthenticationSettings _authSettings;
        private readonly GarmeRia.Messaging.Common.Services.IMessagingService _messagingService;
        private readonly GarmeRia.Network.Common.Services.IRestService _restService;
        private readonly GarmeRia.Network.Common.Models.INetworkSettings _networkSettings;
        /// <summary>
        /// Per-phone-number record of reset sends, read by ShouldResendReset and written by
        /// UpdateResetSent.
        /// </summary>
        private readonly QuaviVio.Core.Services.Settings _settings;

        /// <summary>
        /// Must be set before the login or reset actions run, since they read FullPhoneNumber and
        /// the carrier fields from it without a null check; it is handed on unchanged, apart from
        /// Password, in every view-change message.
        /// </summary>
        public LoginUserData LoginData { get; set; }

        private string _password;
        /// <summary>
        /// Seeded from LoginData in OnLoad and copied back into LoginData before a switch to the
        /// reset view, so a typed password survives the round trip.
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                SetProperty(ref _password, value);
            }
        }

        /// <summary>
        /// Holds a translated message shown under the field for short passwords, wrong credentials
        /// or too many resets.
        /// </summary>
        private string _inlineError;
        public string InlineError
        {
            get
            {
                return _inlineError;
            }
            set
            {
                SetProperty(ref _inlineError, value);
            }
        }

        /// <summary>
        /// Built once in OnLoad from two translated fragments around an anchor; tapping the anchor
        /// runs ForgotPasswordCommand.
        /// </summary>
        private string _forgotPasswordHtml;
        public string ForgotPasswordHtml
        {
            get
            {
                return _forgotPasswordHtml;
            }

            set
            {
                SetProperty(ref _forgotPasswordHtml, value);
            }
        }

        public ICommand LoginCommand { get; }

        public ICommand ForgotPasswordCommand { get; }

        public LoginPhoneViewModel(Authentication auth,
                                   AuthenticationMethodPhone method,
                                   GarmeRia.Package.Authentication.IAuthenticationSettings authSettings,
                                   GarmeRia.Messaging.Common.Services.IMessagingService messagingService,
                                   GarmeRia.Network.Common.Services.IRestService restService,
                                   QuaviVio.Core.Services.Settings settings,
                                   GarmeRia.Network.Common.Models.INetworkSettings networkSettings)
        {
            _auth = auth ?? throw new ArgumentNullException(nameof(auth));
            _method = method ?? throw new ArgumentNullException(nameof(method));
            _authSettings = authSettings ?? throw new ArgumentNullException(nameof(authSettings));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            // Both commands wrap async methods so the UI thread is not blocked while
            // authentication or network calls run.
            LoginCommand = new Command(async () => await LoginAction());
            // The command parameter is cast to LinkData, so it has to be a LinkData or null; any
            // other type throws on the cast.
            ForgotPasswordCommand = new Command(async data => await ForgotPasswordAction((LinkData)data));
        }

        public override void OnLoad(GarmeRia.UI.PagesWithSubviews.Pages.PageBase page)
        {
            base.OnLoad(page);

            // With no LoginData the field starts empty (null) rather than failing.
            Password = LoginData?.Password;

            // The last argument false on both lookups differs from the true used for the error
            // message with a MIN_CHARS placeholder.
            StringBuilder builder = new StringBuilder();
            builder.Append(Translate.GetTranslation("login.password_forgot", "Forgot Password?", null, false))
                .Append(" <a href=\"App:RestPassordNow\">")
                .Append(Translate.GetTranslation("login.password_reset", "Reset it now.", null, false))
                .Append("</a>");
            ForgotPasswordHtml = builder.ToString();
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Set on every appearance, so the back control is offered even if another page turned
            // it off.
            IsBackAvailable = true;
        }

        public override bool OnBackButton()
        {
            // Back is turned into a request for the LoginStart view with the current LoginData, so
            // the entered phone details carry back; true is returned after the message is sent.
            _messagingService.Send(new ChangeLoginViewMessage(ViewKey.LoginStart, LoginData));

            return true;
        }

        private async Task LoginAction()
        {
            // A second tap while a login runs finds IsBusy already true and does nothing.
            if (!IsBusy)
            {
                IsBusy = true;

                try
                {
                    // The check happens before any network call; for example a five-character
                    // password like "abc12" only sets InlineError, while six or more characters go
                    // on to authenticate.
                    if (Password == null || Password.Length < 6)
                    {
                        InlineError = Translate.GetTranslation("login.error_passwordshort", "Password must be at least #MIN_CHARS# characters long.", new Dictionary<string, string>() { { "MIN_CHARS", "6" } }, true);
                    }
                    else
                    {
                        //Do the signin 
                        string mobileNumber = LoginData.FullPhoneNumber;
                        // The phone method receives a dictionary keyed by its own MobileNumberKey
                        // and PasswordKey constants, with the number built from
                        // LoginData.FullPhoneNumber.
                        AuthenticationResponse resp = await _method.Authenticate(new Dictionary<string, string>() {
                            { AuthenticationMethodPhone.MobileNumberKey, mobileNumber },
                            { AuthenticationMethodPhone.PasswordKey, Password }
                        });

                        switch (resp.ResponseCode)
                        {
                            case AuthenticationResponseCode.Success:
                                // User id and token are stored before any data refresh, so the
                                // following update calls run with the new credentials.
                                _auth.SetUserId(resp.UserId);
                                _auth.SetToken(resp.Token);
                                // When the current application is not QuaviVioApp, the credentials
                                // are stored but no data refresh and no Enter message follow, so
                                // the view does not change.
                                if (Application.Current is QuaviVioApp creator)
                                {
                                    // The order matters: application data is refreshed first, then
                                    // IsLoggedIn is checked, and only a logged-in user gets the
                                    // user-data update, quota update and success event.
                                    await creator.UpdateApplicationData();

                                    // If the refresh leaves the user logged out, the Enter message
                                    // below is still sent, only without the user-data calls and
                                    // tracking.
                                    if (_auth.IsLoggedIn)
                                    {
                                        await creator.UpdateUserDataAsync(false);
                                        await creator.OpenQuotaForegroundUpdate();

                                        GarmeRia.Core.Tracker.TrackEvent("Login_Success", new Dictionary<string, string>()
                                            {
                                                {"Language", GarmeRia.Package.Translator.Translate.GetLoadedCulture() },
                                                {"GPAppVersion", AppConfig.Version.ToString() },
                                                {"GPCountry", LoginData.CountryCodeInfo?.CountryCode },
                                                {"CarrierId", LoginData.CarrierId.ToString() },
                                                {"CarrierName", LoginData.CarrierName},
                                                {"ReferralCode", LoginData.ReferredCode },
                                                {"UserId", resp.UserId }
                                            });
                                    }

                                    // The Enter action carries the currently loaded culture so the
                                    // receiver knows which language is active.
                                    _messagingService.Send(new AppActionMessage(AppAction.Enter) { LoadedLanguage = GarmeRia.Package.Translator.Translate.GetLoadedCulture() });
                                }
                                break;
                            case AuthenticationResponseCode.InvalidLogin:
                                // Wrong credentials stay on this page with an inline error; the
                                // tracking event may log null fields when CountryCodeInfo or the
                                // carrier values are missing.
                                InlineError = Translate.GetTranslation("login.error_invalidlogin", "Username and password do not match.");

                                GarmeRia.Core.Tracker.TrackEvent("Login_IncorrectPassword", new Dictionary<string, string>()
                                    {
                                        {"Language", GarmeRia.Package.Translator.Translate.GetLoadedCulture() },
                                        {"GPAppVersion", AppConfig.Version.ToString() },
                                        {"GPCountry", LoginData.CountryCodeInfo?.CountryCode },
                                        {"CarrierId", LoginData.CarrierId.ToString() },
                                        {"CarrierName", LoginData.CarrierName},
                                        {"ReferralCode", LoginData.ReferredCode },
                                        {"UserId", resp.UserId }
                                    });
                                break;
                            default:
                                // Any other response code, for example a server-side failure, ends
                                // in a system error dialog that includes the code and the server's
                                // error message.
                                Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText, $"Unexpected response code while authenticating {resp.ResponseCode}. {resp.ErrorMessage}");
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from authentication, data refresh or tracking is caught here
                    // and shown as an unexpected error instead of leaving the command.
                    Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText, $"Exception while trying to log into the application", ex);
                }
                finally
                {
                    // Clears the flag on success, error or exception so the button works again.
                    IsBusy = false;
                }
            }
        }

        private async Task ForgotPasswordAction(LinkData linkData)
        {
            // Shares the same busy guard as LoginAction, so a reset cannot start while a login is
            // in progress.
            if (!IsBusy)
            {
                IsBusy = true;
                try
                {
                    // ShouldResendReset decides the branch: when it is false no confirmation is
                    // sent, and the code only confirms that the server answers before showing the
                    // reset view.
                    if (!_settings.ShouldResendReset(LoginData?.FullPhoneNumber))
                    {
                        //Check if we have service
                        ResponseServerTime time = await new RequestServerTime().DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);
                        // A failed server-time request shows the network error and keeps the user
                        // on this page.
                        if (!time.IsSuccess())
                        {
                            Page.ShowNetworkError(time);
                        }
                        else
                        {
                            // The current password is copied into LoginData before switching,
                            // because the message carries LoginData and not this view model.
                            LoginData.Password = Password;
                            _messagingService.Send(new ChangeLoginViewMessage(ViewKey.ResetPassword, LoginData));
                        }
                    }
                    else
                    {
                        //We can send the reset
                        RequestSendConfirmation request = new RequestSendConfirmation();
                        // The request asks for a password-reset confirmation to the full phone
                        // number in the loaded culture, with CarrierId given as 0.
                        RequestSendConfirmationData data = new RequestSendConfirmationData()
                        {
                            CarrierId = 0,
                            Language = Translate.GetLoadedCulture(),
                            MobileNumber = LoginData.FullPhoneNumber,
                            Mode = RequestSendConfirmationMode.PasswordReset
                        };

                        ResponseGeneric response = await request.DoRequestAsync<RequestSendConfirmationData, ResponseGeneric>(data, _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

                        // The busy flag is cleared as soon as the response arrives, before the
                        // response code is handled; the finally block clears it again.
                        IsBusy = false;

                        if (!response.IsSuccess())
                        {
                            Page.ShowNetworkError(response);
                        }
                        else
                        {
                            switch (response.Code)
                            {
                                // Code 0 moves to the reset view after logging a recovery event,
                                // with the password saved into LoginData as in the other branch.
                                case 0:
                                    LoginData.Password = Password;

                                    GarmeRia.Core.Tracker.TrackEvent("Login_RecoverPassword_Sent",
                                                                         new Dictionary<string, string>(){
                                                                                                    {"Language", GarmeRia.Package.Translator.Translate.GetLoadedCulture() },
                                                                                                    {"GPAppVersion", AppConfig.Version.ToString() },
                                                                                                    {"GPCountry", LoginData.CountryCodeInfo?.CountryCode },
                                                                                                    {"CarrierId", LoginData.CarrierId.ToString() },
                                                                                                    {"CarrierName", LoginData.CarrierName},
                                                                                                    {"ReferralCode", LoginData.ReferredCode }
                                                                                                    }
                                                                        );

                                    _messagingService.Send(new ChangeLoginViewMessage(ViewKey.ResetPassword, LoginData));
                                    break;
                                // Code 1001 is shown as the reset limit for this number and
                                // tracked under the error key, without leaving the page.
                                case 1001:
                                    InlineError = Translate.GetTranslation("login.error_maxpasswordreset", "You have hit the maximum number of resets available for this phone number.");
                                    GarmeRia.Core.Tracker.TrackEvent("Registration_StepTwo_Error", new Dictionary<string, string>() { { "ERROR_KEY", "login.error_maxpasswordreset" } });
                                    break;
                                default:
                                    Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText, $"Unimplemented RequestSendConfirmation response code: {response.Code} - {response.Message}");
                                    break;
                            }

                            // Runs for any successful response whatever its code, including 1001
                            // and unknown codes, so the reset time for this number is recorded in
                            // UTC each time.
                            _settings.UpdateResetSent(LoginData?.FullPhoneNumber, DateTime.UtcNow);
                        }
                    }
                }
                finally
                {
                    // Always clears the flag, including when a request throws, since this method
                    // has no catch block.
                    IsBusy = false;
                }
            }
        }
    }
}
