/*
 * Drives the tasks home screen: it builds a list of rows by joining cached running user polls with
 * local progress records, shows the user's balance, and turns a tapped row into a start, a resume,
 * an upload dialog or an approval notice. OnLoad fills the list and the balance. Each OnAppearing
 * subscribes to survey-data and language messages, then works through one-shot flags in order:
 * language check, update prompt, then a refresh or a jump to one poll. RefreshData pulls user data
 * and pushes unsynced survey data, then broadcasts a SurveyDataMessage whose handler reloads the
 * list from cache. IsBusy keeps refreshes and task taps from overlapping.
 */
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Core;
using GarmeRia.DataTransfer.Services;
using GarmeRia.Device.Extensions;
using GarmeRia.FileSystem.Common;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Network;
using GarmeRia.Network.Common.Services;
using GarmeRia.UI.Common.Extensions;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using GarmeRia.Package.Survey.Messaging;
using GarmeRia.Package.Survey.Models;
using GarmeRia.Package.Survey.Services;
using GarmeRia.Package.Translator;
using Xamarin.Essentials;
using Xamarin.Forms;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Pages;
using GarmeRia.Package.Authentication;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// Every injected service is required. The list, its count and the balance have private
    /// setters, so only this class changes them, and SetProperty raises the change notifications
    /// that bindings use.
    /// </summary>
    public class TasksHomeViewModel : ViewModelBase, ITasksHomeViewModel
    {
        private readonly IFileSystemMobile _fileSystem;
        private readonly IRestService _restService;
        private readonly INetworkSettings _networkSettings;
        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;
        /// <summary>
        /// _surveyCacher supplies the cached user poll lists and single-poll lookups.
        /// _surveyProcessor loads poll contexts and the local progress records.
        /// </summary>
        private readonly SurveyCacher _surveyCacher;
        private readonly SurveyProcessor _surveyProcessor;
        private readonly SurveySyncController _surveySyncController;
        private readonly QuaviVioService _quaviVioService;
        private readonly IDataTransferDalBuilder _dataTransferDalBuilder;
        //
        public ICommand MenuBallanceCommand { get; }
        public ICommand RefreshCommand { get; }

        //
        public bool ShowUpdatePrompt { get; set; }
        /// <summary>
        /// ForceRefreshOnAppearing and JumpToPollProgressId are set before the page appears and are
        /// consumed once by ProcessOnAppearingFlags. It clears them, so a later appearance neither
        /// refreshes nor jumps again unless they are set anew.
        /// </summary>
        public bool ForceRefreshOnAppearing { get; set; }
        public string JumpToPollProgressId { get; set; } = string.Empty;
        /// <summary>
        /// Also one-shot, and it is checked first among the appearing flags.
        /// </summary>
        public bool CheckLangOnAppearing { get; set; }
        //
        private ObservableCollection<TasksHomeViewModelListItem> _surveys;
        /// <summary>
        /// SurveyCount is taken from Count when the setter runs, and null gives 0. LoadSurveysAsync
        /// edits the collection and then assigns the same instance back, and that assignment is
        /// what refreshes the count.
        /// </summary>
        public ObservableCollection<TasksHomeViewModelListItem> Surveys
        {
            get
            {
                return _surveys;
            }
            private set
            {
                SetProperty(ref _surveys, value);
                SurveyCount = value?.Count ?? 0;
            }
        }


        private int _surveyCount;
        public int SurveyCount
        {
            get
            {
                return _surveyCount;
            }
            private set
            {
                SetProperty(ref _surveyCount, value);
            }
        }

        /// <summary>
        /// Bound display text made of a currency and an amount. LoadSurveys puts in a "--"
        /// placeholder until UpdateBalanceAsync has a value.
        /// </summary>
        private string _balance;
        public string Balance
        {
            get
            {
                return _balance;
            }
            private set
            {
                SetProperty(ref _balance, value);
            }
        }


        /// <summary>
        /// Cache of embedded-resource icons keyed by resource path, so rows share one ImageSource
        /// per icon. Additions take _loadedImageSourceLock.
        /// </summary>
        private Dictionary<string, ImageSource> _loadedImageSource = new Dictionary<string, ImageSource>();
        private readonly object _loadedImageSourceLock = new object();

        /// <summary>
        /// Throws ArgumentNullException for any missing dependency, then builds the two commands.
        /// </summary>
        public TasksHomeViewModel(IFileSystemMobile fileSystem, IRestService restService, INetworkSettings networkSettings, IMessagingService messagingService, IViewFactory viewFactory, SurveyCacher surveyCacher, SurveyProcessor surveyProcessor, SurveySyncController surveySyncController, IDataTransferDalBuilder dataTransferDalBuilder, QuaviVioService quaviVioService)
        {
            _fileSystem = fileSystem ?? throw new System.ArgumentNullException(nameof(fileSystem));
            _restService = restService ?? throw new System.ArgumentNullException(nameof(restService));
            _networkSettings = networkSettings ?? throw new System.ArgumentNullException(nameof(networkSettings));
            _messagingService = messagingService ?? throw new System.ArgumentNullException(nameof(messagingService));
            _viewFactory = viewFactory ?? throw new System.ArgumentNullException(nameof(viewFactory));
            _surveyCacher = surveyCacher ?? throw new System.ArgumentNullException(nameof(surveyCacher));
            _surveyProcessor = surveyProcessor ?? throw new System.ArgumentNullException(nameof(surveyProcessor));
            _surveySyncController = surveySyncController ?? throw new System.ArgumentNullException(nameof(surveySyncController));
            _dataTransferDalBuilder = dataTransferDalBuilder ?? throw new System.ArgumentNullException(nameof(dataTransferDalBuilder));
            _quaviVioService = quaviVioService ?? throw new System.ArgumentNullException(nameof(quaviVioService));

            // A Critical update blocks the balance menu and shows the upgrade prompt in its place.
            MenuBallanceCommand = new Command(() =>
            {
                if (_quaviVioService.UpdateType == UpdateType.Critical)
                {
                    QuaviVioApp.ShowAppUpgrade(Page, _quaviVioService);
                }
                else
                {
                    _messagingService.Send(new LoadPageMessage(PageView.Redeem));
                }
            });

            // Uses the default controlIsBusy, so a tap while IsBusy is set returns at once with
            // the HttpCode -1 response and shows no error.
            RefreshCommand = new Command(async () =>
            {
                await RefreshData();
            });
        }

        /// <summary>
        /// Back navigation is turned off for this page. The list is filled from cache on the UI
        /// thread, while the balance request runs off the UI thread so the load does not hold it.
        /// </summary>
        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);
            IsBackAvailable = false;

            LoadSurveys();

            ThreadHelper.RunOffUiThread(async () =>
            {
                await UpdateBalanceAsync();
            });
        }

        /// <summary>
        /// Subscriptions are added on each appearance and removed in OnDisappearing, so messages
        /// reach this view model only while the page is shown.
        /// </summary>
        public override void OnAppearing()
        {
            Log.Info("------ OnAppearing");
            base.OnAppearing();

            _messagingService.Subscribe<SurveyDataMessage>(this, SurveyMessageHandler);
            _messagingService.Subscribe<LanguageChangeMessage>(this, LanguageChangeMessageHandler);

            // Runs after subscribing, so the Update message that UpdateWindowData can send already
            // reaches SurveyMessageHandler.
            ProcessOnAppearingFlags();
        }

        /// <summary>
        /// Handles at most one flag per pass and re-enters itself from a dialog's callback, so the
        /// steps run one after another: language check, then update prompt, then the refresh or
        /// jump step. Each flag is cleared before its work starts, so re-entry moves on to the next
        /// one. Example: with CheckLangOnAppearing and ShowUpdatePrompt both true, the first pass
        /// checks the language, its callback finds ShowUpdatePrompt, and the prompt's callback
        /// reaches the final branch.
        /// </summary>
        private void ProcessOnAppearingFlags()
        {
            if (CheckLangOnAppearing)
            {
                Log.Info("------ CheckLangOnAppearing Called");
                CheckLangOnAppearing = false;
                CheckForLanguageChange(() =>
                {
                    ProcessOnAppearingFlags();
                });
            }
            // ShowAppUpgrade shows nothing and never calls back when no update is pending.
            else if (ShowUpdatePrompt && _quaviVioService.UpdateType != UpdateType.None)
            {
                Log.Info("------- ShowUpdatePrompt");
                ShowUpdatePrompt = false;
                ThreadHelper.RunOnUiThread(() =>
                {
                    QuaviVioApp.ShowAppUpgrade(Page, _quaviVioService, () =>
                    {
                        ProcessOnAppearingFlags();
                    });
                });
            }
            else
            {
                Log.Info("------ ForceRefesh");
                // The values are copied and then cleared before use. On a later appearance with no
                // new flags, only an Update message is sent.
                var fr = ForceRefreshOnAppearing;
                var pr = JumpToPollProgressId;
                ForceRefreshOnAppearing = false;
                JumpToPollProgressId = null;

                UpdateWindowData(fr, pr);
            }
        }

        /// <summary>
        /// Compares the culture loaded in the translator with the user's stored
        /// AppPreferredLanguage. If they match, it continues. If the stored language is no longer
        /// supported, it overwrites it with the loaded culture and saves. If the stored language is
        /// supported but different, it asks the user. If nothing is stored, it records the loaded
        /// culture. In the dialog branch, onExitAction runs only after the user answers, so the
        /// remaining appearing flags wait for the dialog.
        /// </summary>
        private void CheckForLanguageChange(System.Action onExitAction = null)
        {
            // The == true comparison treats a null service, null user info or null demographics
            // map as no stored language, and those cases go to the else branch.
            if (_quaviVioService?.UserInfo?.Demographics?.ContainsKey("AppPreferredLanguage") == true)
            {
                try
                {
                    var translatorLang = Translate.GetLoadedCulture();
                    var userLang = _quaviVioService.UserInfo.Demographics["AppPreferredLanguage"];

                    if (translatorLang == userLang)
                    {
                        onExitAction?.Invoke();
                        return;
                    }
                    else
                    {
                        var supportedLanguages = Translate.GetSupportedLanguages();
                        var userLanguage = supportedLanguages.FirstOrDefault(l => l.Culture.Equals(userLang));

                        if (userLanguage == null)
                        {
                            Log.Error("Previous language is no longer available, change the language by default");
                            // Remove followed by Add replaces the entry, and the updated user info
                            // is then saved through SetUserInfo.
                            _quaviVioService.UserInfo.Demographics.Remove("AppPreferredLanguage");
                            _quaviVioService.UserInfo.Demographics.Add("AppPreferredLanguage", translatorLang);
                            _quaviVioService.SetUserInfo(_quaviVioService.UserInfo, true);

                            onExitAction?.Invoke();
                        }
                        else
                        {
                            // The dialog is built and shown on the UI thread. This method returns
                            // without calling onExitAction, and the dialog's commands call it
                            // later.
                            ThreadHelper.RunOnUiThread(() =>
                            {
                                var view = _viewFactory.GetView<DialogChangeLanguageViewModel>((vm) =>
                                {
                                    vm.Message = Translate.GetTranslation("dialog.language_change_msg",
                                                                         "We have detected that you changed your language while logging in.<br /><br />" +
                                                                         "Press 'OK' to continue in this language, or press 'Cancel' to change your language back to your previously used language - <strong>#PREV_LANG#</strong>",
                                                                         new Dictionary<string, string>() { { "PREV_LANG", userLanguage.FullName } }, false);

                                    // Keeping the previous language switches the translator to it.
                                    // The alert closes and the flags continue only after that
                                    // switch has finished.
                                    async void changeAction()
                                    {
                                        await Translate.SetLanguageAsync(userLanguage.Culture);

                                        AlertExtensions.HideAlert(Page);
                                        onExitAction?.Invoke();
                                    }

                                    // Closing the dialog counts the same as accepting the new
                                    // language: the loaded culture is written back as the
                                    // preferred language and saved.
                                    vm.CloseCommand = vm.ChangeNewLangCommand = new Command(() =>
                                    {
                                        _quaviVioService.UserInfo.Demographics.Remove("AppPreferredLanguage");
                                        _quaviVioService.UserInfo.Demographics.Add("AppPreferredLanguage", translatorLang);
                                        _quaviVioService.SetUserInfo(_quaviVioService.UserInfo, true);

                                        AlertExtensions.HideAlert(Page);
                                        onExitAction?.Invoke();
                                    });

                                    vm.KeepPrevLangCommand = new Command(changeAction);
                                });

                                Page.ShowAlert(view);
                            });
                        }

                    }
                }
                catch (System.Exception e)
                {
                    Log.Error("Issue displaying change language dialog", e);
                    onExitAction?.Invoke();
                }
            }
            else
            {
                // No preference is stored here, so the loaded culture becomes the preference. The
                // map is created if it is missing. Add cannot find the key already present,
                // because this branch is reached only when ContainsKey did not return true.
                if (_quaviVioService?.UserInfo != null)
                {
                    if (_quaviVioService.UserInfo.Demographics == null)
                    {
                        _quaviVioService.UserInfo.Demographics = new Dictionary<string, string>();
                    }

                    _quaviVioService.UserInfo.Demographics.Add("AppPreferredLanguage", Translate.GetLoadedCulture());
                    _quaviVioService.SetUserInfo(_quaviVioService.UserInfo, true);

                    onExitAction?.Invoke();
                    return;
                }

                // With no user info there is nothing to record, but the flags still continue.
                onExitAction?.Invoke();
            }
        }

        /// <summary>
        /// With neither a forced refresh nor a poll id, it only broadcasts an Update on the
        /// background thread, which makes SurveyMessageHandler reload the list from cache.
        /// Otherwise it refreshes from the server off the UI thread and passes false, so
        /// RefreshData neither checks nor changes IsBusy, which this method owns. The finally block
        /// clears IsBusy however the work ends.
        /// </summary>
        private void UpdateWindowData(bool forceRefresh, string pollProgressId)
        {
            Log.Info($"------ forceRefresh={forceRefresh} && pollProgressId={pollProgressId}");
            if (forceRefresh || (!string.IsNullOrEmpty(pollProgressId)))
            {
                IsBusy = true;
                ThreadHelper.RunOffUiThread(async () =>
                {
                    try
                    {
                        // RefreshData sends its own Update message and shows any network error.
                        // Here the response only decides whether the jump is tried.
                        var response = await RefreshData(false);
                        Log.Info($"------ response.IsSuccess()={response.IsSuccess()}");
                        // The jump needs both a successful refresh and an id. A forced refresh
                        // without an id ends after the refresh.
                        if (response.IsSuccess() && !string.IsNullOrEmpty(pollProgressId))
                        {
                            QuavivioSurveyContext poll = null;

                            var info = await _surveyCacher.GetPollUserPollAsync(pollProgressId);
                            Log.Info($"------ info={info}");
                            // The jump happens only for a poll that is still Running and whose
                            // progress is New or InProgress. A missing progress record counts
                            // as New.
                            if (info != null && "Running".Equals(info.PollState))
                            {
                                var progress = (await _surveyCacher.QueryPollProgressAsync(pollProgressId))?.FirstOrDefault();
                                PollStatus status = progress?.PollStatus ?? PollStatus.New;

                                if (status == PollStatus.New || status == PollStatus.InProgress)
                                {
                                    Log.Info("------ Getting the poll");
                                    // An InProgress poll always has its progress record, and is resumed from it.
                                    poll = status == PollStatus.InProgress ? await _surveyProcessor.LoadInProgressPoll(progress) : await _surveyProcessor.LoadPoll(pollProgressId, true);

                                    if (poll != null)
                                    {
                                        Log.Info($"------ poll.Poll.Id={poll?.Poll?.Id}");
                                        // The start or resume message is sent on the UI thread
                                        // after IsBusy is cleared. A New poll starts and an
                                        // InProgress poll resumes.
                                        ThreadHelper.RunOnUiThread(() =>
                                        {
                                            IsBusy = false;
                                            if (status == PollStatus.New)
                                            {
                                                _messagingService.Send(new QuaviVioSurveyActionMessage(QuaviVioSurveyAction.StartSurvey, pollProgressId, poll.Poll.Id, 0, null, null, poll, null));
                                            }
                                            else if (status == PollStatus.InProgress)
                                            {
                                                _messagingService.Send(new QuaviVioSurveyActionMessage(QuaviVioSurveyAction.ResumeSurvey, pollProgressId, poll.Poll.Id, 0, null, null, poll, null));
                                            }
                                        });
                                    }
                                    else
                                    {
                                        Log.Info("------ poll is null!!!");
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
            }
            else
            {
                _messagingService.Send(new SurveyDataMessage(SurveyDataMessageType.Update), MessagingThread.Background);
            }
        }
        /// <summary>
        /// Removes both subscriptions added in OnAppearing, so a hidden page neither reloads its
        /// list nor rebuilds itself on a language change.
        /// </summary>
        public override void OnDisappearing()
        {
            base.OnDisappearing();
            _messagingService.Unsubscribe<SurveyDataMessage>(this);
            _messagingService.Unsubscribe<LanguageChangeMessage>(this);
        }

        /// <summary>
        /// Every SurveyDataMessage type except SurveyChange reloads the list from cache. This
        /// includes the Update messages sent by RefreshData and UpdateWindowData.
        /// </summary>
        private void SurveyMessageHandler(IMessagingService msgService, SurveyDataMessage msg)
        {
            if (msg.Type != SurveyDataMessageType.SurveyChange)
            {
                LoadSurveys();
            }
        }

        /// <summary>
        /// Builds a new TasksHome page bound to this same view model and navigates to it through
        /// NavActionMessage, so the rebuilt page keeps the current list and balance.
        /// </summary>
        private void LanguageChangeMessageHandler(IMessagingService msgService, LanguageChangeMessage langChange)
        {
            var view = new TasksHome
            {
                BindingContext = this
            };

            _messagingService.Send(new NavActionMessage(view, false, false));
        }

        /// <summary>
        /// Refresh the user data and task list and upload pending survey data
        /// </summary>
        /// <returns></returns>
        public async Task<Response> RefreshData(bool controlIsBusy = true)
        {
            // HttpCode -1 is what the caller gets when the call is skipped. If UpdateUserDataAsync
            // throws, this response is kept and carries the exception in NetworkEx.
            Response response = new Response() { HttpCode = -1 };

            // With controlIsBusy false the caller manages IsBusy, so a set IsBusy does not stop
            // the refresh.
            if (IsBusy && controlIsBusy)
            {
                return response;
            }

            var sendCachLoadMsg = false;
            if (controlIsBusy)
            {
                IsBusy = true;
            }

            try
            {
                // The two steps are caught separately. A failed user data update does not stop
                // pending survey data from being sent, and either step succeeding is enough to
                // send the Update message.
                try
                {
                    response = await _quaviVioService.UpdateUserDataAsync();
                    sendCachLoadMsg = true;
                }
                catch (System.Exception e)
                {
                    Log.Error("Exception while trying to update surveys", e);
                    response.NetworkEx = e;
                }

                try
                {
                    // The DAL built here is used only to ask whether transfer work remains after
                    // each pass.
                    var dal = _dataTransferDalBuilder.SetFileSystem(_fileSystem).Build();

                    //DataTransfer being that it is a critical need for the app to send the data to the server
                    //will be continued to process chunks, up to three times, while work is pending
                    for (int loopCount = 0; loopCount < 3; loopCount++)
                    {
                        await _surveySyncController.TransferAllUnsyncedDataAsync();
                        await _surveySyncController.ProcessDataTransferResults();

                        // Example: if work remains after passes one and two, the loop runs all
                        // three times; if none remains after the first pass, it stops there. The
                        // loop ends after three passes either way.
                        if (dal.GetNextPendingWorkItem() == null)
                        {
                            break;
                        }
                    }
                    sendCachLoadMsg = true;
                }
                catch (System.Exception e)
                {
                    Log.Error("Exception while trying send data update", e);
                }
            }
            finally
            {
                if (controlIsBusy)
                {
                    IsBusy = false;
                }
            }

            if (sendCachLoadMsg)
            {
                // Requested on the main thread, where SurveyMessageHandler reloads the list from
                // the freshly updated cache.
                _messagingService.Send(new SurveyDataMessage(SurveyDataMessageType.Update), MessagingThread.Main);
            }

            // A failed user data update shows the network error even when the data transfer
            // succeeded.
            if (!response.IsSuccess())
            {
                Page.ShowNetworkError(response);
            }

            return response;
        }

        /// <summary>
        /// Ignores taps while busy and shows the upgrade prompt when an update is pending.
        /// Otherwise it chooses by the row's PollStatus: InProgress with a progress record resumes;
        /// New, or InProgress without a record, starts fresh; CompletedSending opens the upload
        /// dialog; CompletedSent shows the approval notice; anything else is only logged. IsBusy is
        /// held while a poll loads, and the finally block clears it on every exit, including
        /// exceptions.
        /// </summary>
        public async System.Threading.Tasks.Task SurveySelected(TasksHomeViewModelListItem survey)
        {
            if (IsBusy)
            {
                return;
            }

            // Any update level from Forced upward blocks starting a task. The balance menu is
            // blocked only for Critical.
            if (_quaviVioService.UpdateType >= UpdateType.Forced)
            {
                QuaviVioApp.ShowAppUpgrade(Page, _quaviVioService);
                return;
            }

            IsBusy = true;
            try
            {
                Log.Info("Poll with UserPollStateId " + survey.UserPollStateId + " tapped");
                // A resume needs the saved progress record. Without it, an InProgress row falls
                // through to the start branch below.
                if (survey.PollStatus == PollStatus.InProgress && survey.PollProgress != null)
                {
                    QuavivioSurveyContext poll = await _surveyProcessor.LoadInProgressPoll(survey.PollProgress);
                    IsBusy = false;
                    if (poll != null)
                    {
                        _messagingService.Send(new QuaviVioSurveyActionMessage(QuaviVioSurveyAction.ResumeSurvey, survey.UserPollStateId, survey.PollId, 0, null, null, poll, null));
                    }
                    else
                    {
                        Page.ShowDialogError(QuickTranslate.DialogError, "Unable to load " + survey.Title);
                    }
                }
                else if(survey.PollStatus == PollStatus.New || survey.PollStatus == PollStatus.InProgress)
                {
                    if(survey.PollStatus == PollStatus.InProgress)
                    {
                        Log.Critical("Should have resumed " + survey.UserPollStateId + " but something went wrong. Starting instead");
                    }

                    QuavivioSurveyContext poll = await _surveyProcessor.LoadPoll(survey.UserPollStateId, true);

                    // The start is tracked only for New polls, so a fallback restart is not
                    // counted as a new start.
                    if (survey.PollStatus == PollStatus.New && poll != null && poll.Poll != null)
                    {
                        // Tracking data comes from the page controller, so the Survey_Start event
                        // is sent only when the controller is a TaskPageController.
                        if(PageController is TaskPageController taskPageController)
                        {
                            var track = taskPageController.GetTrackingInfo(poll);
                            track.Add(nameof(survey.UserPollStateId), survey.UserPollStateId);

                            GarmeRia.Core.Tracker.TrackEvent("Survey_Start", track);
                        }
                    }

                    if (poll != null)
                    {
                        IsBusy = false;
                        _messagingService.Send(new QuaviVioSurveyActionMessage(QuaviVioSurveyAction.StartSurvey, survey.UserPollStateId, poll.Poll.Id, 0, null, null, poll, null));
                    }
                    else
                    {
                        var translation = Translate.GetTranslation("survey.unable_to_load", "Unable to load #TITLE#", new Dictionary<string, string>() { { "TITLE", survey.Title } })!;
                        Page.ShowDialogError(QuickTranslate.DialogError, translation);
                    }
                }
                else if (survey.PollStatus == PollStatus.CompletedSending)
                {
                    IsBusy = false;

                    // The dialog's view model receives the row's UserPollStateId before the view
                    // is shown.
                    var view = _viewFactory.GetView<TasksDialogUploadingViewModel>((vm) =>
                    {
                        vm.UserPollStateId = survey.UserPollStateId;
                    });
                    Page.ShowAlert(view);
                }
                else if (survey.PollStatus == PollStatus.CompletedSent)
                {
                    IsBusy = false;

                    var msg = new DialogQuaviVioMessageAction();
                    // The notice is styled with the application resource GeoDialogInfoAccept. Both
                    // the close command and the OK button only hide the alert.
                    msg.Style = Application.Current.GetResourceStyle("GeoDialogInfoAccept");
                    msg.TitleText = Translate.GetTranslation("survey.media_pending_title", "Content Approval Pending")!;
                    msg.MessageText = Translate.GetTranslation("survey.media_pending_msg_html", "This survey is currently going through the approval process.\n\nYou will be able to check the status once completed from your <b>Redeem & Earnings</b> page.")!;

                    msg.CloseCommand = new Command(() => { Page.HideAlert(); });
                    msg.ButtonText = QuickTranslate.DialogOk;
                    msg.ButtonCommand = new Command(() => { Page.HideAlert(); });

                    Page.ShowAlert(msg);
                }
                else
                {
                    Log.Critical($"Unexpected PollStatus {survey.PollStatus} for {survey}");
                }

                IsBusy = false;
            }
            catch (System.Exception e)
            {
                Log.Error("Error after selecting a poll", e);
                IsBusy = false;
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        /// Only an empty Balance gets a placeholder, so a loaded balance survives later reloads.
        /// Example: user currency "EUR" gives "EUR --", and no currency gives "--". The reload runs
        /// on the UI thread, where the bound collection is edited.
        /// </summary>
        private void LoadSurveys()
        {
            ThreadHelper.RunOnUiThread(async () =>
            {
                if (string.IsNullOrEmpty(Balance))
                {
                    if (!string.IsNullOrEmpty(_quaviVioService?.UserInfo?.Currency))
                    {
                        Balance = _quaviVioService.UserInfo.Currency + " --";
                    }
                    else
                    {
                        Balance = "--";
                    }
                }

                await LoadSurveysAsync();            
            });
        }

        /// <summary>
        /// The currency is the text after the last underscore of the balance's currency: "X_EUR"
        /// gives "EUR" and "EUR" stays "EUR". An empty result, for example from "EUR_", falls back
        /// to the user's currency. The amount uses N2 unless PrecisionPoints is zero or more.
        /// Example: "X_EUR", Sum 1234.56, PrecisionPoints 1 gives "EUR 1,234.6" in an en-US
        /// culture. A null balance leaves Balance unchanged.
        /// </summary>
        private async System.Threading.Tasks.Task UpdateBalanceAsync()
        {
            var userBalance = await _quaviVioService.LoadBalanceAsync();
            if (userBalance != null)
            {
                string currency = string.IsNullOrEmpty(userBalance.Currency)
                                ? ""
                                : userBalance.Currency.Split('_').ToList().Last();

                if (string.IsNullOrEmpty(currency))
                {
                    currency = _quaviVioService?.UserInfo?.Currency ?? string.Empty;
                }
                var precision = _quaviVioService?.UserInfo?.PrecisionPoints;
                var format = "{0} {1:N2}";
                if(precision != null && precision > -1)
                {
                    // Doubled braces are escapes in the interpolated string, so precision 3
                    // produces the format "{0} {1:N3}".
                    format = $"{{0}} {{1:N{precision}}}";
                }

                Balance = string.Format(format, currency, userBalance.Sum);
            }
        }

        /// <summary>
        /// Reuses the current collection when there is one, so rows are updated in place rather
        /// than replaced. Only the first load creates a new collection.
        /// </summary>
        private async System.Threading.Tasks.Task LoadSurveysAsync()
        {
            ObservableCollection<TasksHomeViewModelListItem> surveys = Surveys ?? new ObservableCollection<TasksHomeViewModelListItem>();

            await LoadSurveysAsync(surveys);

            Surveys = surveys;
        }

        /// <summary>
        /// Syncs the collection with the cached Running user polls, joining each poll to its
        /// progress record by UserPollStateId. Rows whose poll is no longer running are removed,
        /// canceled polls are removed or skipped, existing rows are updated in place, and new polls
        /// are appended before the list is sorted.
        /// </summary>
        private async System.Threading.Tasks.Task LoadSurveysAsync(ObservableCollection<TasksHomeViewModelListItem> collection)
        {
            //Get the records from the cached record
            var userPollsRunning = await _surveyCacher.GetPollUserPollListAsync("Running");
            var pollProgress = await _surveyProcessor.GetAllProgressRecords();

            IList<TasksHomeViewModelListItem> removeList = new List<TasksHomeViewModelListItem>();
            foreach (var collectionItem in collection)
            {
                // Removals are gathered into removeList first, because an ObservableCollection
                // cannot be changed while a foreach is enumerating it.
                if (!userPollsRunning.Where(userPoll => userPoll.Id == collectionItem.UserPollStateId).Any())
                {
                    removeList.Add(collectionItem);
                }
            }

            foreach (var i in removeList)
                collection.Remove(i);

            foreach (var userPoll in userPollsRunning)
            {
                var userPollStateId = userPoll.Id;
                var existingInCollection = collection.Where(c => c.UserPollStateId == userPoll.Id).FirstOrDefault(); ;
                // If several progress records share a UserPollStateId, the first one found is
                // used.
                var existingInProgress = pollProgress.Where(ppr => ppr.UserPollStateId == userPoll.Id).FirstOrDefault();
                // A task with no progress record counts as New, so a newly assigned task shows
                // as startable with an empty state label.
                var existingInProgressStatus = existingInProgress?.PollStatus ?? PollStatus.New;

                var debugLog = $"{userPollStateId} {existingInProgressStatus} " + (existingInProgress is null ? "pollProgress(null)" : "pollProgress(" + existingInProgress.UserPollStateId + ")") + " " + (existingInCollection is null ? "item(null)" : "item(" + existingInCollection.UserPollStateId + ")");

                // Canceled tasks are never shown. They are taken out of the list, and
                // no new row is made for them.
                if (existingInProgressStatus == PollStatus.CanceledSent || existingInProgressStatus == PollStatus.CanceledSending)
                {
                    if (existingInCollection != null)
                    {
                        Log.Info(debugLog + " - Removing Item from List");
                        collection.Remove(existingInCollection);
                    }
                    else
                    {
                        Log.Info(debugLog + " - Item Not in List to Remove");
                    }

                    continue;
                }

                if (existingInCollection != null)
                {
                    Log.Info(debugLog + " - Updating Item In List");
                    existingInCollection.Title = userPoll.ClientTitle;
                    existingInCollection.SurveyValue = LoadSurveyValue(userPoll);
                    existingInCollection.Icon = LoadIcon(userPoll);
                    existingInCollection.State = LoadState(userPoll, existingInProgress);
                    existingInCollection.StateColor = LoadStateColor(userPoll, existingInProgress);
                    existingInCollection.PollId = userPoll.PollId;
                    existingInCollection.UserPollStateId = userPoll.Id;
                    existingInCollection.PollStatus = existingInProgressStatus;
                    existingInCollection.PollProgress = existingInProgress;
                    existingInCollection.ProjectCategory = userPoll.ProjectCategory;
                    existingInCollection.CreatedDate = userPoll.CreatedDate;
                }
                else
                {
                    Log.Info(debugLog + " - Adding Item to List");
                    collection.Add(new TasksHomeViewModelListItem()
                    {
                        Title = userPoll.ClientTitle,
                        SurveyValue = LoadSurveyValue(userPoll),
                        Icon = LoadIcon(userPoll),
                        State = LoadState(userPoll, existingInProgress),
                        StateColor = LoadStateColor(userPoll, existingInProgress),
                        PollId = userPoll.PollId,
                        UserPollStateId = userPoll.Id,
                        PollStatus = existingInProgressStatus,
                        PollProgress = existingInProgress,
                        ProjectCategory = userPoll.ProjectCategory,       
                        CreatedDate = userPoll.CreatedDate,
                    });
                }
            }

            // Sort the list so that Sample Exchange tasks are listed after the other tasks
            SortSurveys(collection);
        }

        /// <summary>
        /// Reorders in place with Move instead of rebuilding, so bound views get move notifications
        /// rather than a reset. Rows outside "Sample Exchange" come first, and each group is sorted
        /// by ascending CreatedDate. Example: A (Survey, day 2), B (Sample Exchange, day 1), C
        /// (Survey, day 1) ends as C, A, B. Step i moves the wanted item into position i, and
        /// positions before i are already final.
        /// </summary>
        private void SortSurveys(ObservableCollection<TasksHomeViewModelListItem> collection)
        {
            if (collection != null && collection.Any())
            {
                List<TasksHomeViewModelListItem> tasks = new List<TasksHomeViewModelListItem>();
                // OrderBy is stable, so rows with equal CreatedDate keep their current relative
                // order.
                List<TasksHomeViewModelListItem> surveys = collection.Where(x => x.ProjectCategory != "Sample Exchange").OrderBy(x => x.CreatedDate).ToList();
                List<TasksHomeViewModelListItem> sampleExchange = collection.Where(x => x.ProjectCategory == "Sample Exchange").OrderBy(x => x.CreatedDate).ToList();
                tasks.AddRange(surveys);
                tasks.AddRange(sampleExchange);

                for (int i = 0; i < tasks.Count; i++)
                {
                    collection.Move(collection.IndexOf(tasks[i]), i);
                }
            }
        }

        /// <summary>
        /// TopUpText wins when it is present. Otherwise, with user info, Amount is multiplied by
        /// USDConversionRate and shown with two decimals followed by the currency. Example: Amount
        /// 2 at rate 1.5 with currency "EUR" gives "3.00 EUR" in an en-US culture. A zero or
        /// negative Amount gives "0 " plus the currency, and with no user info the result is "0".
        /// </summary>
        private string LoadSurveyValue(GarmeRia.Package.Survey.Models.PollUserPoll p)
        {
            if (!string.IsNullOrEmpty(p.TopUpText))
            {
                return p.TopUpText;
            }
            else if (_quaviVioService.UserInfo != null)
            {
                if (p.Amount > 0)
                {
                    var value = p.Amount * _quaviVioService.UserInfo.USDConversionRate;
                    return $"{value:N2} {_quaviVioService.UserInfo.Currency}";
                }
                else
                {
                    return "0 " + _quaviVioService.UserInfo.Currency;
                }
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Only InProgress, CompletedSending and CompletedSent get a colour. CompletedSending is
        /// red, and the other two share one RGB value. A missing progress record or any other
        /// status gives Transparent.
        /// </summary>
        private Color LoadStateColor(GarmeRia.Package.Survey.Models.PollUserPoll pollInfo, PollProgress pollProgress)
        {
            if(pollProgress != null)
            {
                switch (pollProgress.PollStatus)
                {
                    case PollStatus.InProgress: return Color.FromRgb(67, 152, 182);
                    case PollStatus.CompletedSending: return Color.FromRgb(255, 0, 0);
                    case PollStatus.CompletedSent: return Color.FromRgb(67, 152, 182);
                }
            }

            return Color.Transparent;
        }

        /// <summary>
        /// Label text for a row's status, translated with English fallbacks. New, or no progress
        /// record, gives an empty label. Canceled statuses log a critical error, because
        /// LoadSurveysAsync drops those polls before any row is built.
        /// </summary>
        private string LoadState(GarmeRia.Package.Survey.Models.PollUserPoll pollInfo, PollProgress pollProgress)
        {
            if(pollProgress != null)
            {
                switch (pollProgress.PollStatus)
                {
                    case PollStatus.InProgress: return Translate.GetTranslation("survey.poll_status_in_progress", "In Progress")!;
                    case PollStatus.CompletedSending: return Translate.GetTranslation("survey.poll_status_uploading", "Survey Upload PENDING")!;
                    case PollStatus.CompletedSent: return Translate.GetTranslation("survey.poll_status_sent", "Sent")!;
                    case PollStatus.CanceledSending:
                    case PollStatus.CanceledSent:
                        Log.Critical(pollProgress.PollStatus.ToString() + " should not be displayed on the tasks page");
                        return string.Empty;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Picks an embedded icon by TaskType, and a Survey in the "Sample Exchange" category gets
        /// its own icon. The string switch is an exact, case-sensitive match, so any other value
        /// logs an error and uses the unknown icon.
        /// </summary>
        ImageSource LoadIcon(GarmeRia.Package.Survey.Models.PollUserPoll pollInfo)
        {
            switch (pollInfo.TaskType)
            {
                case "Survey":
                    if ("Sample Exchange".Equals(pollInfo.ProjectCategory))
                    {
                        return LoadImageSource("QuaviVio.Core.Resources.Embeded.Icons.Tasks_SurveyExchange.png");
                    }
                    return LoadImageSource("QuaviVio.Core.Resources.Embeded.Icons.Tasks_Survey.png");
                case "AppReview": return LoadImageSource("QuaviVio.Core.Resources.Embeded.Icons.Tasks_AppUsage.png");
                case "Bilboard": return LoadImageSource("QuaviVio.Core.Resources.Embeded.Icons.Tasks_Billboard.png");
                case "Media": return LoadImageSource("QuaviVio.Core.Resources.Embeded.Icons.Tasks_Media.png");
                case "PriceCheck": return LoadImageSource("QuaviVio.Core.Resources.Embeded.Icons.Tasks_PriceChecker.png");
                default:
                    Log.Error("Unknown TaskType: " + pollInfo.TaskType);
                    return LoadImageSource("QuaviVio.Core.Resources.Embeded.Icons.Tasks_Unknown.png");
            }
        }

        /// <summary>
        /// Returns the cached ImageSource for a path, or creates one with ImageSource.FromResource.
        /// The second ContainsKey under the lock stops a caller that passed the first check at the
        /// same time from adding a duplicate key, which Dictionary.Add would reject with an
        /// exception. That caller returns its own newly created image instead.
        /// </summary>
        ImageSource LoadImageSource(string path)
        {
            if (_loadedImageSource.ContainsKey(path))
            {
                return _loadedImageSource[path];
            }
            else
            {
                var image = ImageSource.FromResource(path);
                lock (_loadedImageSourceLock)
                {
                    if (!_loadedImageSource.ContainsKey(path))
                    {
                        _loadedImageSource.Add(path, image);
                    }
                }

                return image;
            }
        }
    }
}
