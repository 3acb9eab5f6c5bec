/*
 * Backs a dialog asking the user to accept the Community Polls terms of use. On load it fills the
 * explanation and checkbox texts from translations. The close command hides the alert, the link
 * command opens the terms page through the device service, and Confirm holds the checkbox state.
 * ProceedCommand is a settable property, so the code that shows the dialog supplies what happens
 * on proceeding.
 */
using GarmeRia.Device.Services;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using GarmeRia.Package.Translator;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
	public class CommunityDialogAcceptTermsViewModel : ViewModelBase
	{
        private readonly IDeviceService _deviceService;
        private string _message;
        private string _confirmMessage;
        private bool _confirm;
        private ICommand _proceedCommand;

		public CommunityDialogAcceptTermsViewModel(IDeviceService deviceService)
        {
            _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));

            this.CloseCommand = new Command(() => this.Page.HideAlert());
            this.LinkClickedCommand = new Command(async () => await LinkClickedAction());
        }

        public ICommand CloseCommand { get; }
        public ICommand LinkClickedCommand { get; }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public string ConfirmMessage
        {
            get => _confirmMessage;
            set => SetProperty(ref _confirmMessage, value);
        }

        public bool Confirm
        {
            get => _confirm;
            set { SetProperty(ref _confirm, value); }
        }

        public ICommand ProceedCommand
        {
            get => _proceedCommand;
            set { SetProperty(ref _proceedCommand, value); }
        }

        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);
            this.Message = Translate.GetTranslation("community.terms_of_use_message_html", "Create surveys and take surveys created by other users who are part of the QuaviVio community.<br /><br />Please go to our website and read the Terms of use carefully for being part of the Community Polls service.", null, false);
            // Both texts carry HTML markup in their defaults, and no placeholder values are
            // passed.
            this.ConfirmMessage = Translate.GetTranslation("community.terms_of_use_accept_message_html", "<b>I agree to the Term of Use for Community Polls.</b>", null, false);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Re-announces Confirm each time the dialog appears, so a reused dialog shows the
            // stored checkbox value.
            NotifyWatchers(nameof(Confirm));
        }

        private async Task LinkClickedAction()
        {
            // The URL is read from the app configuration at click time instead of being cached.
            string uri = AppConfig.GetCommunityPollsTermsUrl(false);
            // Awaited so the command's async lambda completes only after the launch request
            // returns.
            await _deviceService.LaunchUriAsync(uri);
        }
    }
}
