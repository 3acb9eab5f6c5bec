/*
 * Lets a user finish a password reset with a temporary password. It validates the temporary, new
 * and confirmation passwords, then calls the phone authentication method's ResetPassword with the
 * number from LoginData. On success it stores the returned token and user id, refreshes app data
 * and sends AppAction.Enter. Failures are reported through InlineError or system dialogs. The back
 * button returns the flow to the Login view with LoginData.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Pages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Core;
using GarmeRia.Network.Common.Models;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Package.Authentication;
using GarmeRia.Package.Authentication.Network;
using GarmeRia.Package.AuthenticationPhone;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace QuaviVio.Core.UI.ViewModels
{
    public class LoginResetPasswordViewModel : ViewModelBase, ILoginResetPasswordViewModel, ILoginViewModelData
    {
        /// <summary>
        /// Provided by the flow through ILoginViewModelData. It must be set before ResetAction
        /// runs, because its phone number and tracking fields are read without null checks.
        /// </summary>
        public LoginUserData LoginData { get; set; }

        //---------------------------
        // Networking
        //---------------------------

        private readonly Authentication _auth;
        private readonly AuthenticationMethodPhone _authMethod;
        private readonly IMessagingService _messagingService;

        private string _tempPassword;

        public string TempPassword
        {
            get => _tempPassword;
            set => SetProperty(ref _tempPassword, value);
        }

        private string _newPassword;

        public string NewPassword
        {
            get => _newPassword;
            set => SetProperty(ref _newPassword, value);
        }

        private string _confirmPassword;

        public string ConfirmPassword
        {
            get => _confirmPassword;
            set => SetProperty(ref _confirmPassword, value);
        }

        /// <summary>
        /// Holds the single message shown under the form; null means no error.
        /// </summary>
        private string _inlineError;

        public string InlineError
        {
            get => _inlineError;
            set => SetProperty(ref _inlineError, value);
        }

        //---------------------------
        // Commands
        //---------------------------

        public ICommand ResetCommand { get; }


        /// <summary>
        /// All three dependencies are required, and a null one throws ArgumentNullException.
        /// </summary>
        public LoginResetPasswordViewModel(Authentication auth, AuthenticationMethodPhone authMethod, IMessagingService messagingService)
        {
            _auth = auth ?? throw new ArgumentNullException(nameof(auth));
            _authMethod = authMethod ?? throw new ArgumentNullException(nameof(authMethod));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));

            ResetCommand = new Command(async () => await ResetAction());
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            IsBackAvailable = true;
        }

        public override bool OnBackButton()
        {
            _messagingService.Send(new ChangeLoginViewMessage(ViewKey.Login, LoginData));

            return true;
        }

        /// <summary>
        /// Guarded by IsBusy, so repeated taps are ignored while a reset is in flight. The finally
        /// block clears the flag on every return, including validation failures.
        /// </summary>
        public async Task ResetAction()
        {
            if (IsBusy)
            {
                return;
            }

            IsBusy = true;

            try
            {
                // Validation stops at the first failure, so only one message is ever shown. For
                // example, an empty temporary password is reported even if the new passwords are
                // also wrong.
                InlineError = null;

                if (string.IsNullOrEmpty(TempPassword))
                {
                    InlineError = Translate.GetTranslation("login.error_notemppassword", "Please enter the temporary password.");

                    return;
                }

                // This 6-character minimum matches the one used at registration.
                if (string.IsNullOrEmpty(NewPassword) || NewPassword.Length < 6)
                {
                    InlineError = Translate.GetTranslation("login.error_passwordshort", "Password must be at least #MIN_CHARS# characters.", new Dictionary<string, string> { { "MIN_CHARS", "6" } });

                    return;
                }

                if (string.IsNullOrEmpty(ConfirmPassword) || !NewPassword.Equals(ConfirmPassword))
                {
                    InlineError = Translate.GetTranslation("login.error_passwordsdontmatch", "New passwords don't match");

                    return;
                }

                // The keys come from AuthenticationMethodPhone constants, so the method can pick
                // the number, temporary password and new password out of the dictionary.
                var data = new Dictionary<string, string>
                { 
                    {AuthenticationMethodPhone.MobileNumberKey, LoginData.FullPhoneNumber},
                    {AuthenticationMethodPhone.ConfirmationPasswordKey, TempPassword },
                    {AuthenticationMethodPhone.PasswordKey, NewPassword},
                };

                // Reset the password with the temporary password
                AuthenticationResponse response = await _authMethod.ResetPassword(data);

                // Check for Network Status
                if (!response.IsSuccess())
                {
                    // On a network-level failure the error is shown and the response code is not
                    // examined.
                    Page.ShowNetworkError(response);
                    return;
                }

                switch (response.ResponseCode)
                {
                    // Success
                    case AuthenticationResponseCode.Success:

                        // Save Auth Tokens
                        _auth.SetToken(response.Token);
                        _auth.SetUserId(response.UserId);

                        Tracker.TrackEvent("Login_RecoverPassword_Success", new Dictionary<string, string>
                        {
                            {"Language", Translate.GetLoadedCulture()},
                            {"GPAppVersion", AppConfig.Version.ToString()},
                            {"GPCountry", LoginData.CountryCodeInfo?.CountryCode},
                            {"CarrierId", LoginData.CarrierId.ToString()},
                            {"CarrierName", LoginData.CarrierName},
                            {"ReferralCode", LoginData.ReferredCode},
                            {"UserId", response.UserId},
                        });

                        // Fetch new app data
                        Application application = Application.Current;
                        // This refresh is skipped if the running application is not QuaviVioApp,
                        // but AppAction.Enter is still sent.
                        if (application is QuaviVioApp quaviVioApp)
                        {
                            // Runs only after the token and user id have been saved. The user-data
                            // update is requested only when _auth reports a logged-in state, with
                            // false passed as its argument.
                            await quaviVioApp.UpdateApplicationData();

                            if (_auth.IsLoggedIn)
                            {
                                await quaviVioApp.UpdateUserDataAsync(false);
                            }
                        }

                        // Lets Go!
                        _messagingService.Send(new AppActionMessage(AppAction.Enter));
                        break;

                    // No Network
                    case AuthenticationResponseCode.NoNetwork:
                        // Reached when IsSuccess passed but the response code still reports no
                        // network. It is shown inline rather than as a dialog.
                        InlineError = QuickTranslate.ErrorNoNetworkText;
                        break;

                    // Incorrect Password
                    case AuthenticationResponseCode.BadTempPassword:
                        // A wrong temporary password is reported inline, so the user can retype it
                        // without leaving the view.
                        InlineError = Translate.GetTranslation("login.error_badtemppassword", "The teporary password is not valid.");
                        break;

                    // Malformed
                    case AuthenticationResponseCode.Malformed:
                        // Malformed, exception and unknown codes each show a system error dialog
                        // with the server's error message appended.
                        Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText, "Unexpected MalFormed error when resetting the password. " + response.ErrorMessage);
                        break;

                    // Exception
                    case AuthenticationResponseCode.Exception:
                        Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText, "Unexpected Exeptions error when resetting the password. " + response.ErrorMessage);
                        break;

                    default:
                        Page.ShowDialogSystemError(QuickTranslate.ErrorUnexpectedText, $"Unexpected Exeptions response code. {response.ResponseCode} {response.ErrorMessage}");
                        break;
                }
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
