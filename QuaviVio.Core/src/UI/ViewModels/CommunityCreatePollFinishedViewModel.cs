/*
 * Backs the screen that ends poll creation. On load it fills a translated success message, and its
 * two commands either start a new poll or jump to the tasks page. Both actions send messages
 * through the messaging service instead of navigating directly, so whatever listens for those
 * messages performs the page change.
 */
using QuaviVio.Core.UI.Messages;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using GarmeRia.Package.Translator;

namespace QuaviVio.Core.UI.ViewModels
{
	public class CommunityCreatePollFinishedViewModel : ViewModelBase
    {
        private readonly IViewFactory _viewFactory;
        private readonly IMessagingService _messagingService;
        private string _successMsg;

        public ICommand CreateCommand { get; }
        public ICommand TasksCommand { get; }

        public string SuccessMsg
        {
            get => _successMsg;
            set => SetProperty(ref _successMsg, value);
        }

        public CommunityCreatePollFinishedViewModel(IViewFactory viewFactory, IMessagingService messagingService)
        {
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));

            this.CreateCommand = new Command(() => this.CreateAction());
            this.TasksCommand = new Command(() => this.TasksAction());
        }

        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);
            // The hours figure is fixed at 24 here and substituted into the HOURS placeholder of
            // the translated text.
            this.SuccessMsg = Translate.GetTranslation("community.success_prompt", "We will notify you when the poll is sent out.This will take less than #HOURS# hours.", new Dictionary<string, string>() { { "HOURS", "24" } });
        }

        private void TasksAction()
        {
            this._messagingService.Send(new LoadPageMessage(PageView.Tasks));
        }
        
        private void CreateAction()
        {
            // No Model is handed to the new view here, and the question view creates an empty
            // CreatePollModel on appearing whenever its Model is null.
            var newPoll = this._viewFactory.GetView<CommunityCreatePollQuestionViewModel>();
            this._messagingService.Send(new NavActionMessage(newPoll, false, true));
        }
    }
}
