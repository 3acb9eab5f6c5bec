/*
 * Completes phone sign-up by checking the SMS confirmation code, resending it on request, or going
 * back to edit the number. LoginData, handed over from the registration step, carries the phone
 * number, password, country, carrier and referral details used by every action. FinishAction sends
 * those details with the typed code to RegisterUser; on success it stores the token and user id,
 * refreshes application data through QuaviVioApp and sends an Enter message. ResendCodeAction only
 * opens a dialog, and its Resend choice runs ResendCodeRequest, which posts a registration-mode
 * confirmation request and records the send time in Settings. IsBusy is shared by FinishAction and
 * ResendCodeRequest, so only one of them runs a request at a time.
 */
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Pages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Device.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Authentication;
using GarmeRia.Package.Authentication.Network;
using GarmeRia.Package.AuthenticationPhone;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.Generic;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// View model for the SMS confirmation step that completes sign-up; it registers the user with
    /// the code, resends the code, or returns to edit the phone number.
    /// </summary>
    public class LoginRegisterConfirmViewModel : ViewModelBase, ILoginRegisterConfirmViewModel, ILoginViewModelData
    {
        /// <summary>
        /// Receives the token and user id after a successful registration; its IsLoggedIn then
        /// decides whether user data is fetched.
        /// </summary>
        private readonly Authentication _auth;
        /// <summary>
        /// Performs the RegisterUser call that turns the confirmation code into an account.
        /// </summary>
        private readonly AuthenticationMethodPhone _method;
        private readonly IAuthenticationSettings _authSettings;
        /// <summary>
        /// Supplies the device Uuid sent with the registration data.
        /// </summary>
        private readonly IDeviceInfo _deviceInfo;
        /// <summary>
        /// Carries the view-change messages and the final Enter action to whoever listens for them.
        /// </summary>
        private readonly GarmeRia.Messaging.Common.Services.IMessagingService _messagingService;
        /// <summary>
        /// Provides the API endpoint and auth provider passed to the resend request, which
        /// _restService then executes.
        /// </summary>
        private readonly GarmeRia.Network.Common.Models.INetworkSettings _networkSettings;
        private readonly GarmeRia.Network.Common.Services.IRestService _restService;
        /// <summary>
        /// Holds per-number send times; ResendCodeRequest updates it after each reply that reaches
        /// the server.
        /// </summary>
        private readonly QuaviVio.Core.Services.Settings _settings;

        private LoginUserData _loginData;
        /// <summary>
        /// Shared with the other login views through ChangeLoginViewMessage. FinishAction,
        /// EditPhoneAction and the tracking calls read its members without a null check, so it must
        /// be set before any command runs.
        /// </summary>
        public LoginUserData LoginData
        {
            get
            {
                return _loginData;
            }
            set
            {
                // ConfirmationSentTo depends on LoginData, so it is re-announced only when
                // LoginData actually changes.
                if (SetProperty(ref _loginData, value))
                {
                    NotifyWatchers(nameof(ConfirmationSentTo));
                }
            }
        }

        /// <summary>
        /// Does not send a code directly; it first asks the user through a choice dialog.
        /// </summary>
        public ICommand ResendCodeCommand { get; }

        /// <summary>
        /// Returns to the start view with the phone details kept and both passwords cleared.
        /// </summary>
        public ICommand EditPhoneCommand { get; }

        /// <summary>
        /// Submits the typed code and, when the server accepts it, finishes registration and enters
        /// the app.
        /// </summary>
        public ICommand FinishCommand { get; }

        /// <summary>
        /// Rebuilt on every OnAppearing so it follows the currently loaded translations.
        /// </summary>
        private string _editPhoneHtml;
        public string EditPhoneHtml
        {
            get
            {
                return _editPhoneHtml;
            }
            set
            {
                SetProperty(ref _editPhoneHtml, value);
            }
        }

        private string _resendCodeHtml;
        public string ResendCodeHtml
        {
            get
            {
                return _resendCodeHtml;
            }
            set
            {
                SetProperty(ref _resendCodeHtml, value);
            }
        }

        /// <summary>
        /// Computed on each read with no backing field, so the view learns of a change only through
        /// the LoginData setter. If FullPhoneNumber holds digits d, the text ends with a space, a
        /// plus sign and d.
        /// </summary>
        public string ConfirmationSentTo
        {
            get
            {
                // A plus sign is prefixed because FullPhoneNumber is shown here without one.
                // Reading this while LoginData is null throws.
                return Translate.GetTranslation("login.confirmation_tag", "Please enter the confirmation code sent to you via SMS") + " +" + LoginData.FullPhoneNumber;
            }
        }

        /// <summary>
        /// Bound to the code input; FinishAction checks only that it is not null or empty before
        /// sending it.
        /// </summary>
        private string _confirmationCode;
        public string ConfirmationCode
        {
            get
            {
                return _confirmationCode;
            }
            set
            {
                SetProperty(ref _confirmationCode, value);
            }
        }

        /// <summary>
        /// Cleared at the start of a resend or finish; set for blank input and for known server
        /// codes, while unexpected failures go to dialogs instead.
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
        /// Every dependency is null-checked, so a missing registration fails when the view model is
        /// built rather than at the first tap.
        /// </summary>
        public LoginRegisterConfirmViewModel(Authentication auth,
                                             AuthenticationMethodPhone method,
                                             IAuthenticationSettings authSettings,
                                             IDeviceInfo deviceInfo,
                                             GarmeRia.Messaging.Common.Services.IMessagingService messagingService,
                                             GarmeRia.Network.Common.Models.INetworkSettings networkSettings,
                                             GarmeRia.Network.Common.Services.IRestService restService,
                                             QuaviVio.Core.Services.Settings settings)
        {
            _auth = auth ?? throw new ArgumentNullException(nameof(auth));
            _method = method ?? throw new ArgumentNullException(nameof(method));
            _authSettings = authSettings ?? throw new ArgumentNullException(nameof(authSettings));
            _deviceInfo = deviceInfo ?? throw new ArgumentNullException(nameof(deviceInfo));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));

            // Command takes a plain Action, so each async lambda runs as fire-and-forget and each
            // action keeps its own IsBusy handling.
            FinishCommand = new Command(async () => await FinishAction());
            EditPhoneCommand = new Command(async () => await EditPhoneAction());
            ResendCodeCommand = new Command(async () => await ResendCodeAction());
        }

        /// <summary>
        /// Link text and back availability are set each time the view appears, not once at load.
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();

            // The anchors have no href; the view is left to route a tap on each link to
            // EditPhoneCommand or ResendCodeCommand.
            EditPhoneHtml = Translate.GetTranslation("login.confirm_wrongphone", "Incorrect mobile number?", null, false) + " <a>" + Translate.GetTranslation("dialog.confirm_edit", "Edit") + "</a>";
            ResendCodeHtml = Translate.GetTranslation("login.confirm_nocode", "No confirmation code?", null, false) + " <a>" + Translate.GetTranslation("dialog.confirm_resend", "Resend") + "</a>";

            // Enables back so presses reach OnBackButton below.
            IsBackAvailable = true;
        }

        public override bool OnBackButton()
        {
            // Back goes to the registration view, not the start view, and passes LoginData along
            // so the registration form stays filled.
            _messagingService.Send(new ChangeLoginViewMessage(ViewKey.Register, LoginData));
            // True consumes the press, so the view change above is the only navigation that
            // follows it.
            return true;
        }

        /// <summary>
        /// Runs without the IsBusy guard, so it can be tapped while a finish or resend request is
        /// still pending.
        /// </summary>
        private async Task EditPhoneAction()
        {
            // Both passwords are cleared so an edited phone number does not carry over a password
            // set up for the old one.
            LoginData.Password = null;
            LoginData.PasswordConfirm = null;

            // The start view receives the same LoginData object, so the country, carrier and
            // referral details stay filled in.
            _messagingService.Send(new ChangeLoginViewMessage(ViewKey.LoginStart, LoginData));

            // Awaits an already-finished delay only so the async method has an await; it does not
            // yield.
            await Task.Delay(0);
        }

        /// <summary>
        /// Only shows a dialog; a confirmation request is sent only if the user picks the third
        /// response.
        /// </summary>
        private async Task ResendCodeAction()
        {
            // Cleared before the dialog so an earlier limit message does not stay on screen next
            // to a new attempt.
            InlineError = null;

            // Wait has no callback and the no response is null, so choosing Wait just closes the
            // dialog. MINUTES is passed as 10, but the fallback text has no #MINUTES# token, so
            // the number appears only in a translation that contains it.
            Page.ShowDialogChoose(
                title: Translate.GetTranslation("login.confirmcoderesend_title", "Confirm resend"),
                message: Translate.GetTranslation("login.confirmcoderesend_message", "Code resending is not immediate.  Do you want to wait a little longer before retrying?", new Dictionary<string, string>() { { "MINUTES", "10" } }),
                yesResponse: Translate.GetTranslation("dialog.wait", "Wait"),
                noResponse: null,
                thirdResponse: Translate.GetTranslation("dialog.resend", "Resend"),
                chooseNo: null,
                chooseThird: async () => await ResendCodeRequest(),
                style: "GeoDialogInfoChoose");

            await Task.Delay(0);
        }

        /// <summary>
        /// Guarded by IsBusy, so choosing Resend again while a request is still running does
        /// nothing.
        /// </summary>
        private async Task ResendCodeRequest()
        {
            if (!IsBusy)
            {
                IsBusy = true;
                try
                {
                    //RequestSendConfirmation
                    RequestSendConfirmation request = new RequestSendConfirmation();
                    // Mode Registration asks for a sign-up code; the login view uses the same
                    // request type with PasswordReset. CarrierId is always sent as 0.
                    RequestSendConfirmationData data = new RequestSendConfirmationData()
                    {
                        CarrierId = 0,
                        Language = Translate.GetLoadedCulture(),
                        MobileNumber = LoginData?.FullPhoneNumber,
                        Mode = RequestSendConfirmationMode.Registration
                    };

                    // Tracked before the request, so this event counts taps on Resend, not
                    // successful sends.
                    GarmeRia.Core.Tracker.TrackEvent("Registration_StepThree_Resend", new Dictionary<string, string>()
                                                                                {
                                                                                    {"Language", GarmeRia.Package.Translator.Translate.GetLoadedCulture() },
                                                                                    {"GPAppVersion", AppConfig.Version.ToString() },
                                                                                    {"GPCountry", LoginData.CountryCodeInfo?.CountryCode },
                                                                                    {"CarrierId", LoginData.CarrierId.ToString() },
                                                                                    {"CarrierName", LoginData.CarrierName},
                                                                                    {"ReferralCode", LoginData.ReferredCode }
                                                                                });

                    // Sends the request with the endpoint and auth provider from the network
                    // settings and waits for the generic reply.
                    ResponseGeneric response = await request.DoRequestAsync<RequestSendConfirmationData, ResponseGeneric>(data, _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

                    // A failed result means no usable server reply, so no send time is stored and
                    // no code is checked.
                    if (!response.IsSuccess())
                    {
                        Page.ShowNetworkError(response);
                        // The return is inside try, so finally still clears IsBusy.
                        return;
                    }

                    // Recorded after any reply that reached the server, before the code is
                    // checked, so a limit reply also counts as a send. This uses the same record
                    // as the login view's reset check for this number.
                    _settings.UpdateResetSent(LoginData?.FullPhoneNumber, DateTime.UtcNow);

                    switch (response.Code)
                    {
                        // The code was sent; nothing changes on screen and the user stays here to
                        // enter the new code.
                        case 0:
                            break;
                        case 1001:
                            // Reuses the reset-limit translation key with a different fallback
                            // text; when a translation exists, the user sees the reset wording.
                            InlineError = Translate.GetTranslation("login.error_maxpasswordreset", "You have hit the maximum number of confirmation codes.");
                            break;
                        // Any other code shows the server code and message in a system dialog,
                        // keeping the user on this view.
                        default:
                            Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText, $"Unexpected response code when requesting the confirmation code. {response.Code} {response.Message}");
                            break;
                    }
                }
                finally
                {
                    // Runs after the early return on a network error too, so Resend can be used
                    // again.
                    IsBusy = false;
                }
            }
        }

        private async Task FinishAction()
        {
            if (IsBusy)
            {
                return;
            }
            try
            {
                // A tap while busy returns above, outside try, so finally does not clear IsBusy
                // while the first request is still running.
                if (!IsBusy)
                {
                    // Clears the previous error before checking, so only this attempt's result is
                    // shown.
                    InlineError = null;

                    // Set before the blank check, so even the blank-code path passes through
                    // finally and stays consistent.
                    IsBusy = true;
                    // Only blank input is rejected here; format and correctness are left to the
                    // server.
                    if (String.IsNullOrEmpty(ConfirmationCode))
                    {
                        // No request is made; the finally block clears IsBusy so the user can
                        // correct the code and retry.
                        InlineError = Translate.GetTranslation("login.error_confirmcodemissing", "Confirmation code cannot be blank.");
                    }
                    else {
                        // Tracked when a code is submitted, before the server answers, so it
                        // counts attempts, not confirmed codes.
                        GarmeRia.Core.Tracker.TrackEvent("Registration_StepThree_Success", new Dictionary<string, string>()
                                                                                        {
                                                                                            {"Language", GarmeRia.Package.Translator.Translate.GetLoadedCulture() },
                                                                                            {"GPAppVersion", AppConfig.Version.ToString() },
                                                                                            {"GPCountry", LoginData.CountryCodeInfo?.CountryCode },
                                                                                            {"CarrierId", LoginData.CarrierId.ToString() },
                                                                                            {"CarrierName", LoginData.CarrierName},
                                                                                            {"ReferralCode", LoginData.ReferredCode }
                                                                                        });

                        // The password is the one entered and stored in LoginData during
                        // registration, not typed here. The country is sent by name, and is null
                        // when CountryCodeInfo is null.
                        Dictionary<string, string> dictData = new Dictionary<string, string>() {
                                { AuthenticationMethodPhone.MobileNumberKey, LoginData.FullPhoneNumber },
                                { AuthenticationMethodPhone.PasswordKey, LoginData.Password },
                                { AuthenticationMethodPhone.ConfirmationPasswordKey, ConfirmationCode },
                                { AuthenticationMethodPhone.CountryKey, LoginData.CountryCodeInfo?.Name },
                                { AuthenticationMethodPhone.UuidKey, _deviceInfo.Uuid },
                                { AuthenticationMethodPhone.ReferralCodeKey, LoginData.ReferredCode }
                            };

                        // Uses the phone method's registration call, which both creates the
                        // account and checks the code.
                        AuthenticationResponse resp = await _method.RegisterUser(dictData);
                        // Transport failures are handled here; only replies that reached the
                        // server go to the code switch.
                        if (!resp.IsSuccess())
                        {
                            Page.ShowNetworkError(resp);
                            // Returns inside try, so finally still clears IsBusy after the network
                            // error is shown.
                            return;
                        }

                        switch (resp.ResponseCode)
                        {
                            case AuthenticationResponseCode.Success:
                                // Token and user id must be set before UpdateApplicationData so
                                // the refresh runs as the new user.
                                _auth.SetToken(resp.Token);
                                _auth.SetUserId(resp.UserId);

                                // Unlike the login view, no quota update follows the data refresh
                                // here.
                                if (Application.Current is QuaviVioApp creator)
                                {
                                    await creator.UpdateApplicationData();
                                    // Checked after the refresh; when false, user data is not
                                    // fetched, but the success event and Enter below still run.
                                    if (_auth.IsLoggedIn)
                                    {
                                        await creator.UpdateUserDataAsync(false);
                                    }
                                }
                                // Tracked only after the server accepted the code, so it counts
                                // completed registrations, unlike the step-three event above.
                                GarmeRia.Core.Tracker.TrackEvent("Registration_StepFour_Success", new Dictionary<string, string>()
                                                                                                {
                                                                                                    {"Language", GarmeRia.Package.Translator.Translate.GetLoadedCulture() },
                                                                                                    {"GPAppVersion", AppConfig.Version.ToString() },
                                                                                                    {"GPCountry", LoginData.CountryCodeInfo?.CountryCode},
                                                                                                    {"CarrierId", LoginData.CarrierId.ToString() },
                                                                                                    {"CarrierName", LoginData.CarrierName},
                                                                                                    {"ReferralCode", LoginData.ReferredCode },
                                                                                                    {"UserId", resp.UserId }
                                                                                                });
                                // Unlike the login view, no language is attached and Enter is sent
                                // whether or not QuaviVioApp was found.
                                _messagingService.Send(new AppActionMessage(AppAction.Enter));
                                break;
                            // Each failure is tracked with the translation key of the message
                            // shown, so analytics and the UI stay matched.
                            case AuthenticationResponseCode.Unavailable:
                                GarmeRia.Core.Tracker.TrackEvent("Registration_StepFour_Error", new Dictionary<string, string>()
                                                                                                {
                                                                                                    {"ERROR_KEY", "dialog.error_nonetwork" }
                                                                                                });
                                // A no-network reply is shown inline, so the user can retry from
                                // the same view without closing a dialog.
                                InlineError = QuickTranslate.ErrorNoNetworkText;
                                break;
                            case AuthenticationResponseCode.InvalidLogin:
                                GarmeRia.Core.Tracker.TrackEvent("Registration_StepFour_Error", new Dictionary<string, string>()
                                                                                                {
                                                                                                    {"ERROR_KEY", "login.error_confirmationerror" }
                                                                                                });
                                // The user stays on this view with the typed code, so they can
                                // correct it or request a new one.
                                InlineError = Translate.GetTranslation("login.error_confirmationerror", "Confirmation Code is incorrect or expired.");
                                break;
                            // This and the following cases show a system dialog with the server's
                            // error message, and the user remains on this view.
                            case AuthenticationResponseCode.PreconditionFailed:
                                GarmeRia.Core.Tracker.TrackEvent("Registration_StepFour_Error", new Dictionary<string, string>()
                                                                                                {
                                                                                                    {"ERROR_KEY", "dialog.error_unexpectedMalFormed" }
                                                                                                });
                                Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText, $"Unexpected MalFormed error when resetting the password. {resp.ErrorMessage}");
                                break;
                            case AuthenticationResponseCode.UnknownException:
                                GarmeRia.Core.Tracker.TrackEvent("Registration_StepFour_Error", new Dictionary<string, string>()
                                                                                                {
                                                                                                    {"ERROR_KEY", "dialog.error_unexpectedException" }
                                                                                                });
                                Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText, $"Unexpected Exeptions error when resetting the password. {resp.ErrorMessage}");
                                break;
                            default:
                                GarmeRia.Core.Tracker.TrackEvent("Registration_StepFour_Error", new Dictionary<string, string>()
                                                                                                {
                                                                                                    {"ERROR_KEY", "dialog.error_unexpectedDefault" }
                                                                                                });
                                // Includes the raw response code in the dialog text, so codes this
                                // switch does not handle can still be identified.
                                Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText, $"Unexpected Exeptions response code. {resp.ResponseCode} {resp.ErrorMessage}");
                                break;
                        }
                    }
                }

            }
            finally
            {
                // Clears IsBusy on every path that entered try, including the early return after a
                // network error and an exception thrown by an awaited call.
                IsBusy = false;
            }
        }
    }
}
