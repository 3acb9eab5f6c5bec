/*
 * Drives a dialog where the user enters and confirms a PayPal email before redeeming a selected
 * price point. At construction it looks for a stored PayPal id in the user's demographics
 * dictionary, which prefills Email and chooses the title. Each property change, apart from the
 * three status outputs, reruns the form checks, and these set CanProceed and ErrorMessage. Proceed
 * has the server check a new email, stores it under the demographics key and then passes
 * SelectedPricePoint to OnPayPalEmailAcountFinished, so that callback must be assigned before
 * Proceed runs.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using QuaviVio.Core.Network;
using QuaviVio.Core.UI.Components;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Authentication;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using QuaviVio.Core.Services;

namespace QuaviVio.Core.UI.ViewModels
{
    public class DialogPayPalAcountViewModel : ViewModelBase
    {
        /// <summary>
        /// Key that holds the PayPal email in UserInfo.Demographics; LoadUserPayPalInfo reads it
        /// and DoProceed writes it.
        /// </summary>
        const string PAY_PAL_ID_KEY = "PayPalId";
        const string PAYPAL_CREATEACCOUNT_LINK = "https://www.paypal.com/welcome/signup";

        private readonly IMessagingService _messagingService;
        private readonly QuaviVioService _quaviVioService;
        private readonly IRestService _restService;
        private readonly INetworkSettings _networkSettings;

        /// <summary>
        /// True when Email came from stored demographics, in which case DoProceed skips the server
        /// check.
        /// </summary>
        private bool _hasPayPalEmail = false;
        private string _email = "";
        private string _dialogTitle;
        /// <summary>
        /// Guard flag: while a Proceed run is in progress, further Proceed calls return at once.
        /// </summary>
        private bool _processingProceedCommand = false;
        private string _confirmEmail = "";
        /// <summary>
        /// Nothing in this class sets it, yet both form checks require it to be true.
        /// </summary>
        private bool _confirmEmailIsValid = false;
        private string _errorMessage = "";
        private bool _canProceed = false;
        private ICommand _closeDialog;
        private ICommand _proceed;
        private ICommand _createPayPalAccountCommand;

        /// <summary>
        /// Passed unchanged to OnPayPalEmailAcountFinished when Proceed succeeds.
        /// </summary>
        public RedeemPricePoint SelectedPricePoint { get; set; }

        public Action<RedeemPricePoint> OnPayPalEmailAcountFinished { get; set; }
        public bool HasPayPalEmail { get => _hasPayPalEmail; set => SetProperty(ref _hasPayPalEmail, value); }
        public string DialogTitle { get => _dialogTitle; set => SetProperty(ref _dialogTitle, value); }
        public bool ProcessingProceedCommand { get => _processingProceedCommand; set => SetProperty(ref _processingProceedCommand, value); }
        public string Email { get => _email; set => SetProperty(ref _email, value); }
        public bool ConfirmEmailIsValid { get => _confirmEmailIsValid; set => SetProperty(ref _confirmEmailIsValid, value); }
        public string ConfirmEmail { get => _confirmEmail; set => SetProperty(ref _confirmEmail, value); }
        public string ErrorMessage { get => _errorMessage; set => SetProperty(ref _errorMessage, value); }
        public bool CanProceed { get => _canProceed; set => SetProperty(ref _canProceed, value); }
        public ICommand CloseDialog { get => _closeDialog; set => SetProperty(ref _closeDialog, value); }
        public ICommand Proceed { get => _proceed; set => SetProperty(ref _proceed, value); }
        public ICommand CreatePayPalAccountCommand { get => _createPayPalAccountCommand; set => SetProperty(ref _createPayPalAccountCommand, value); }

        public DialogPayPalAcountViewModel(
                                          IRestService restService,
                                          INetworkSettings networkSettings,
                                          IMessagingService messagingService,
                                          QuaviVioService quaviVioService)
        {
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));

            Proceed = new Command(async () => await DoProceed());

            CreatePayPalAccountCommand = new Command(async () => await DoCreatePayPalAccount());

            LoadUserPayPalInfo();
        }

        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);
        }

        private void LoadUserPayPalInfo()
        {
            // Each link in the chain is null-checked, so a missing UserInfo, Demographics or key
            // leaves Email empty and HasPayPalEmail false.
            if (_quaviVioService != null && _quaviVioService.UserInfo != null && _quaviVioService.UserInfo.Demographics != null && _quaviVioService.UserInfo.Demographics.ContainsKey(PAY_PAL_ID_KEY))
            {
                Email = _quaviVioService.UserInfo.Demographics[PAY_PAL_ID_KEY];
                HasPayPalEmail = true;

                DialogTitle = Translate.GetTranslation("redeempage.paypal_email_dialog_title", "Email linked to your PayPal account");
            }
            else
            {
                DialogTitle = Translate.GetTranslation("redeempage.add_paypal_title", "Add PayPal account email address");
            }
        }

        public override void OnPropertyHasChanged(string propertyName)
        {
            // Changes to these three outputs are skipped, so setting them below or inside
            // DoProceed does not rerun validation. One effect is that a server error put into
            // ErrorMessage stays visible until another input changes.
            if (propertyName != "CanProceed" && propertyName != "ErrorMessage" && propertyName != "ProcessingProceedCommand")
            {
                if (isFormValid())
                {
                    CanProceed = true;
                    ErrorMessage = "";
                }
                else
                {
                    CanProceed = false;
                    // A mismatch message appears only when isFormError holds. Incomplete input,
                    // such as an empty field or a malformed address, gives no error text.
                    if (isFormError())
                    {
                        ErrorMessage = Translate.GetTranslation("redeempage.paypal_email_err_msg", "Email address does not match");
                    }
                    else
                    {
                        ErrorMessage = "";
                    }
                }
            }

            base.OnPropertyHasChanged(propertyName);
        }

        public async Task DoProceed()
        {
            if (!ProcessingProceedCommand)
            {
                ProcessingProceedCommand = true;

                // This captured value is what gets sent to the server for checking.
                string paypalEmail = Email;
                // The stored-email path skips the server and keeps this fresh object, so its Error
                // alone decides the next branch.
                ResponsetIsValidPayPalEmail result = new ResponsetIsValidPayPalEmail();

                if (!HasPayPalEmail)
                {
                    result = await IsValidPayPalId(paypalEmail);
                }

                // A null result means IsValidPayPalId has already shown a network error, so only
                // the busy flag is reset.
                if (result != null)
                {
                    if (string.IsNullOrEmpty(result.Error))
                    {
                        // The email is written only when Demographics exists and lacks the key. A
                        // value already stored under the key is never replaced here.
                        if (_quaviVioService != null && _quaviVioService.UserInfo != null && _quaviVioService.UserInfo.Demographics != null && !_quaviVioService.UserInfo.Demographics.ContainsKey(PAY_PAL_ID_KEY))
                        {
                            //this key doesnot exist so add it
                            var geoUserInfo = _quaviVioService.UserInfo;

                            if(geoUserInfo.Demographics==null)
                            {
                                geoUserInfo.Demographics = new Dictionary<string, string>();
                            }

                            geoUserInfo.Demographics.Add(PAY_PAL_ID_KEY, Email);

                            _quaviVioService.SetUserInfo(geoUserInfo, true);
                        }

                        // Runs for a stored email as well as for one that was just verified.
                        OnPayPalEmailAcountFinished(SelectedPricePoint);

                        ProcessingProceedCommand = false;
                    }
                    else
                    {
                        ProcessingProceedCommand = false;
                        // The server's rejection text is shown as it is, replacing any mismatch
                        // message.
                        ErrorMessage = result.Error;
                    }
                }
                else
                {
                    ProcessingProceedCommand = false;
                }
            }
        }

        public async Task DoCreatePayPalAccount()
        {
            // Opens the PayPal sign-up page in the platform's preferred browser mode through
            // Xamarin.Essentials.
            await Browser.OpenAsync(PAYPAL_CREATEACCOUNT_LINK, BrowserLaunchMode.SystemPreferred);
        }

        /// <summary>
        /// Returns true only when both fields are non-empty and equal, ConfirmEmailIsValid is set
        /// and Email matches the pattern.
        /// </summary>
        bool isFormValid()
        {
            if (!string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(ConfirmEmail) && Email == ConfirmEmail && ConfirmEmailIsValid)
            {
                // The pattern takes word characters, dots or hyphens, then an @, one label, then
                // one or more dot parts of at least two word characters each. For example a.b, @,
                // host, .co passes, but ending in .c fails, and so does a label with no dot part
                // at all.
                Regex regex = new Regex("^([\\w\\.\\-]+)@([\\w\\-]+)((\\.(\\w){2,})+)$");

                if (regex.Match(Email).Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same checks as isFormValid except that the two fields must differ, so the mismatch
        /// message needs a well-formed Email.
        /// </summary>
        bool isFormError()
        {
            if (!string.IsNullOrEmpty(Email) && !string.IsNullOrEmpty(ConfirmEmail) && Email != ConfirmEmail && ConfirmEmailIsValid)
            {
                Regex regex = new Regex("^([\\w\\.\\-]+)@([\\w\\-]+)((\\.(\\w){2,})+)$");

                if (regex.Match(Email).Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Posts the email to the configured API endpoint with the auth provider. On a failed
        /// response it shows the page's network error and returns null, which makes DoProceed stop.
        /// </summary>
        async Task<ResponsetIsValidPayPalEmail> IsValidPayPalId(string paypalEmail)
        {
            var request = new RequestIsValidPayPalEmail(paypalEmail);
            var response = await request.DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

            if (!response.IsSuccess())
            {
                Page.ShowNetworkError(response);
                return null;
            }

            return response;
        }
    }
}
