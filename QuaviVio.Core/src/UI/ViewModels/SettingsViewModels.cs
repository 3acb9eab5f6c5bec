/*
 * View models for three settings screens: the settings home menu, a contact form for users who are
 * not logged in, and an email update screen. They move between pages the same way. IViewFactory
 * builds a page and a callback copies Source, AccessLevel and LoginData into the new view model,
 * then a NavActionMessage goes out through the messaging service. The contact form checks the
 * address, shows a prompt and a confirmation dialog, then posts a support request. The email
 * screen asks for confirmation, writes the new address and a timestamp into the user's
 * demographics, then returns to the profile page.
 */
using QuaviVio.Core.Models;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Core;
using GarmeRia.Core.Extensions;
using GarmeRia.Core.Services;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.FileSystem.Common;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.NewtonSoft;
using GarmeRia.Package.Authentication;
using GarmeRia.Package.Authentication.Network;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Components;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// Settings menu. Each command navigates to a sub-page, opens an external URI, shares the log
    /// file or broadcasts a logout. Which menu items apply depends on AccessLevel and the logged-in
    /// state.
    /// </summary>
    public class SettingsHomeViewModel : SettingsViewModelBase, ISettingsHomeViewModel
    {
        /// <summary>
        /// Only read for IsLoggedIn, which picks between the FAQ dialog and the limited contact
        /// form in LoadContactUs.
        /// </summary>
        private readonly Authentication _auth;
        /// <summary>
        /// Supplies the app directory used to find the log file that SendLogAction shares.
        /// </summary>
        private readonly IFileSystemMobile _fileSystem;
        private readonly IDeviceService _deviceService;
        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;
        /// <summary>
        /// Used here only to get the debugging text that is written into the log before sharing.
        /// </summary>
        private readonly QuaviVioService _quaviVioService;
        /// <summary>
        /// Gets the user command.
        /// </summary>
        /// <value>The user command.</value>
        public ICommand UserCommand { get; }
        /// <summary>
        /// Gets the about command.
        /// </summary>
        /// <value>The about command.</value>
        public ICommand AboutCommand { get; }
        /// <summary>
        /// Gets the more command.
        /// </summary>
        /// <value>The more command.</value>
        public ICommand MoreCommand { get; }
        /// <summary>
        /// Gets the privacy command.
        /// </summary>
        /// <value>The privacy command.</value>
        public ICommand PrivacyCommand { get; }
        /// <summary>
        /// Gets the terms command.
        /// </summary>
        /// <value>The terms command.</value>
        public ICommand TermsCommand { get; }
        /// <summary>
        /// Gets the contact command.
        /// </summary>
        /// <value>The contact command.</value>
        public ICommand ContactCommand { get; }
        /// <summary>
        /// Gets the send log command.
        /// </summary>
        /// <value>The send log command.</value>
        public ICommand SendLogCommand { get; }
        /// <summary>
        /// Gets the logout command.
        /// </summary>
        /// <value>The logout command.</value>
        public ICommand LogoutCommand { get; }
        /// <summary>
        /// Gets the developer command.
        /// </summary>
        /// <value>The developer command.</value>
        public ICommand DeveloperCommand { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is developer mode.
        /// </summary>
        /// <value><c>true</c> if this instance is developer mode; otherwise, <c>false</c>.</value>
        public bool DeveloperMode => AppConfig.Debug;
        /// <summary>
        /// Gets a value indicating whether [show send log].
        /// </summary>
        /// <value><c>true</c> if [show send log]; otherwise, <c>false</c>.</value>
        public bool ShowSendLog => AppConfig.ShareLogFiles;
        /// <summary>
        /// Gets a value indicating whether this instance is full.
        /// </summary>
        /// <value><c>true</c> if this instance is full; otherwise, <c>false</c>.</value>
        public bool IsFull
        {
            // Full is any access level other than Limited.
            get
            {
                var result = true;
                if (AccessLevel == SettingsAccessLevel.Limited)
                    result = false;
                return result;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsHomeViewModel" /> class.
        /// </summary>
        /// <param name="auth">The authentication.</param>
        /// <param name="fileSystem">The file system.</param>
        /// <param name="deviceService">The device service.</param>
        /// <param name="messagingService">The messaging service.</param>
        /// <param name="viewFactory">The view factory.</param>
        /// <param name="quaviVioService">The quavivio service.</param>
        /// <exception cref="ArgumentNullException">
        /// auth
        /// or
        /// fileSystem
        /// or
        /// deviceService
        /// or
        /// messagingService
        /// or
        /// viewFactory
        /// or
        /// quaviVioService
        /// </exception>
        public SettingsHomeViewModel(Authentication auth, IFileSystemMobile fileSystem, IDeviceService deviceService, IMessagingService messagingService, IViewFactory viewFactory, QuaviVioService quaviVioService)
        {
            // Every dependency is checked before any command is built, so a missing service fails
            // here rather than on a later tap.
            _auth = auth ?? throw new ArgumentNullException(nameof(auth));
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));

            // Each command is created once per view model instance and wraps one of the private
            // actions below.
            UserCommand = new Command(() => LoadUserProfileSubView());
            AboutCommand = new Command(() => LoadAboutSubView());
            MoreCommand = new Command(() => Log.Error("More To Do is not implemented yet, removed until V2"));
            PrivacyCommand = new Command(async () => await PrivacyAction());
            TermsCommand = new Command(async () => await TermsAction());
            ContactCommand = new Command(() => LoadContactUs());
            SendLogCommand = new Command(async () => await SendLogAction());
            // Logout does no cleanup here. It only broadcasts AppActionMessage(LogOut), and the
            // subscribers to that message act on it.
            LogoutCommand = new Command(() => _messagingService.Send(new AppActionMessage(AppAction.LogOut)));
            DeveloperCommand = new Command(() => DeveloperAction());
        }

        private void DeveloperAction()
        {
            // The developer page gets an empty configuration callback, so it receives none of this
            // page's Source, AccessLevel or LoginData. It also uses the three-argument
            // NavActionMessage constructor, unlike the other navigations.
            var page = _viewFactory.GetView<DeveloperHomeViewModel>(vm => { });
            var message = new NavActionMessage(page, false, false);
            _messagingService.Send(message);
        }

        private void LoadUserProfileSubView()
        {
            // The callback copies the three context values into the new view model so the sub-page
            // works with the same source, access level and login data. The same pattern is used
            // for every sub-page in this file.
            var page = _viewFactory.GetView<SettingsUserProfileViewModel>(vm =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
            });
            var message = new NavActionMessage(page);
            _messagingService.Send(message);
        }

        private void LoadAboutSubView()
        {
            var page = _viewFactory.GetView<SettingsAboutQuaviVioViewModel>(vm =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
            });
            var message = new NavActionMessage(page);
            _messagingService.Send(message);
        }

        private void LoadContactUs()
        {
            // Logged-in users first get a dialog offering the FAQs, and LoadFaq runs only if they
            // accept. Users who are not logged in go straight to the limited contact form.
            if (_auth.IsLoggedIn)
            {
                Page.ShowDialogAccept(Translate.GetTranslation("settings.faq_redirect_title", "Go To FAQs"), 
                    Translate.GetTranslation("settings.faq_redirect_msg", "You could get the help you need from the FAQ section. Visit the FAQ page now?"), 
                    QuickTranslate.DialogProceed, null,
                    LoadFaq, "GeoDialogBlueAccept");
            }
            else
            {
                // FaqContactData is not set in this callback, so when it is null the contact
                // form's GoBack returns to the settings home page.
                var page = _viewFactory.GetView<SettingsLimitedContactViewModel>(vm =>
                {
                    vm.Source = Source;
                    vm.AccessLevel = AccessLevel;
                    vm.LoginData = LoginData;
                });
                var message = new NavActionMessage(page);
                _messagingService.Send(message);
            }
        }

        private void LoadFaq()
        {
            // The FAQ page gets only the three context values and no FaqContactData.
            var page = _viewFactory.GetView<SettingsFaqsViewModel>(vm =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
            });
            var message = new NavActionMessage(page);
            _messagingService.Send(message);
        }

        private async Task PrivacyAction()
        {
            // When LaunchUriAsync reports false, the user sees the URI as plain text in an info
            // dialog and the failure is logged. TermsAction handles the same failure by logging
            // only.
            var uri = AppConfig.GetPrivacyUrl(false);
            if (!await _deviceService.LaunchUriAsync(uri))
            {
                Page.ShowDialogAccept(string.Empty, $"Please navigate to {uri} to see our privacy policy.",
                    QuickTranslate.DialogOk, null, null, "GeoDialogInfoAccept");
                Log.Error($"Unable to launch Privacy uri {uri}");
            }
        }

        private async Task TermsAction()
        {
            var uri = AppConfig.GetTermsUrl(false);
            if (!await _deviceService.LaunchUriAsync(uri))
            {
                Log.Error($"Unable to launch Terms uri {uri}");
            }
        }

        private async Task SendLogAction()
        {
            // The debugging info is written to the log between two marker lines before the log
            // file is shared, so the shared file contains that block.
            var prefix = "----- DEBUGGING INFO -----";
            var beautifulDebugInfo = $"\n{prefix}\n{_quaviVioService.GetDebuggingInfo()}\n{prefix}";
            Log.Info(beautifulDebugInfo);

            // Order matters here: log the debug block, pause 250 ms, then share the file at
            // AppConfig.LogFile under the app directory through the native share sheet.
            await Task.Delay(250);
            var fullPath = Path.Combine(_fileSystem.GetAppDirectory(), AppConfig.LogFile);
            await _deviceService.LaunchNativeShareAsync("Share...", fullPath, "plain/text");
        }

        /// <summary>
        /// Called when [appearing].
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();
        }
        /// <summary>
        /// Called when [back button].
        /// </summary>
        /// <returns><c>true</c> if the back press was handled, <c>false</c> otherwise.</returns>
        public override bool OnBackButton()
        {
            // In Limited mode, back does not go to a previous page. It sends
            // ChangeLoginViewMessage with this page's source key and LoginData, with ShowBack off,
            // and returns true to mark the press handled. Other access levels defer to the base
            // class.
            if (AccessLevel == SettingsAccessLevel.Limited)
            {
                var source = this.GetSourceViewKey();
                _messagingService.Send(new ChangeLoginViewMessage(source, LoginData) { ShowBack =  false} );
                return true;
            }

            return base.OnBackButton();
        }
    }

    /// <summary>
    /// Support form for users who are not logged in. It collects an email and details, makes sure
    /// the email is valid through a prompt and a confirmation dialog, then posts a support request
    /// and navigates back.
    /// </summary>
    public class SettingsLimitedContactViewModel : SettingsViewModelBase, IFaqContactData
    {
        private readonly IRestService _restService;
        private readonly INetworkSettings _networkSettings;
        private readonly QuaviVioService _quaviVioService;
        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;
        /// <summary>
        /// Cleared to null on every appearance. The address confirmed in the prompt reaches the
        /// request as a method argument rather than through this field.
        /// </summary>
        private string _emailValue;
        private string _details;

        /// <summary>
        /// Gets the finish command.
        /// </summary>
        /// <value>The finish command.</value>
        public ICommand FinishCommand { get; }
        /// <summary>
        /// Gets the link command.
        /// </summary>
        /// <value>The link command.</value>
        public ICommand LinkCommand { get; }
        /// <summary>
        /// Gets or sets the faq contact data.
        /// </summary>
        /// <value>The faq contact data.</value>
        public FaqContactData FaqContactData { get; set; }
        /// <summary>
        /// Gets the email.
        /// </summary>
        /// <value>The email.</value>
        public string Email
        {
            // Display value only: null or empty becomes the translated "(not provided)" text. Code
            // that needs the raw address reads EmailValue.
            get
            {
                if (!string.IsNullOrEmpty(EmailValue))
                    return EmailValue;

                return Translate.GetTranslation("common.not_provided", "(not provided)");
            }
        }

        private string EmailValue
        {
            get => _emailValue;
            set
            {
                // SetProperty returns true only on a real change. Email is computed from this
                // value, so its watchers are notified as well.
                if (SetProperty(ref _emailValue, value))
                    NotifyWatchers(nameof(Email));
            }
        }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        public string Details
        {
            get => _details; 
            set => SetProperty(ref _details, value);
        }

        public SettingsLimitedContactViewModel(IRestService restService, INetworkSettings networkSettings, QuaviVioService quaviVioService, IMessagingService messagingService, IViewFactory viewFactory)
        {
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));

            // The command parameter is cast to LinkData, so a parameter of any other type throws
            // InvalidCastException at the cast.
            LinkCommand = new Command<object>(async data => await LinkAction((LinkData)data));
            FinishCommand = new Command(async () =>
            {
                // Ignores taps while a request is in flight. SendLogProcessAsync checks IsBusy
                // again before setting it.
                if (IsBusy)
                    return;

                await SendLogProcessAsync(EmailValue);
            });
        }
        #region Overrides
        /// <summary>
        /// Called when [appearing].
        /// </summary> 
        public override void OnAppearing()
        {
            base.OnAppearing();
            // Each time the form appears it starts blank: the email is null and the details are an
            // empty string.
            EmailValue = null;
            Details = string.Empty;
        }
        /// <summary>
        /// Called when [back button].
        /// </summary>
        /// <returns><c>true</c> if the back press was handled, <c>false</c> otherwise.</returns>
        public override bool OnBackButton()
        {
            // Back is always handled here, and GoBack picks the destination.
            GoBack();
            return true;
        }
        #endregion
        private void GoBack()
        {
            // When FaqContactData is set, it is handed to a new FAQ page so that page gets its
            // data back. Otherwise navigation goes to the settings home page.
            if (FaqContactData != null)
            {
                var page = _viewFactory.GetView<SettingsFaqsViewModel>(vm =>
                {
                    vm.Source = Source;
                    vm.AccessLevel = AccessLevel;
                    vm.LoginData = LoginData;
                    vm.FaqContactData = FaqContactData;
                });
                var message = new NavActionMessage(page);
                _messagingService.Send(message);
            }
            else
            {
                var homePage = _viewFactory.GetView<SettingsHomeViewModel>(vm =>
                {
                    vm.Source = Source;
                    vm.AccessLevel = AccessLevel;
                    vm.LoginData = LoginData;
                });
                var message = new NavActionMessage(homePage);
                _messagingService.Send(message);
            }
        }

        private async Task LinkAction(LinkData data)
        {
            var href = data.GetAttributeValue("href");
            Log.Info($"href: {href}");

            Log.Info("Attaching an image is not supported until V2, this feature should be hidden.");
            // Completes immediately and only keeps the async signature.
            await Task.Delay(0);
        }

        private async Task SendLogProcessAsync(string email)
        {
            // An invalid address opens the email prompt on the UI thread and returns without
            // sending, and IsBusy is not touched on that path. The confirmed address comes back
            // through ProceedWithUpdate and re-enters this method.
            if (!email.IsEmail())
            {
                ThreadHelper.RunOnUiThread(async () => await GetEmailPrompts());
            }
            else
            {
                if (IsBusy)
                    return;

                // The try/finally resets IsBusy whether the request succeeds, fails with the error
                // dialog, or throws.
                IsBusy = true;
                try
                {
                    // Returns the payload directly, so nothing is awaited here.
                    var data = GenerateSupportDataAsync(email);

                    // On failure the user stays on the form with the details intact and sees a
                    // generic network error. Only success navigates away.
                    if (!await SendSupportRequestAsync(data))
                    {
                        Page.ShowDialogError(QuickTranslate.DialogError, QuickTranslate.ErrorNetworkGenericText);
                        return;
                    }

                    GoBack();
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        private async Task GetEmailPrompts()
        {
            // The prompt is pre-filled with EmailValue. Its button silently ignores input that is
            // not an email, and a valid address moves on to the confirmation dialog. Close just
            // hides the alert.
            var page = _viewFactory.GetView<SettingsContactDialogEmailViewModel>(vm =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
                vm.Email = EmailValue;
                vm.CloseCommand = new Command(() => Page.HideAlert());
                vm.ButtonCommand = new Command(async () =>
                {
                    if (!vm.Email.IsEmail())
                        return;

                    await VerifyEmailPrompt(vm.Email);
                });
            });

            // The prompt is shown as an overlay alert. Delay(0) only completes the async method.
            Page.ShowAlert(page);
            await Task.Delay(0);
        }

        private async Task VerifyEmailPrompt(string email)
        {
            var title = Translate.GetTranslation("settings.support_provide_email_title", "Provide Email Address");
            // The #NewEmail# token in the translated body is replaced with the address from the
            // dictionary, so the user sees exactly what will be sent.
            var body = Translate.GetTranslation("settings.limited_contact_email_set", "Please check that your email address below is correct and press confirm.<br /><br />#NewEmail#",
                new Dictionary<string, string> { { "NewEmail", email } });

            // Cancel only hides the alert. Proceed hides it and resubmits with the confirmed
            // address.
            Page.ShowDialogChoose(title, body, QuickTranslate.DialogCancel, () => Page.HideAlert(),
                QuickTranslate.DialogProceed, async () => await ProceedWithUpdate(email), null, "GeoDialogBlueChoose");

            await Task.Delay(0);
        }

        private async Task ProceedWithUpdate(string email)
        {
            // The dialog is hidden before resubmitting. The address already passed the prompt's
            // IsEmail check, so SendLogProcessAsync takes the sending branch.
            Page.HideAlert();
            await SendLogProcessAsync(email);
        }

        private RequestUserSupport.Data GenerateSupportDataAsync(string email)
        {
            // Survey is a fixed marker for the not-logged-in path. AdditionalData is the current
            // Details, which is an empty string if nothing was typed after the form appeared.
            var data = new RequestUserSupport.Data
            {
                Email = email,
                Survey = "Not logged in",
                AdditionalData = Details,
            };
            // The whole payload, email included, is serialized to JSON and written to the log
            // before sending.
            Log.Info(JsonSerializer.SerializeToString(data));
            return data;
        }

        private async Task<bool> SendSupportRequestAsync(RequestUserSupport.Data formData)
        {
            // The request uses the API endpoint and auth provider from the injected network
            // settings.
            var response = await new RequestUserSupport()
               .DoRequestAsync(new { formData }, _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

            // Success needs both a successful response and Code 0. For example, a successful
            // response with Code 3 returns false, and a null Code counts as -1, which is also
            // false.
            if (!response.IsSuccess())
                return false;

            return (response?.Code ?? -1) == 0;
        }
    }

    /// <summary>
    /// Email update screen reached from the user profile. StartUpdate shows a confirmation dialog
    /// and Proceed writes the new address into the user's demographics. Back always returns to the
    /// profile page.
    /// </summary>
    public class SettingsUpdateEmailViewModel : SettingsViewModelBase
    {
        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;
        private readonly QuaviVioService _quaviVioService;
        private string _email;
        private bool _canUpdate;
        private string _newemail;
        /// <summary>
        /// Set to true by Init when Email is empty when the page loads. Nothing in this class sets
        /// it back to false.
        /// </summary>
        private bool _isAdd;

        /// <summary>
        /// Gets the start update.
        /// </summary>
        /// <value>The start update.</value>
        public ICommand StartUpdate { get; }
        /// <summary>
        /// Gets the resend.
        /// </summary>
        /// <value>The resend.</value>
        public ICommand Resend { get; }
        /// <summary>
        /// Gets the confirm and update.
        /// </summary>
        /// <value>The confirm and update.</value>
        public ICommand ConfirmAndUpdate { get; }
        /// <summary>
        /// Gets or sets the update mobile number information.
        /// </summary>
        /// <value>The update mobile number information.</value>
        public UpdateMobileNumberInfo UpdateMobileNumberInfo { get; set; }

        public SettingsUpdateEmailViewModel(IMessagingService messagingService, IViewFactory viewFactory, QuaviVioService quaviVioService)
        {
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));

            // StartUpdate only opens the confirmation dialog. Nothing is saved until the user
            // picks Proceed there.
            StartUpdate = new Command(() =>
            {
                OpenConfirmEmailUpdate();
            });
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance can update.
        /// </summary>
        /// <value><c>true</c> if this instance can update; otherwise, <c>false</c>.</value>
        public bool CanUpdate
        {
            get => _canUpdate;
            set => SetProperty(ref _canUpdate, value);
        }

        /// <summary>
        /// Gets or sets the new email.
        /// </summary>
        /// <value>The new email.</value>
        public string NewEmail
        {
            get => _newemail;
            set => SetProperty(ref _newemail, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is add.
        /// </summary>
        /// <value><c>true</c> if this instance is add; otherwise, <c>false</c>.</value>
        public bool IsAdd
        {
            get => _isAdd;
            set => SetProperty(ref _isAdd, value);
        }

        public void OpenConfirmEmailUpdate()
        {
            // Tokens #NewEmail# and #HOURS# are replaced from the dictionary. The 72 is inserted
            // into the message text only, as a string.
            var bodyMessage = Translate.GetTranslation("settings.email_update_confirmation", "Are you sure you would like to update your Email Address to the below? <br/><br/>#NewEmail# <br/><br/>You will not be able to update your email again for #HOURS# hrs", new Dictionary<string, string>
            {
                {"NewEmail", NewEmail},
                {"HOURS", "72"}
            });

            var title = Translate.GetTranslation("settings.update_email_address_title", "Update Email Address");
            Page.ShowDialogChoose(title, bodyMessage,
                                    QuickTranslate.DialogCancel, () => Page.HideAlert(),
                                    QuickTranslate.DialogProceed, async () => await ProceedWithUpdate(), null, "GeoDialogBlueChoose");
        }

        public async Task ProceedWithUpdate()
        {
            try
            {
                // Saves only when Demographics is non-null. Otherwise nothing is written, but the
                // finally block still navigates back. A null UserInfo throws at this line, is
                // caught and logged, and also ends in back navigation.
                if (_quaviVioService.UserInfo.Demographics != null)
                {
                    UserInfo userInfo = _quaviVioService.UserInfo;

                    // The address goes under the "Email" demographic key and a UTC timestamp under
                    // "Email_ModifiedDate". The timestamp uses the round-trip "o" format with a
                    // "UTCDATE:" prefix.
                    DemographicKeys.UpdateKey(userInfo, "Email", NewEmail);

                    DemographicKeys.UpdateKey(userInfo, "Email_ModifiedDate", "UTCDATE:" + DateTime.UtcNow.ToString("o"));

                    // The modified user info is handed back to the service so the change is stored
                    // there.
                    _quaviVioService.SetUserInfo(userInfo, true);
                }
            }
            catch (Exception e)
            {
                Log.Critical($"Email update failed", e);
            }
            finally
            {
                // Runs on success, skip or failure alike. A failure shows the user no dialog, only
                // a critical log entry, before returning to the profile page.
                OnBackButton();
            }

            await Task.Delay(0);
        }

        public void Init()
        {
            // Init runs from OnLoad after the base load, so Email must already be set by then for
            // the page to count as an update rather than an add.
            if (string.IsNullOrEmpty(Email))
            {
                IsAdd = true;
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Set after the base OnAppearing has run.
            IsBackAvailable = true;
        }

        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);
            Init();
        }

        public override bool OnBackButton()
        {
            // Rebuilds the user profile page with the same context, sends it, and returns true so
            // the default back handling never runs.
            var page = _viewFactory.GetView<SettingsUserProfileViewModel>(vm =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
            });
            var message = new NavActionMessage(page);
            _messagingService.Send(message);
            return true;
        }

        public override void OnPropertyHasChanged(string propertyName)
        {
            // Any property change other than CanUpdate recomputes CanUpdate from NewEmail on the
            // UI thread. For example, "" gives false and an address that passes IsEmail gives
            // true. Skipping CanUpdate keeps this method's own assignment from starting another
            // recompute.
            if (propertyName != "CanUpdate")
            {
                ThreadHelper.RunOnUiThread(() =>
                {
                    var newEmail = NewEmail;
                    if (!string.IsNullOrEmpty(newEmail) && newEmail.IsEmail())
                    {
                        CanUpdate = true;
                    }
                    else
                    {
                        CanUpdate = false;
                    }
                });
            }
            // The base handler runs for every property, CanUpdate included, after the recompute
            // has been queued.
            base.OnPropertyHasChanged(propertyName);
        }
    }
}
