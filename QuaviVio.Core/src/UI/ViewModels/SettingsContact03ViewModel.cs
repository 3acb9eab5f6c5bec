/*
 * Runs the last step of the support contact form: it shows the user's phone, email, chosen
 * category and task, collects free-text details and sends them to the server as a support request.
 * OnAppearing fills the fields from the stored user info and the shared FaqContactData.
 * FinishCommand starts SendLogProcessAsync, which either sends the request or, when the email is
 * not a valid address, opens an email dialog whose confirm path saves the address into the user
 * info and calls SendLogProcessAsync again. The same FaqContactData instance is handed to every
 * view this model navigates to.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using QuaviVio.Core.Models;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Subviews;
using Xamarin.Forms;
using GarmeRia.Core;
using GarmeRia.Core.Extensions;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.NewtonSoft;
using GarmeRia.Package.Authentication.Network;
using GarmeRia.Package.Survey.Models;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Components;
using GarmeRia.UI.Common.ViewModels;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;

namespace QuaviVio.Core.UI.ViewModels
{
	public class SettingsContact03ViewModel : SettingsViewModelBase, IFaqContactData
	{
	    private readonly IRestService _restService;
	    private readonly INetworkSettings _networkSettings;
	    private readonly QuaviVioService _quaviVioService;
	    private readonly IMessagingService _messagingService;
	    private readonly IViewFactory _viewFactory;
        
	    public ICommand FinishCommand { get; }
	    public ICommand LinkCommand { get; }

	    public FaqContactData FaqContactData { get; set; }

        private string _phoneNumber;
	    public string PhoneNumber { get => _phoneNumber; set => SetProperty(ref _phoneNumber, value); }

	    private string _emailValue;
	    /// <summary>
	    /// Display value only: it returns the stored address, or the translated "(not provided)"
	    /// text when none is set, so it must not be sent to the server or checked with IsEmail.
	    /// </summary>
	    public string Email
	    {
	        get
	        {
	            if (!string.IsNullOrEmpty(EmailValue))
	                return EmailValue;
	            return Translate.GetTranslation("common.not_provided", "(not provided)");
	        }
        }
	    /// <summary>
	    /// Holds the raw address that FinishCommand sends. Email has no backing field of its own,
	    /// so this setter raises the change notice for Email too; otherwise the screen would keep
	    /// the old text.
	    /// </summary>
	    private string EmailValue { get => _emailValue;
	        set
	        {
	            if (SetProperty(ref _emailValue, value))
	                NotifyWatchers(nameof(Email)); //Notify the Email attribute as well (display value)
	        }
	    }

	    private string _supportCategory;
	    public string SupportCategory { get => _supportCategory; set => SetProperty(ref _supportCategory, value); }

	    private string _supportTask;
	    public string SupportTask { get => _supportTask; set => SetProperty(ref _supportTask, value); }

	    private string _details;
	    public string Details { get => _details; set => SetProperty(ref _details, value); }
        
        public SettingsContact03ViewModel(IRestService restService, INetworkSettings networkSettings, QuaviVioService quaviVioService, IMessagingService messagingService, IViewFactory viewFactory)
	    {
	        _restService = restService ?? throw new ArgumentNullException(nameof(restService));
	        _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
	        _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));
	        _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
	        _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));

            // The command parameter is cast straight to LinkData, so a parameter of any other type
            // throws here.
            LinkCommand = new Command(async data => { await LinkAction((LinkData)data); });

	        // This IsBusy check and the one inside SendLogProcessAsync both stop a second tap from
	        // starting another request while one is in flight.
	        FinishCommand = new Command(async () =>
	        {
	            if (!IsBusy)
	                await SendLogProcessAsync(EmailValue);
	        });
        }

	    public override void OnAppearing()
	    {
	        base.OnAppearing();

	        //get the email and phone number
	        string email = null;
	        // The email comes from the "Email" entry of the demographics; when the entry or the
	        // whole dictionary is missing, EmailValue becomes null and the screen shows the
	        // not-provided text.
	        if (_quaviVioService.UserInfo?.Demographics != null && _quaviVioService.UserInfo.Demographics.ContainsKey("Email"))
	            email = _quaviVioService.UserInfo.Demographics["Email"];
	        PhoneNumber = _quaviVioService.UserInfo?.MobileNumber;
	        EmailValue = email;

            //get the support category data, and the data to help with determining "other" flag   
	        SupportCategory = FaqContactData.ErrorType;
	        // With no poll chosen, the task reads "OTHER: Task not listed", the same wording
	        // GenerateSupportDataAsync sends as the survey value.
	        SupportTask = FaqContactData?.PollInfo?.ClientTitle ?? Translate.GetTranslation("settings.task_not_listed", "OTHER: Task not listed");
            Details = FaqContactData.ErrorDescription ?? string.Empty;
        }

	    public override bool OnBackButton()
	    {
	        // Saves the typed details before leaving, so they are shown again when the user
	        // returns to this screen.
	        FaqContactData.ErrorDescription = Details;

	        // Exact, case-sensitive match: only "Account Help" goes back to the screen with the
	        // past surveys; every other error type goes to contact02.
	        if ("Account Help".Equals(FaqContactData.ErrorType))
	        {
	            //nav to contact01 (has your surveys requirement)
	            var view = _viewFactory.GetView<SettingsContact01ViewModel>((vm) =>
	            {
	                vm.Source = Source;
	                vm.AccessLevel = AccessLevel;
	                vm.LoginData = LoginData;
	                vm.FaqContactData = FaqContactData;
	            });
	            _messagingService.Send(new NavActionMessage(view));
	        }
	        else
	        {
	            //nav to contact02 (doesn't have your surveys requirement)
	            var view = _viewFactory.GetView<SettingsContact02ViewModel>((vm) =>
	            {
	                vm.Source = Source;
	                vm.AccessLevel = AccessLevel;
	                vm.LoginData = LoginData;
	                vm.FaqContactData = FaqContactData;
	            });
	            _messagingService.Send(new NavActionMessage(view));
            }

	        // Returns true on both branches, each of which has already sent its own navigation
	        // message.
	        return true;
	    }
        
        private async Task LinkAction(LinkData data)
        {
            //get href value
            string href = data.GetAttributeValue("href");
            Log.Info("href: " + href);

            Log.Info("Attaching an image is not supported until V2, this feature should be hidden.");

            await Task.Delay(0);
        }

	    private async Task SendLogProcessAsync(string email)
	    {
	        // An empty, null or malformed address never reaches the server; the email dialog is
	        // opened on the UI thread instead, and the send is tried again from ProceedWithUpdate
	        // once an address is confirmed.
	        if (!email.IsEmail())
	        {
                ThreadHelper.RunOnUiThread(async () => await GetEmailPrompts());
	            return;
	        }

	        if (IsBusy)
	            return;

	        IsBusy = true;
	        try
	        {

                //make a call to the server
                var data = GenerateSupportDataAsync(email);
	            var success = await SendSupportRequestAsync(data);

	            // On failure FaqContactData keeps its values and the user stays on this screen, so
	            // they can try again.
	            if (!success)
	            {
	                Page.ShowDialogError(QuickTranslate.DialogError, QuickTranslate.ErrorNetworkGenericText);
	                return;
	            }
                
	            //clear feedback data for new support request
	            FaqContactData.ErrorType = null;
	            FaqContactData.ErrorDescription = null;
	            FaqContactData.PollInfo = null;

	            //navigate to FAQs page
	            var view = _viewFactory.GetView<SettingsFaqsViewModel>((vm) =>
	            {
	                vm.Source = Source;
	                vm.AccessLevel = AccessLevel;
	                vm.LoginData = LoginData;
	                vm.FaqContactData = FaqContactData;
	            });
	            _messagingService.Send(new NavActionMessage(view));
            }
	        finally
	        {
	            IsBusy = false;
            }
	    }
        
	    private async Task GetEmailPrompts()
	    {
            var view = _viewFactory.GetView<SettingsContactDialogEmailViewModel>((vm) =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
                // Pre-fills the dialog with the current raw address, which may be null or invalid.
                vm.Email = EmailValue;
                vm.CloseCommand = new Command(() =>
                {
                    Page.HideAlert();
                });
                vm.ButtonCommand = new Command(async () =>
                { 
                    // An invalid address leaves the dialog open and does nothing, so the user has
                    // to correct it before going on.
                    if (vm.Email.IsEmail())
                    {
                        await VerifyEmailPrompt(vm.Email);
                    }
                        
                });
            });
	        Page.ShowAlert(view);
	        await Task.Delay(0);
        }

	    private async Task VerifyEmailPrompt(string email)
	    {
	        string title = Translate.GetTranslation("settings.support_provide_email_title", "Provide Email Address");
	        // The #NewEmail# and #HOURS# placeholders are filled from the dictionary, so the shown
	        // text holds the entered address and the fixed value 72.
	        string text = Translate.GetTranslation("settings.email_set_confirmation", "Please check that your email address below is correct and press confirm.<br /><br />#NewEmail#<br /><br />You will not be able to update your email address again for #HOURS# hrs.", new Dictionary<string, string> { { "NewEmail", email }, { "HOURS", "72" } });
	        // Cancel only hides the dialog; Proceed runs ProceedWithUpdate with this same address.
	        Page.ShowDialogChoose(title, text, QuickTranslate.DialogCancel, () => { Page.HideAlert(); }, QuickTranslate.DialogProceed, async () => { await ProceedWithUpdate(email); }, null, "GeoDialogBlueChoose");
	        await Task.Delay(0);
	    }

        private async Task ProceedWithUpdate(string email)
	    {
	        //save the data to the demographics (don't immediately update server)
	        if (_quaviVioService.UserInfo.Demographics != null)
	        {
	            // Despite its name, this variable holds the whole user info object, and UpdateKey
	            // writes the email into it.
	            var demographics = _quaviVioService.UserInfo; //Get already saved User Info
	            DemographicKeys.UpdateKey(demographics, "Email", email); //save/update email value
	            _quaviVioService.SetUserInfo(demographics, true); //save user info back to QuaviVio service
	        }

	        Page.HideAlert();

            // Sends with the confirmed address passed in, since EmailValue is not changed here; it
            // passes IsEmail this time because ButtonCommand checked it.
            await SendLogProcessAsync(email);
        }

	    private RequestUserSupport.Data GenerateSupportDataAsync(string email)
	    {
	        RequestUserSupport.Data formData = new RequestUserSupport.Data
	        {
	            Email = email,
	            MobileNumber = PhoneNumber,
	            Survey = FaqContactData.PollInfo != null ? JsonSerializer.SerializeToString(FaqContactData.PollInfo) : "OTHER: Task not listed",
	            SurveyDate = FaqContactData.PollInfo?.CreatedDate,
	            AdditionalData = Details
	        };

            Log.Info(JsonSerializer.SerializeToString(formData));

	        return formData;
	    }

	    private async Task<bool> SendSupportRequestAsync(RequestUserSupport.Data formData)
	    {
	        bool? good = null;

	        // The form is wrapped in an anonymous object with a single formData member before it
	        // is passed to DoRequestAsync.
	        var response = await new RequestUserSupport().DoRequestAsync(new { formData }, _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);
	        // Success needs both a successful response and a Code of 0; a null Code counts as -1,
	        // so it fails too. Example: a successful response with Code 2 returns false.
	        if (!response.IsSuccess() || (response?.Code ?? -1) != 0)
	            good = false;

	        return good ?? true;
	    }
	}

    /// <summary>
    /// Backing model for the email dialog that GetEmailPrompts opens: Email is two-way text, and
    /// both commands are set by SettingsContact03ViewModel before the dialog is shown.
    /// </summary>
    public class SettingsContactDialogEmailViewModel : SettingsViewModelBase
    {
        private ICommand _buttonCommand;
        public ICommand ButtonCommand { get => _buttonCommand; set => SetProperty(ref _buttonCommand, value); }

        private ICommand _closeCommand;
        public ICommand CloseCommand { get => _closeCommand; set => SetProperty(ref _closeCommand, value); }

        private string _email;
        public string Email { get => _email; set => SetProperty(ref _email, value); }

        public SettingsContactDialogEmailViewModel()
        {
            
        }
    }
}
