/*
 * Drives the community home screen. OnLoad builds the six sort options and the report link text,
 * then selects the open tab. Every tab change, sort pick, refresh and quiet refresh ends in
 * LoadPollsAsync, which fetches that tab's polls from QuaviVioService and rebuilds List on the UI
 * thread. The field _view is the shared state: a load captures it first and drops its result if it
 * has changed by the time the reply arrives. Submitting or reporting an open card sends a request,
 * and on success RemoveItem drops that card; tapping a card of another tab fetches results and
 * comments and navigates to the results view.
 */
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.CommunityPolls.Models;
using GarmeRia.Package.CommunityPolls.Network;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Components;
using GarmeRia.UI.Common.Extensions;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// Community home: the Open, My and Past poll tabs, the sort options of the open polls, and
    /// the poll cards. Open polls are answered and reported in place; a card of the other tabs
    /// opens its results.
    /// </summary>
    public class CommunityHomeViewModel : ViewModelBase
    {
        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;
        private readonly IRestService _restService;
        private readonly INetworkSettings _networkSettings;
        private readonly QuaviVioService _quaviVioService;

        /// <summary>
        /// The selected tab. LoadPollsAsync, ChangeViewAsync, OpenPollsAction and ItemTappedAction
        /// all read it, so it decides both which polls load and what a card tap does.
        /// </summary>
        private CommunityHomeView _view;
        /// <summary>
        /// Only the open tab uses this order. It survives OnLoad, so rebuilt sort options keep the
        /// last choice marked; on first load New is the marked option.
        /// </summary>
        private SurveyOrder _openOrder = SurveyOrder.New;
        private bool _showOpenSortOptions;
        private IList<CommunityHomeSortOption> _openSortOptions;
        private IList<CommunityHomeViewModelListItem> _list;
        private bool _showNoPolls;
        private string _noPollsMessage;
        private string _reportPollText;

        public ICommand OpenPollsCommand { get; }
        public ICommand MyPollsCommand { get; }
        public ICommand PastPollsCommand { get; }
        public ICommand SortSelectedCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand CreateCommand { get; }
        public ICommand ItemTappedCommand { get; }
        public ICommand SubmitCommand { get; }
        public ICommand ReportClickedCommand { get; }

        /// <summary>
        /// The selected tab as a number (1 open, 2 my, 3 past), which the tabs and cards compare
        /// with the Equal and NotEqual converters.
        /// </summary>
        public int ViewInt => (int)_view;

        public bool ShowOpenSortOptions
        {
            get => _showOpenSortOptions;
            set => SetProperty(ref _showOpenSortOptions, value);
        }

        public IList<CommunityHomeSortOption> OpenSortOptions
        {
            get => _openSortOptions;
            set => SetProperty(ref _openSortOptions, value);
        }

        public IList<CommunityHomeViewModelListItem> List
        {
            get => _list;
            set => SetProperty(ref _list, value);
        }

        public bool ShowNoPolls
        {
            get => _showNoPolls;
            set => SetProperty(ref _showNoPolls, value);
        }

        public string NoPollsMessage
        {
            get => _noPollsMessage;
            set => SetProperty(ref _noPollsMessage, value);
        }

        /// <summary>
        /// HTML with the link that runs ReportClickedCommand on an open poll's card.
        /// </summary>
        public string ReportPollText
        {
            get => _reportPollText;
            set => SetProperty(ref _reportPollText, value);
        }

        public CommunityHomeViewModel(IMessagingService messagingService, IViewFactory viewFactory, IRestService restService, INetworkSettings networkSettings, QuaviVioService quaviVioService)
        {
            // Every dependency is required; a null argument throws ArgumentNullException here
            // rather than failing later inside a command.
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));

            // The open tab goes through OpenPollsAction rather than straight to ChangeViewAsync,
            // so that a tap on the already selected tab toggles the sort list instead of
            // reloading.
            OpenPollsCommand = new Command(async () => await OpenPollsAction());
            MyPollsCommand = new Command(async () => await ChangeViewAsync(CommunityHomeView.MyPolls));
            PastPollsCommand = new Command(async () => await ChangeViewAsync(CommunityHomeView.PastPolls));
            // The parameter must be the boxed int of an option's SortOption; any other type makes
            // the cast throw.
            SortSelectedCommand = new Command(async o => await SortSelectedAction((int)o));
            // The only load that passes force as true; tab changes, sort picks and AutoRefresh all
            // pass false.
            RefreshCommand = new Command(async () => await LoadPollsAsync(true));
            CreateCommand = new Command(() => CreateAction());
            ItemTappedCommand = new Command(async o => await ItemTappedAction((CommunityHomeViewModelListItem)o));
            SubmitCommand = new Command(async o => await SubmitAction((CommunityHomeViewModelListItem)o));
            // The report link passes its LinkData, whose parameter is the card's item.
            ReportClickedCommand = new Command(o => ReportClickedAction((CommunityHomeViewModelListItem)((LinkData)o).LinkCommandParameter));
        }

        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);

            // Options are rebuilt on every OnLoad, and IsSelected is taken from _openOrder at that
            // moment.
            OpenSortOptions = new List<CommunityHomeSortOption>
            {
                CreateSortOption(SurveyOrder.New, "community.sort_newest", "Newest"),
                CreateSortOption(SurveyOrder.NewDesc, "community.sort_oldest", "Oldest"),
                CreateSortOption(SurveyOrder.Popular, "community.sort_most_popular", "Most Popular"),
                CreateSortOption(SurveyOrder.PopularDesc, "community.sort_least_popular", "Least Popular"),
                CreateSortOption(SurveyOrder.Asc, "community.sort_asc", "A - Z"),
                CreateSortOption(SurveyOrder.Desc, "community.sort_desc", "Z - A")
            };
            ReportPollText = Translate.GetTranslation("community.report_poll_html", "<a href=\"report\">Report this poll</a>", null, false);

            // The task is discarded so that OnLoad stays synchronous; LoadPollsAsync catches and
            // logs its own errors.
            _ = ChangeViewAsync(CommunityHomeView.OpenPolls);
        }

        /// <summary>
        /// Called by the page controller when the app comes back to the foreground. Polls are
        /// reloaded quietly (no busy wheel, no error dialog), and the two-minute cache of
        /// QuaviVioService decides whether the server is asked again.
        /// </summary>
        public async Task AutoRefresh()
        {
            // With inForeGround false there is no busy state and no error dialog, and the UI step
            // may keep the current cards.
            await LoadPollsAsync(false, false);
        }

        private CommunityHomeSortOption CreateSortOption(SurveyOrder order, string key, string defaultText)
        {
            // The order is stored as an int; SortSelectedAction gets the same int back and casts
            // it to SurveyOrder.
            return new CommunityHomeSortOption
            {
                Title = Translate.GetTranslation(key, defaultText),
                SortOption = (int)order,
                IsSelected = order == _openOrder
            };
        }

        /// <summary>
        /// On the open tab a second tap shows or hides the sort options; from another tab it
        /// switches to the open polls.
        /// </summary>
        private async Task OpenPollsAction()
        {
            if (_view == CommunityHomeView.OpenPolls)
            {
                ShowOpenSortOptions = !ShowOpenSortOptions;
            }
            else
            {
                await ChangeViewAsync(CommunityHomeView.OpenPolls);
            }
        }

        private async Task ChangeViewAsync(CommunityHomeView view)
        {
            // The sort list is hidden on every call, even when the tab stays the same.
            ShowOpenSortOptions = false;
            // List and ShowNoPolls are cleared only on a real change. A reload of the same tab
            // keeps the old cards on screen until the new ones arrive, while a change removes the
            // previous tab's cards at once.
            if (_view != view)
            {
                _view = view;
                NotifyWatchers(nameof(ViewInt));
                List = null;
                ShowNoPolls = false;
            }
            // The load always runs, so tapping My or Past while already on that tab reloads it.
            await LoadPollsAsync(false);
        }

        private async Task SortSelectedAction(int sortOption)
        {
            // Only one option stays selected.
            foreach (var option in OpenSortOptions)
            {
                option.IsSelected = option.SortOption == sortOption;
            }
            // Example: picking Most Popular passes (int)SurveyOrder.Popular, which becomes
            // _openOrder before the reload. ShowOpenSortOptions only becomes true on the open tab,
            // so this reload is for the open polls.
            _openOrder = (SurveyOrder)sortOption;
            ShowOpenSortOptions = false;
            await LoadPollsAsync(false);
        }

        /// <summary>
        /// Loads the polls of the selected tab. Open polls leave out those the user has answered
        /// or reported, since the cached open list may predate them. A reply that arrives after
        /// the user has moved to another tab is dropped.
        /// </summary>
        private async Task LoadPollsAsync(bool force, bool inForeGround = true)
        {
            // The tab is captured before any await. The UI step compares it with _view and builds
            // cards and the empty message for this captured tab, not for whatever tab is current.
            var view = _view;
            if (inForeGround)
            {
                IsBusy = true;
            }
            try
            {
                IResponse response;
                IList<Survey> surveys;
                switch (view)
                {
                    case CommunityHomeView.OpenPolls:
                        {
                            // Both calls use the same force flag. Example: open ids 5, 6 and 7
                            // with an answer whose SurveyId is 6, and poll 7 flagged, leave only
                            // poll 5.
                            var openPolls = await _quaviVioService.GetOpenPolls(_openOrder, force);
                            var myAnswers = await _quaviVioService.GetMyPollResponses(force);
                            response = openPolls;
                            // If the reply or its Surveys is null, surveys stays null and the UI
                            // step shows an empty list.
                            surveys = openPolls?.Surveys?
                                .Where(s => !s.IsFlagged && !myAnswers.List.Any(a => a.SurveyId == s.Id))
                                .ToList();
                            break;
                        }
                    case CommunityHomeView.MyPolls:
                        {
                            var myPolls = await _quaviVioService.GetMyPolls(force);
                            response = myPolls;
                            surveys = myPolls?.Surveys;
                            break;
                        }
                    default:
                        {
                            var pastPolls = await _quaviVioService.GetPastPolls(force);
                            response = pastPolls;
                            surveys = pastPolls?.Surveys;
                            break;
                        }
                }

                // Every bindable update of the load happens inside this UI-thread callback.
                ThreadHelper.RunOnUiThread(() =>
                {
                    // A quiet refresh that brings the same polls keeps the cards, so an expanded
                    // card and its chosen answer stay as they are.
                    if (view != _view || (!inForeGround && List != null && surveys != null && List.Select(i => i.Id).SequenceEqual(surveys.Select(s => s.Id))))
                    {
                        // Example: a quiet refresh returning ids 4, 9 while List shows 4, 9 stops
                        // here; ids 9, 4 or 4, 9, 12 rebuild the cards, because the comparison is
                        // by order.
                        return;
                    }
                    // A failure does not stop the rebuild. Only foreground loads show the dialog,
                    // and the cards are then built from whatever surveys holds.
                    if (!response.IsSuccess() && inForeGround)
                    {
                        Page.ShowNetworkError(response);
                    }
                    List = (surveys ?? new List<Survey>()).Select(s => CreateListItem(s, view)).ToList();
                    NoPollsMessage = GetNoPollsMessage(view);
                    // ShowNoPolls follows the rebuilt list, so the tab's message appears whenever
                    // no card is left.
                    ShowNoPolls = List.Count == 0;
                });
            }
            catch (Exception ex)
            {
                // An exception before the UI step is only logged, and List keeps what it showed
                // before.
                Log.Error($"Unable to load the community polls of {view}", ex);
            }
            finally
            {
                // Reset in finally so that a failed foreground load does not leave the busy state
                // on; quiet loads never set it.
                if (inForeGround)
                {
                    IsBusy = false;
                }
            }
        }

        private CommunityHomeViewModelListItem CreateListItem(Survey survey, CommunityHomeView view)
        {
            // With the default texts, a ResponseCount of 12 fills #RESPONSE_COUNT# to give "12
            // RESPONSES"; comments work the same way.
            var item = new CommunityHomeViewModelListItem
            {
                Id = survey.Id,
                Title = survey.QuestionText,
                Status = GetStatusText(survey.State),
                StatusColor = GetStatusColor(survey.State),
                Responses = Translate.GetTranslation("community.pollitem_reference", "#RESPONSE_COUNT# RESPONSES",
                    new Dictionary<string, string> { { "RESPONSE_COUNT", survey.ResponseCount.ToString() } }),
                Comments = Translate.GetTranslation("community.pollitem_comment", "#COMMENT_COUNT# COMMENTS",
                    new Dictionary<string, string> { { "COMMENT_COUNT", survey.CommentCount.ToString() } }),
                SurveyItem = survey
            };

            // Only open polls can be answered, so only they get answer choices.
            if (view == CommunityHomeView.OpenPolls)
            {
                // A null Answers list gives no choices. Each answer's Id is its position, 0, 1, 2
                // and so on.
                item.Answers = (survey.Answers ?? new List<string>())
                    .Select((text, i) =>
                    {
                        var answer = new AnswerListItem { Text = text, Id = i };
                        // The command closes over this card and this answer, so a tap changes the
                        // selection of this card only.
                        answer.ItemSelectedCommand = new Command(() => SelectAnswer(item, answer));
                        return answer;
                    })
                    .ToList();
            }
            return item;
        }

        private static void SelectAnswer(CommunityHomeViewModelListItem item, AnswerListItem selected)
        {
            // The tapped answer becomes the only Selected one on its card; AnswerSelected stays
            // true from the first pick on.
            foreach (var answer in item.Answers)
            {
                answer.Selected = answer == selected;
            }
            item.AnswerSelected = true;
        }

        private static string GetStatusText(string state)
        {
            // Known states get translated labels; any other state is shown upper-cased as it came,
            // and null gives an empty string.
            switch (state)
            {
                case SurveyConstants.APPROVED:
                    return Translate.GetTranslation("community.status_open", "OPEN");
                case SurveyConstants.EXPIRED:
                    return Translate.GetTranslation("community.status_closed", "CLOSED");
                case SurveyConstants.PENDING:
                    return Translate.GetTranslation("community.status_pending", "PENDING");
                case SurveyConstants.REJECTED:
                    return Translate.GetTranslation("community.status_rejected", "REJECTED");
                default:
                    return state?.ToUpperInvariant() ?? string.Empty;
            }
        }

        private static Color GetStatusColor(string state)
        {
            // EXPIRED has no case here, so closed polls share the default colour with unknown
            // states.
            switch (state)
            {
                case SurveyConstants.APPROVED:
                    return Color.FromHex("#4398b6");
                case SurveyConstants.PENDING:
                    return Color.FromHex("#E67134");
                case SurveyConstants.REJECTED:
                    return Color.FromHex("#E74C3C");
                default:
                    return Color.FromHex("#B5BDBD");
            }
        }

        private static string GetNoPollsMessage(CommunityHomeView view)
        {
            switch (view)
            {
                case CommunityHomeView.OpenPolls:
                    return Translate.GetTranslation("community.no_open_polls", "There are no open polls right now. Please check back later.");
                case CommunityHomeView.MyPolls:
                    return Translate.GetTranslation("community.no_my_polls", "You have not created any polls yet. Tap Create + to make your own.");
                default:
                    return Translate.GetTranslation("community.no_past_polls", "You have no past polls yet.");
            }
        }

        /// <summary>
        /// A new poll starts at the question step; its OnAppearing gives it an empty
        /// CreatePollModel.
        /// </summary>
        private void CreateAction()
        {
            // Navigation is only requested through a NavActionMessage; whichever code receives
            // that message shows the view.
            var view = _viewFactory.GetView<CommunityCreatePollQuestionViewModel>();
            _messagingService.Send(new NavActionMessage(view, false, true));
        }

        /// <summary>
        /// An open poll's card opens and closes its answer choices. Any other card loads the
        /// poll's results and comments and shows them.
        /// </summary>
        private async Task ItemTappedAction(CommunityHomeViewModelListItem item)
        {
            if (item == null) return;
            if (_view == CommunityHomeView.OpenPolls)
            {
                // On the open tab a tap only toggles Expand, with no request and no busy check.
                item.Expand = !item.Expand;
                return;
            }

            // This keeps a second tap from starting another pair of requests. It also refuses
            // while a foreground load or a submit holds IsBusy.
            if (IsBusy) return;
            IsBusy = true;
            try
            {
                var resultsTask = new RequestSurveyResults(item.Id).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);
                var commentsTask = new RequestPastComments(item.Id).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);
                // Results and comments are requested together, and both must succeed before
                // navigating. When both fail, only the results error is shown.
                await Task.WhenAll(resultsTask, commentsTask);

                ThreadHelper.RunOnUiThread(() =>
                {
                    if (!resultsTask.Result.IsSuccess())
                    {
                        Page.ShowNetworkError(resultsTask.Result);
                    }
                    else if (!commentsTask.Result.IsSuccess())
                    {
                        Page.ShowNetworkError(commentsTask.Result);
                    }
                    else
                    {
                        // Survey goes first: the results view model reads its answers when
                        // Results is set.
                        var view = _viewFactory.GetView<CommunityPollResultsViewModel>(vm =>
                        {
                            vm.Survey = item.SurveyItem;
                            vm.Results = resultsTask.Result;
                            vm.Comments = commentsTask.Result.Comments;
                        });
                        _messagingService.Send(new NavActionMessage(view, true, false));
                    }
                });
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Sends the chosen answer. Once the server accepts it, the poll is recorded as answered
        /// and past in QuaviVioService and leaves the open list.
        /// </summary>
        private async Task SubmitAction(CommunityHomeViewModelListItem item)
        {
            // Returns at once while a load, submit or report holds IsBusy, before any answer
            // check.
            if (IsBusy) return;
            // A null card, missing answers or no selected answer all lead to the warning below,
            // and nothing is sent.
            var answer = item?.Answers?.FirstOrDefault(a => a.Selected);
            if (answer == null)
            {
                Page.ShowDialogAccept(QuickTranslate.DialogWarn,
                    Translate.GetTranslation("community.select_answer", "Please select an answer."),
                    QuickTranslate.DialogOk, style: "GeoDialogAcceptWarning");
                return;
            }

            IsBusy = true;
            try
            {
                // The answer goes to the server as its text; the index Id is not sent.
                var response = await new RequestSubmitAnswer().DoRequestAsync(new RequestSubmitAnswerData(item.Id, answer.Text),
                    _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

                ThreadHelper.RunOnUiThread(() =>
                {
                    if (!response.IsSuccess())
                    {
                        Page.ShowNetworkError(response);
                    }
                    else
                    {
                        // Recording the answer makes later open-tab loads filter this poll out.
                        // Example: ResponseCount 12 becomes 13 before the survey is handed to the
                        // past list, and then the card leaves List.
                        _quaviVioService.AddMyPollAnswer(new PastAnswers { SurveyId = item.Id, Answer = answer.Text });
                        item.SurveyItem.ResponseCount++;
                        _quaviVioService.AddPollToPast(item.SurveyItem);
                        RemoveItem(item);
                    }
                });
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Asks why the poll is reported; Report sends the typed reason.
        /// </summary>
        private void ReportClickedAction(CommunityHomeViewModelListItem item)
        {
            // Kept in a local so the Report command reads the typed Text when it is tapped, not
            // when the dialog is built.
            var reason = new Entry
            {
                HorizontalOptions = LayoutOptions.Fill,
                Placeholder = Translate.GetTranslation("community.report_reason", "Reason")
            };
            var dialog = new DialogQuaviVioChoose
            {
                Style = Application.Current.GetResourceStyle("GeoDialogInfoChoose"),
                TitleText = Translate.GetTranslation("community.report_title", "Report Poll"),
                LeftButtonText = Translate.GetTranslation("community.report_send", "Report"),
                RightButtonText = QuickTranslate.DialogCancel,
                LeftButtonCommand = new Command(async () =>
                {
                    // The dialog is hidden before the request, and FlagAction returns without
                    // sending if IsBusy is already set.
                    Page.HideAlert();
                    await FlagAction(item, reason.Text);
                }),
                RightButtonCommand = new Command(() => Page.HideAlert()),
                CloseCommand = new Command(() => Page.HideAlert())
            };
            dialog.Body = new StackLayout
            {
                Margin = new Thickness(10, 0),
                Children =
                {
                    new Label { Text = Translate.GetTranslation("community.report_message", "Why are you reporting this poll?") },
                    reason
                }
            };
            Page.ShowAlert(dialog);
        }

        private async Task FlagAction(CommunityHomeViewModelListItem item, string reason)
        {
            // Same busy rule as SubmitAction: one request at a time, shared with list loads.
            if (IsBusy) return;
            IsBusy = true;
            try
            {
                var response = await new RequestFlagSurvey().DoRequestAsync(new RequestFlagSurveyData(item.Id) { Reason = reason },
                    _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

                ThreadHelper.RunOnUiThread(() =>
                {
                    if (!response.IsSuccess())
                    {
                        Page.ShowNetworkError(response);
                    }
                    else
                    {
                        // The reported poll is no longer offered to this user.
                        item.SurveyItem.IsFlagged = true;
                        // The card is removed before the thanks dialog appears.
                        RemoveItem(item);
                        Page.ShowDialogAccept(Translate.GetTranslation("community.report_title", "Report Poll"),
                            Translate.GetTranslation("community.report_thanks", "Thank you. The poll has been reported."),
                            QuickTranslate.DialogOk, style: "GeoDialogBlueAccept");
                    }
                });
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void RemoveItem(CommunityHomeViewModelListItem item)
        {
            // A new list is built rather than the old one being changed. A null List stays null,
            // and ShowNoPolls then becomes true.
            List = List?.Where(i => i != item).ToList();
            ShowNoPolls = (List?.Count ?? 0) == 0;
        }
    }
}
