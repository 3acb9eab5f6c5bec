/*
 * Shows the final review of a new poll and submits it. The CreatePollModel arrives from the
 * answers step, and on appearing a missing model is replaced by an empty one and its question is
 * shown. The back button hands the same model back to the answers step. The send command builds a
 * survey from the user's details, the loaded culture and the model, then posts it. It moves to the
 * finished screen only on a successful response.
 */
using QuaviVio.Core.Models;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.CommunityPolls.Models;
using GarmeRia.Package.CommunityPolls.Network;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
	public class CommunityCreatePollReviewViewModel : ViewModelBase
	{
        private readonly IViewFactory _viewFactory;
        private readonly IMessagingService _messagingService;
        private readonly IRestService _restService;
        private readonly INetworkSettings _networkSettings;
        private readonly QuaviVioService _quavivioService;
        private CreatePollModel _model;
        private string _question;

		public CommunityCreatePollReviewViewModel(IViewFactory viewFactory, IMessagingService messagingService, IRestService restService, INetworkSettings networkSettings, QuaviVioService quaviVioService)
        {
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _quavivioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));
            // Reuses OnBackButton so the back command and the page's back-button handling take the
            // same route.
            BackCommand = new Command(() => this.OnBackButton());
            SendCommand = new Command(async () => await SendAction());
		}

        public ICommand BackCommand { get; }
        public ICommand SendCommand { get; }

        public CreatePollModel Model
        {
            get => _model;
            set => SetProperty(ref _model, value);
        }

        public string Question
        {
            get => _question;
            set => SetProperty(ref _question, value);
        }


        public override void OnAppearing()
        {
            base.OnAppearing();

            if (this.Model == null)
            {
                this.Model = new CreatePollModel();
            }

            // Null becomes an empty string so the bound text never shows null.
            this.Question = this.Model.Question ?? string.Empty;
        }

        public override bool OnBackButton()
        {
            var appearanceView = _viewFactory.GetView<CommunityCreatePollAnswersViewModel>((vm) =>
            {
                vm.Model = this.Model;
            });
            this._messagingService.Send(new NavActionMessage(appearanceView, true, true));
            return true;
        }

        private async Task SendAction()
        {
            // A second tap while a request is in flight does nothing, which stops the same poll
            // from being posted twice.
            if(!this.IsBusy)
            {
                this.IsBusy = true;
                try
                {
                    var request = new RequestCreateSurvey();
                    // The survey takes the question from the model, not from the Question
                    // property, which only mirrors it for display.
                    var survey = UserPoll.CreateSurvey(_quavivioService.UserInfo.UserId, _quavivioService.UserInfo.Country, Translate.GetLoadedCulture(), this.Model.Question, this.Model.Answers);
                    var result = await request.DoRequestAsync(survey, _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

                    // On failure the error is shown and the user stays here with the model intact,
                    // so sending can be retried.
                    if(!((IResponse)result).IsSuccess())
                    {
                        this.Page.ShowNetworkError(result);
                    }
                    else
                    {
                        GoToNextPage();
                    }
                }
                finally
                {
                    // Runs on success, failure and exception alike, so the busy flag cannot stay
                    // set and block later sends.
                    this.IsBusy = false;
                }
            }
        }

        private void GoToNextPage()
        {
            // The finished view is created without a model, and nothing from the poll is passed
            // on.
            var doneView = _viewFactory.GetView<CommunityCreatePollFinishedViewModel>();
            this._messagingService.Send(new NavActionMessage(doneView, false, true));
        }
    }
}
