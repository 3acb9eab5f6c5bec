/*
 * Drives the second registration step of a phone-based sign-up. It collects a password and its
 * confirmation, age and terms checkboxes and an optional referral code, validates them, and moves
 * the login flow on by sending ChangeLoginViewMessage through the messaging service. State travels
 * between login views inside LoginData. OnLoad copies it into the bound properties, and
 * GenerateLoginData copies the properties back into a fresh LoginUserData before each navigation,
 * so entered values survive leaving the view. Terms and privacy links open an in-app page whose
 * back action returns here with that snapshot. Registering either checks the server time or sends
 * a confirmation code, depending on the stored resend state for the phone number.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Pages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Core;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Network;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Authentication;
using GarmeRia.Package.AuthenticationPhone;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Components;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// Exposes LoginData through ILoginViewModelData so the flow can hand the same user data from
    /// view to view. It should be assigned before OnLoad and before any command runs.
    /// </summary>
    public class LoginRegisterViewModel : ViewModelBase, ILoginRegisterViewModel, ILoginViewModelData
    {
        /// <summary>
        /// Both values are substituted as href targets into the translated terms text in OnLoad,
        /// and LinkAction matches the tapped link's tag against them with Contains.
        /// </summary>
        private const string TERMS_LINK = "app:TermsCommand";
        private const string PRIVACY_LINK = "app:PrivacyCommand";

        /// <summary>
        /// Shared state for the login flow. It is replaced with a new snapshot by GenerateLoginData
        /// whenever this view navigates away, and it is read lazily by the back-action closure.
        /// </summary>
        public LoginUserData LoginData { get; set; }

        //---------------------------
        // Networking
        //---------------------------

        private readonly IRestService _restService;
        private readonly IMessagingService _messagingService;
        private readonly INetworkSettings _networkSettings;
        private readonly IAuthenticationSettings _authSettings;
        /// <summary>
        /// Holds per-number resend state, used by ShouldResendReset and UpdateResetSent to pick
        /// which registration path runs.
        /// </summary>
        private readonly Settings _settings;

        //---------------------------
        // Properties
        //---------------------------

        private string _password;

        /// <summary>
        /// Password and ConfirmPassword are bound to the entry fields, compared in RegisterAction,
        /// and copied into LoginData by GenerateLoginData.
        /// </summary>
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        private string _confirmPassword;

        public string ConfirmPassword
        {
            get => _confirmPassword;
            set => SetProperty(ref _confirmPassword, value);
        }

        private string _newPassPlaceholder;

        public string NewPassPlaceholder
        {
            get => _newPassPlaceholder;
            set => SetProperty(ref _newPassPlaceholder, value);
        }

        private string _oldEnoughHtml;

        public string OldEnoughHtml
        {
            get => _oldEnoughHtml;
            set => SetProperty(ref _oldEnoughHtml, value);
        }

        private string _termsHtml;

        public string TermsHtml
        {
            get => _termsHtml;
            set => SetProperty(ref _termsHtml, value);
        }

        private bool _ageConfirm;

        public bool AgeConfirm
        {
            get => _ageConfirm;
            set => SetProperty(ref _ageConfirm, value);
        }

        private bool _termsConfirm;

        public bool TermsConfirm
        {
            get => _termsConfirm;
            set => SetProperty(ref _termsConfirm, value);
        }

        private bool _referredByFriend;

        public bool ReferredByFriend
        {
            get => _referredByFriend;
            set => SetProperty(ref _referredByFriend, value);
        }

        private string _referralCode;

        public string ReferralCode
        {
            get => _referralCode;
            set => SetProperty(ref _referralCode, value);
        }

        /// <summary>
        /// Holds at most one password message; InlineErrorChecks below holds at most one checkbox
        /// or referral message. Null means nothing is shown.
        /// </summary>
        private string _inlineErrorPassword;

        public string InlineErrorPassword
        {
            get => _inlineErrorPassword;
            set => SetProperty(ref _inlineErrorPassword, value);
        }

        private string _inlineErrorChecks;

        public string InlineErrorChecks
        {
            get => _inlineErrorChecks;
            set => SetProperty(ref _inlineErrorChecks, value);
        }

        //---------------------------
        // Commands
        //---------------------------

        public ICommand RegisterCommand { get; }
        public ICommand LinkClickedCommand { get; }

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException at once
        /// rather than failing later inside a command.
        /// </summary>
        public LoginRegisterViewModel(IRestService restService, IMessagingService messagingService, INetworkSettings networkSettings, IAuthenticationSettings authSettings, Settings settings)
        {
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _authSettings = authSettings ?? throw new ArgumentNullException(nameof(authSettings));
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));

            // LinkClickedCommand receives the tapped link's data as its parameter, while
            // RegisterCommand takes none.
            LinkClickedCommand = new Command(async (data) => await LinkAction(data));
            RegisterCommand = new Command(async () => await RegisterAction());
        }

        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);

            // The #TERMS_LINK# and #PRIVACY_LINK# tokens are replaced with the constants, so the
            // links rendered in TermsHtml carry exactly the tags LinkAction later tests.
            TermsHtml = Translate.GetTranslation("login.html_agree_terms", "I agree to the <a href=\"#TERMS_LINK#\">terms and conditions</a> and the <a href=\"#PRIVACY_LINK#\">privacy policy</a>.", new System.Collections.Generic.Dictionary<string, string> { { "TERMS_LINK", TERMS_LINK }, { "PRIVACY_LINK", PRIVACY_LINK } }, false);
            // The 6 here must match the minimum length enforced in RegisterAction, and the 16
            // below matches the too-young message, or the hints and the checks disagree.
            NewPassPlaceholder = Translate.GetTranslation("login.newpassword_placeholder", "At least #MIN_CHARS# characters.", new System.Collections.Generic.Dictionary<string, string> { { "MIN_CHARS", "6" } });
            OldEnoughHtml = Translate.GetTranslation("login.registration_old_enough", "I confirm that I am at least #MIN_AGE# years of age.", new System.Collections.Generic.Dictionary<string, string> { { "MIN_AGE", "16" } }, false);

            // Restores what the user entered before, for example after returning from the terms
            // page. A null LoginData leaves the passwords and referral code null and all three
            // checkboxes false.
            Password = LoginData?.Password;
            ConfirmPassword = LoginData?.PasswordConfirm;
            TermsConfirm = LoginData?.TermsAccpeted ?? false;
            AgeConfirm = LoginData?.AgeConfirmed ?? false;
            ReferredByFriend = LoginData?.ReferredByAFriend ?? false;
            ReferralCode = LoginData?.ReferredCode;
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // Enables back navigation for this view, which OnBackButton handles.
            IsBackAvailable = true;
        }

        /// <summary>
        /// Going back leads to the start view and carries LoginData so earlier input stays
        /// available. Returning true marks the back press as handled.
        /// </summary>
        public override bool OnBackButton()
        {
            _messagingService.Send(new ChangeLoginViewMessage(ViewKey.LoginStart, LoginData));

            return true;
        }

        /// <summary>
        /// Only LinkData parameters are acted on; anything else falls through to the completed
        /// delay. For a tag containing "app:TermsCommand" the first branch runs.
        /// </summary>
        private async Task LinkAction(object data)
        {
            if (data is LinkData linkData)
            {
                string action = linkData?.Tag ?? string.Empty;

                Log.Info("Link Clicked " + action);

                if (action.Contains(TERMS_LINK))
                {
                    // Snapshotting before navigating lets the Register view be rebuilt with the
                    // same password, checkbox and referral values when the user comes back.
                    LoginData = GenerateLoginData();

                    string url = AppConfig.GetTermsUrl(true);

                    // The back action reads the LoginData property when it runs, not when it is
                    // created. It asks for the Register view again, whose OnLoad then reloads the
                    // fields.
                    _messagingService.Send(new LoginInAppUrl
                    {
                        Url = url,
                        OnBackAction = () => PerformBackAction(LoginData)
                    });
                }
                else if (action.Contains(PRIVACY_LINK))
                {
                    LoginData = GenerateLoginData();

                    string url = AppConfig.GetPrivacyUrl(true);

                    _messagingService.Send(new LoginInAppUrl
                    {
                        Url = url,
                        OnBackAction = () => PerformBackAction(LoginData)
                    });
                }
                else
                {
                    Log.Critical("Unexpected Link Command " + action);
                }
            }

            // So the function is awaitable
            await Task.Delay(0);
        }

        /// <summary>
        /// Builds a new LoginUserData from the phone fields of the current LoginData plus the
        /// values currently bound on this view. Only the listed fields are set. LoginData must not
        /// be null here, because its properties are read without a null check.
        /// </summary>
        private LoginUserData GenerateLoginData()
        {
            LoginUserData loginData = new LoginUserData
            {
                PhoneEntered = LoginData.PhoneEntered,
                CountryCodeInfo = LoginData.CountryCodeInfo,
                FullPhoneNumber = LoginData.FullPhoneNumber,
                Password = Password,
                PasswordConfirm = ConfirmPassword,
                AgeConfirmed = AgeConfirm,
                TermsAccpeted = TermsConfirm,
                ReferredByAFriend = ReferredByFriend,
                ReferredCode = ReferralCode
            };

            return loginData;
        }


        /// <summary>
        /// Sends the flow back to this Register view with the saved snapshot.
        /// </summary>
        private void PerformBackAction(LoginUserData loginData)
        {
            _messagingService.Send(new ChangeLoginViewMessage(ViewKey.Register, loginData));
        }


        /// <summary>
        /// Validates input, then either checks connectivity or requests a confirmation code, and
        /// navigates to RegisterConfirm on success. The IsBusy guard ignores taps while a run is in
        /// progress. The finally block clears it on every exit, including the early return after a
        /// failed server-time check.
        /// </summary>
        private async Task RegisterAction()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                // Check Password
                bool inputsValid = true;

                // Both inline errors are cleared first, so messages from a previous attempt do not
                // linger when this one passes.
                InlineErrorPassword = null;
                InlineErrorChecks = null;

                // The password checks and the checkbox checks are separate chains, so one error of
                // each kind can show together, but within a chain only the first failure is
                // reported. For example, password "abc" with age unchecked sets the too-short and
                // too-young messages, and terms are not checked. Each failure is also tracked with
                // its translation key.
                if (string.IsNullOrEmpty(Password) || Password.Length < 6)
                {
                    InlineErrorPassword = Translate.GetTranslation("login.error_passwordshort", "Password must be at least #MIN_CHARS# characters.", new System.Collections.Generic.Dictionary<string, string> { { "MIN_CHARS", "6" } });

                    Tracker.TrackEvent("Registration_StepTwo_Error", new System.Collections.Generic.Dictionary<string, string>
                    {
                        {"ERROR_KEY", "login.error_passwordshort"}
                    });

                    inputsValid = false;
                }
                else if (string.IsNullOrEmpty(ConfirmPassword) || !Password.Equals(ConfirmPassword))
                {
                    InlineErrorPassword = Translate.GetTranslation("login.error_passwordmismatch", "Passwords not matching");

                    Tracker.TrackEvent("Registration_StepTwo_Error", new System.Collections.Generic.Dictionary<string, string>
                    {
                        {"ERROR_KEY", "login.error_passwordmismatch"}
                    });

                    inputsValid = false;
                }

                // Check booleans
                if (!AgeConfirm)
                {
                    InlineErrorChecks = Translate.GetTranslation("login.error_tooyoung", "You are not old enough to proceed.", new System.Collections.Generic.Dictionary<string, string> { { "MIN_AGE", "16" } });

                    Tracker.TrackEvent("Registration_StepTwo_Error", new System.Collections.Generic.Dictionary<string, string>
                    {
                        {"ERROR_KEY", "login.error_tooyoung"}
                    });

                    inputsValid = false;
                }
                else if (!TermsConfirm)
                {
                    InlineErrorChecks = Translate.GetTranslation("login.error_acceptpolicies", "You have to agree to the terms to proceed.");

                    Tracker.TrackEvent("Registration_StepTwo_Error", new System.Collections.Generic.Dictionary<string, string>
                    {
                        {"ERROR_KEY", "login.error_acceptpolicies"}
                    });

                    inputsValid = false;
                }
                else if (ReferredByFriend && string.IsNullOrEmpty(ReferralCode))
                {
                    InlineErrorChecks = Translate.GetTranslation("login.error_referralmissing", "Referral code cannot be empty");

                    Tracker.TrackEvent("Registration_StepTwo_Error", new System.Collections.Generic.Dictionary<string, string>
                    {
                        {"ERROR_KEY", "login.error_referralmissing"}
                    });

                    inputsValid = false;
                }

                // If Inputs are Valid try to register
                if (inputsValid)
                {
                    // When no resend is due for this phone number, no code is requested. The
                    // server-time request below only proves the API is reachable before moving on
                    // to RegisterConfirm.
                    if (!_settings.ShouldResendReset(LoginData?.FullPhoneNumber))
                    {
                        //---------------------------------------
                        // Network Test to ensure we can perform actions
                        //---------------------------------------

                        RequestServerTime request = new RequestServerTime();

                        ResponseServerTime serverTimeResponse = await request.DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

                        // A failed connectivity check shows the network error and stops before
                        // LoginData is replaced or any success event is tracked.
                        if (!serverTimeResponse.IsSuccess())
                        {
                            Page.ShowNetworkError(serverTimeResponse);
                            return;
                        }

                        //---------------------------
                        // Addition to support
                        // confirmation code call
                        //---------------------------

                        LoginData = GenerateLoginData();

                        // The friend event is sent in addition to the success event, not instead
                        // of it.
                        if (LoginData != null && LoginData.ReferredByAFriend)
                        {
                            Tracker.TrackEvent("Registration_StepTwo_Friend", new System.Collections.Generic.Dictionary<string, string>
                            {
                                {"Language", Translate.GetLoadedCulture()},
                                {"GPAppVersion", AppConfig.Version.ToString()},
                                {"GPCountry", LoginData.CountryCodeInfo?.CountryCode},
                                {"CarrierId", LoginData.CarrierId.ToString()},
                                {"CarrierName", LoginData.CarrierName}
                            });
                        }

                        Tracker.TrackEvent("Registration_StepTwo_Success", new System.Collections.Generic.Dictionary<string, string>
                        {
                            {"Language", Translate.GetLoadedCulture()},
                            {"GPAppVersion", AppConfig.Version.ToString()},
                            {"GPCountry", LoginData.CountryCodeInfo?.CountryCode},
                            {"CarrierId", LoginData.CarrierId.ToString()},
                            {"CarrierName", LoginData.CarrierName}
                        });

                        // The confirm view receives the snapshot taken only after validation and
                        // the network check passed.
                        _messagingService.Send(new ChangeLoginViewMessage(ViewKey.RegisterConfirm, LoginData));
                    }
                    else
                    {
                        // Only request a confirmation code when a resend is due
                        RequestSendConfirmation auth = new RequestSendConfirmation();

                        // Uses a carrier id of zero, the loaded culture and the full phone number,
                        // in registration mode.
                        RequestSendConfirmationData input = new RequestSendConfirmationData
                        {
                            CarrierId = 0,
                            Language = Translate.GetLoadedCulture(),
                            MobileNumber = LoginData?.FullPhoneNumber,
                            Mode = RequestSendConfirmationMode.Registration
                        };

                        ResponseGeneric response = await auth.DoRequestAsync(input, _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

                        // Network ok
                        if (response.IsSuccess())
                        {
                            // The send time is recorded in UTC as soon as the request succeeds at
                            // network level, before the response code is inspected. A 1001 reply
                            // therefore also counts as a send for ShouldResendReset.
                            _settings.UpdateResetSent(LoginData?.FullPhoneNumber, DateTime.UtcNow);

                            // Code 0 repeats the success path of the other branch. Any code other
                            // than 0 or 1001 shows a system error dialog with the code and
                            // message.
                            switch (response.Code)
                            {
                                // Success

                                case 0:
                                    LoginData = GenerateLoginData();

                                    // In this branch the friend event carries ReferralCode instead
                                    // of the carrier fields.
                                    if (LoginData != null && LoginData.ReferredByAFriend)
                                    {
                                        Tracker.TrackEvent("Registration_StepTwo_Friend", new System.Collections.Generic.Dictionary<string, string>
                                        {
                                            {"Language", Translate.GetLoadedCulture()},
                                            {"GPAppVersion", AppConfig.Version.ToString()},
                                            {"GPCountry", LoginData.CountryCodeInfo?.CountryCode},
                                            {"ReferralCode", LoginData.ReferredCode}
                                        });
                                    }

                                    Tracker.TrackEvent("Registration_StepTwo_Success", new System.Collections.Generic.Dictionary<string, string>
                                    {
                                        {"Language", Translate.GetLoadedCulture()},
                                        {"GPAppVersion", AppConfig.Version.ToString()},
                                        {"GPCountry", LoginData.CountryCodeInfo?.CountryCode},
                                        {"CarrierId", LoginData.CarrierId.ToString()},
                                        {"CarrierName", LoginData.CarrierName}
                                    });

                                    _messagingService.Send(new ChangeLoginViewMessage(ViewKey.RegisterConfirm, LoginData));

                                    break;

                                // Error Max Password Requests allowed
                                case 1001:
                                    InlineErrorChecks = Translate.GetTranslation("login.error_maxpasswordreset", "You have hit the maximum number of confirmation codes.");

                                    Tracker.TrackEvent("Registration_StepTwo_Error", new System.Collections.Generic.Dictionary<string, string>
                                    {
                                        {"ERROR_KEY", "login.error_maxpasswordreset"}
                                    });
                                    break;

                                default:
                                    Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText, $"Unexpected response code when requesting the confirmation code. {response.Code} {response.Message}");
                                    break;
                            }
                        }
                        else
                        {
                            // The request failed at network level, so no send time is stored and
                            // the view stays where it is.
                            Page.ShowNetworkError(response);
                        }
                    }
                }
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
