using QuaviVio.Core.Models;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using GarmeRia.Messaging.Common;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// This class represents the View-Model of CommunityCreatePollAnswers screen
    /// </summary>
    public class CommunityCreatePollAnswersViewModel : ViewModelBase, IAnswerWatcher
    {
        private readonly IViewFactory _viewFactory;
        private readonly IMessagingService _messagingService;
        private bool _canProceed;
        private string _errorText;
        private ObservableCollection<AnswerViewModel> _answers = new ObservableCollection<AnswerViewModel>();

        #region Public Properties

        /// <summary>
        /// Gets or sets the Command which defines what happens after user had tapped on the '+' Command
        /// </summary>
        public ICommand AddCommand { get; }

        /// <summary>
        /// Gets or sets the Command which defines what happens after user had tapped back
        /// </summary>
        public ICommand BackCommand { get; }

        /// <summary>
        /// Gets or sets the Command which defines what happens after user had tapped on the Delete icon
        /// </summary>
        public ICommand DeleteCommand { get; }

        /// <summary>
        /// Gets or sets the Command which defines what happens after user had tapped on the save icon
        /// </summary>
        public ICommand SaveCommand { get; }

        /// <summary>
        /// Gets or sets the Model on which the owner Page will operate (usually used by a controller)
        /// </summary>
        public CreatePollModel Model { get; set; }

        /// <summary>
        /// Gets or sets the collection of Answer View-Model.
        /// </summary>
        public ObservableCollection<AnswerViewModel> Answers
        {
            get { return _answers; }
            set { SetProperty(ref _answers, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a user can proceed to the next screen or not
        /// </summary>
        public bool CanProceed
        {
            get { return _canProceed; }
            set { SetProperty(ref _canProceed, value); }
        }

        /// <summary>
        /// Gets or sets a string which defines a description of an error
        /// </summary>
        public string ErrorText
        {
            get { return _errorText; }
            set { SetProperty(ref _errorText, value); }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="CommunityCreatePollAnswersViewModel"/>
        /// </summary>
        /// <param name="viewFactory"></param>
        /// <param name="messagingService"></param>
        public CommunityCreatePollAnswersViewModel(IViewFactory viewFactory, IMessagingService messagingService)
        {
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));

            // DeleteCommand casts its parameter to int, so the view must pass the answer Id as a
            // boxed int; any other type throws.
            AddCommand = new Command(() => AddAction());
            BackCommand = new Command(() => OnBackButton());
            DeleteCommand = new Command(obj => DeleteAction((int)obj));
            SaveCommand = new Command(() => SaveAction());
        }

        #region Lifecycle Hooks

        /// <summary>
        /// Determines what will happen when page is shown on a device screen
        /// This will automatically be triggered by the PageBase when it is created
        /// You may manually call it
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();

            if (Model == null)
            {
                Model = new CreatePollModel();
            }

            if (Model.Answers == null)
            {
                Model.Answers = new List<string>();
            }

            // Ids are 1-based and follow list order; for example, two saved answers get Ids 1 and
            // 2.
            foreach (var ans in Model.Answers)
            {
                Answers.Add(new AnswerViewModel
                {
                    Id = Answers.Count + 1,
                    Answer = ans,
                    Watcher = this
                });
            }

            // The screen always shows at least two entries. A model with one answer gets a second,
            // empty entry with Id 2.
            while (Answers.Count < 2)
            {
                Answers.Add(new AnswerViewModel
                {
                    Id = Answers.Count + 1,
                    Answer = string.Empty,
                    Watcher = this
                });
            }

            // Answers[0] always exists because of the padding above. This recomputes CanProceed
            // for the restored answers.
            Updated(Answers[0]);
        }

        /// <summary>
        /// Go back when the hardware back button is pressed
        /// </summary>
        public override bool OnBackButton()
        {
            // The edits are saved into Model first so the question screen, which receives the same
            // Model, keeps them.
            UpdateModelObject();
            GoBack();
            return true;
        }

        #endregion

        private void AddAction()
        {
            // Count + 1 stays unique because deletes renumber the list to 1..n.
            Answers.Add(new AnswerViewModel
            {
                Answer = string.Empty,
                Id = Answers.Count + 1,
                Watcher = this
            });
        }

        private void DeleteAction(int id)
        {
            // An unknown Id matches nothing, and the delete does nothing.
            var answerToDelete = Answers.FirstOrDefault(ans => ans.Id == id);
            if (answerToDelete != null)
            {
                Answers.Remove(answerToDelete);
                // Keeps Ids contiguous. For example, Ids 1, 2, 3 with 2 deleted become 1, 2, and
                // the next add gets 3.
                RenumberAnswers();
            }
        }

        private List<AnswerViewModel> FindAndFlagErrors()
        {
            List<AnswerViewModel> errors = new List<AnswerViewModel>();
            foreach (var ans in Answers) {
                if (ans.AnswerLength == 0) {
                    errors.Add(ans);
                    ans.HasError = true;
                } else {
                    ans.HasError = false;
                }
            }
            return errors;
        }

        private void RenumberAnswers()
        {
            for (int x = 0; x < Answers.Count; x++)
            {
                Answers[x].Id = x + 1;
            }
        }

        private void SaveAction()
        {
            // Model is updated before padding. The padded blanks are empty, so they never reach
            // Model.Answers.
            UpdateModelObject();

            // Pads to two entries so that with fewer answers the blanks are flagged and the
            // minimum-count message is shown.
            while (Answers.Count < 2)
            {
                Answers.Add(new AnswerViewModel
                {
                    Id = Answers.Count + 1,
                    Watcher = this
                });
            }

            List<AnswerViewModel> errors = FindAndFlagErrors();
            // Non-empty answers = total minus flagged. For example, 3 entries with 2 empty leaves
            // 1, so the user stays here with an error.
            if (Answers.Count - errors.Count < 2) {
                ErrorText = Translate.GetTranslation("community.answers_min_count", "At least two answers are required");
            } else if (errors.Count > 0) {
                // Clears any earlier minimum-count message, since enough answers now exist.
                ErrorText = string.Empty;
                var sb = new StringBuilder();
                foreach (var err in errors) {
                    sb.AppendLine(err.IdString);
                }

                // The dialog lists the Ids of empty entries. OK moves on, and they are already
                // absent from Model; Cancel stays on this screen.
                Page.ShowDialogChoose(
                    QuickTranslate.DialogWarn, 
                    Translate.GetTranslation("community.answers_will_remove", "The following answers are empty and will be removed\n") + "\n" + sb,
                    QuickTranslate.DialogOk, () =>
                    {
                        GoNext();
                    }, QuickTranslate.DialogCancel);
            } else {
                GoNext();
            }
        }

        private void GoBack()
        {
            // The previous screen gets the same Model object, not a copy.
            var view = _viewFactory.GetView<CommunityCreatePollQuestionViewModel>(vm =>
            {
                vm.Model = Model;
            });

            _messagingService.Send(new NavActionMessage(view, true, true), MessagingThread.MAIN);
        }

        private void GoNext()
        {
            var view = _viewFactory.GetView<CommunityCreatePollReviewViewModel>(vm =>
            {
                vm.Model = Model;
            });

            _messagingService.Send(new NavActionMessage(view, true, true), MessagingThread.MAIN);
        }

        private void UpdateModelObject()
        {
            // Drops null or empty answers and orders by Id. Whitespace-only answers are kept.
            Model.Answers = Answers.Where(ans => !string.IsNullOrEmpty(ans.Answer)).OrderBy(ans => ans.Id).Select(ans => ans.Answer).ToList();
        }

        /// <summary>
        /// Updates the View-Models status based on a changed Answer object
        /// </summary>
        /// <param name="answer"></param>
        public void Updated(AnswerViewModel answer)
        {
            // The argument is not used; all answers are rescanned. Counting stops at two, which is
            // all CanProceed needs.
            int answerCount = 0;
            foreach (var ans in Answers)
            {
                if (ans.AnswerLength > 0)
                    answerCount++;

                if (answerCount >= 2)
                    break;
            }

            CanProceed = (answerCount >= 2);
        }
    }
}
