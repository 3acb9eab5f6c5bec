/*
 * Drives the first step of creating a poll, where the user types the question. The CreatePollModel
 * carries state through the steps. On appearing, the view makes a model if none was handed in and
 * copies its Question into the editable text. Saving writes the text back and passes the same
 * instance to the answers step. Edits re-announce the length and a countdown from 300. An empty
 * question sets an error text instead of moving on, and the back button asks for confirmation
 * before discarding any entered question or answers.
 */
using QuaviVio.Core.Models;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
	public class CommunityCreatePollQuestionViewModel : ViewModelBase
	{
        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;
        private string _errorText;
        private string _instructions;
        private string _questionText;

		public CommunityCreatePollQuestionViewModel(IMessagingService messagingService, IViewFactory viewFactory)
        {
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));

            SaveCommand = new Command(() => SaveAction());
        }

        public ICommand SaveCommand { get; }

        public CreatePollModel Model { get; set; }

        public string ErrorText
        {
            get => _errorText;
            set
            {
                if (SetProperty(ref _errorText, value))
                {
                    // HasError is derived from ErrorText, so bindings are told to re-read it
                    // whenever the text changes.
                    NotifyWatchers(nameof(HasError));
                }
            }
        }

        /// <summary>
        /// Null and empty both count as no error.
        /// </summary>
        public bool HasError => (ErrorText?.Length ?? 0) > 0;

        public string Instructions
        {
            get => _instructions;
            set => SetProperty(ref _instructions, value);
        }

        public string QuestionText
        {
            get => _questionText;
            set
            {
                if(SetProperty(ref _questionText, value))
                {
                    NotifyWatchers(nameof(this.QuestionTextLength));
                    NotifyWatchers(nameof(this.RemainingMessage));
                }
            }
        }

        /// <summary>
        /// Null text counts as length 0.
        /// </summary>
        public int QuestionTextLength => _questionText?.Length ?? 0;

        public string RemainingMessage
        {
            get
            {
                // Not clamped: 120 characters gives 180 remaining, and 310 gives -10.
                int remaining = 300 - this.QuestionTextLength;
                return Translate.GetTranslation("community.create_question_count", "#REMAINING_COUNT# characters remaining", new Dictionary<string, string>() { { "REMAINING_COUNT", remaining.ToString() } });
            }
        }

        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);
            this.Instructions = Translate.GetTranslation("community.create_question_desc", "For better results. please make the questions short and clear. Do not exceed #NUMBER# characters. For better approval rate, do not ask political or explicit questions.", new Dictionary<string, string>() { { "NUMBER", "300" } });
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // A Model handed in by an earlier step is kept, and an empty one is created only when
            // none exists, so the read below and SaveAction have an instance to work with.
            if(this.Model == null)
            {
                this.Model = new CreatePollModel();
            }

            this.QuestionText = this.Model.Question;
        }

        public override bool OnBackButton()
        {
            // A null model or answer list makes the lifted comparison false, so it counts as
            // nothing entered.
            if(QuestionTextLength > 0 || Model?.Answers?.Count > 0)
            {
                Page.ShowDialogChoose(Translate.GetTranslation("dialog.exit_title", "Confirm Exit"), Translate.GetTranslation("community.exit_text_html", "<strong>Are you sure you want to exit creating a survey?</strong><br />Your survey will not be saved."),
                    QuickTranslate.DialogExit,
                    () =>
                    {
                        var view = _viewFactory.GetView<CommunityHomeViewModel>();
                        _messagingService.Send(new NavActionMessage(view, false, false));
                    },
                    Translate.GetTranslation("community.resume_create", "Resume Create")
                    ,null, null, "GeoDialogExitSurvey");
            }
            else
            {
                var view = _viewFactory.GetView<CommunityHomeViewModel>();
                _messagingService.Send(new NavActionMessage(view, false, false));
            }
            // Returns true on both paths, after either showing the dialog or navigating to the
            // community home.
            return true;
        }

        private void SaveAction()
        {
            // The text is copied into the model before validation, so even an empty question is
            // stored.
            this.Model.Question = this.QuestionText;
            if (this.QuestionTextLength == 0)
            {
                this.ErrorText = Translate.GetTranslation("community.question_required", "Question is required.");
            }
            else
            {
                // The same Model instance is given to the answers view, so the question just saved
                // travels on with any answers added later.
                var answerView = _viewFactory.GetView<CommunityCreatePollAnswersViewModel>((vm) =>
                {
                    vm.Model = this.Model;
                });
                this._messagingService.Send(new NavActionMessage(answerView, true, true));
            }
        }
    }
}
