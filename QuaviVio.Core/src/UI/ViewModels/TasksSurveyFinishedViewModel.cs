/*
 * Backs the screen shown after a survey ends. It exposes a thank-you message and the survey
 * context for binding, plus two commands that leave the screen. Both commands navigate by posting
 * a message through the messaging service on the main thread rather than navigating directly. The
 * constructor rejects a null for either service with ArgumentNullException, because the commands
 * only use them later, when they run.
 */
using System;
using Xamarin.Forms;
using System.Windows.Input;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.UI.PagesWithSubviews.ViewModels;

namespace QuaviVio.Core.UI.ViewModels
{
    public class TasksSurveyFinishedViewModel : ViewModelBase, ITasksSurveyFinishedViewModel
    {
        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;
        private QuavivioSurveyContext _surveyContext;

        private string _thankYouMsg;

        public ICommand GoToTasksCommand { get; }

        public ICommand GoToEarningsCommand { get; }

        public QuavivioSurveyContext SurveyContext
        {
            get => _surveyContext;
            set => SetProperty(ref _surveyContext, value);
        }

        public string ThankYouMsg
        {
            get => _thankYouMsg;
            set => SetProperty(ref _thankYouMsg, value);
        }

        public TasksSurveyFinishedViewModel(IMessagingService messagingService, IViewFactory viewFactory)
        {
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));

            // A fresh tasks home view is requested from the factory each time this command runs,
            // then handed over in a NavActionMessage.
            GoToTasksCommand = new Command(() =>
            {
                View view = _viewFactory.GetView<TasksHomeViewModel>();
                _messagingService.Send(new NavActionMessage(view, false, false), MessagingThread.Main);
            });

            GoToEarningsCommand = new Command(() =>
            {
                // Opens the Redeem page and passes no argument with it.
                _messagingService.Send(new LoadPageMessage(PageView.Redeem, null), MessagingThread.Main);
            });
        }
    }
}
