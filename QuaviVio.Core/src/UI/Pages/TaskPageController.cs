/*
 * Runs the tasks page: OnLoad builds the header, a tasks home body, the footer and a loading
 * overlay, and later bodies are survey question or survey finished views built from outbound
 * survey messages. Survey work arrives as QuaviVioSurveyActionMessage through the messaging
 * service while the page is visible. SurveyActionHandler asks the survey processor for the next
 * outbound message, queues responses, poll state and attachments with the sync controller, and
 * ProcessQuaviVioMessage turns that message into a body through GetSurveyView. The new body's view
 * models call back into this controller, and each answer is sent again as a SendAnswer message to
 * the same handler. _activeSurveyContext and _activeQuaviVioMessage hold the survey on screen, and
 * IsBusy lets only one survey action or web reload run at a time.
 */
using QuaviVio.Core.UI.ViewModels;
using GarmeRia.Package.Survey.Subviews;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using GarmeRia.Core;
using QuaviVio.Core.UI.Messages;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Subviews;
using System.Collections.Generic;
using GarmeRia.Package.Translator;
using GarmeRia.Device.Extensions;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Survey.Services;
using GarmeRia.Package.Survey.Messaging;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.Core.Extensions;
using GarmeRia.Package.Authentication;
using GarmeRia.Mobile.Web.Models;

namespace QuaviVio.Core.UI.Pages
{
    /// <summary>
    /// The two interfaces let survey view models reach this controller: GetSurveyView hands `this`
    /// to them as the answer receiver and as the web events sink, so answers and web view load
    /// results from the body come back here.
    /// </summary>
    public class TaskPageController : QuaviVioPageControllerBase, IWebEventsBridge, IReceieveQuestionAnswer
    {
        private readonly GarmeRia.UI.PagesWithSubviews.Services.IViewFactory _viewFactory;
        private readonly GarmeRia.Messaging.Common.Services.IMessagingService _messagingService;
        private readonly GarmeRia.Device.Services.NetworkService _networkService;
        private readonly SurveyCacher _surveyCacher;
        private readonly SurveySyncController _surveySyncController;
        private readonly SurveyProcessor _surveyProcessor;
        private readonly SurveyViewFactory _surveySubviewFactory;
        private readonly Services.QuaviVioService _quaviVioService;

        // these probably should be view models...
        private QuaviVioHeaderViewModel _headerViewModel;
        /// <summary>
        /// Set only by the footer callback in OnLoad. GetSurveyView and ProcessQuaviVioMessage use
        /// it and the header model without a null check, so OnLoad must run before any survey
        /// message is handled.
        /// </summary>
        private QuaviVioFooterViewModel _footerViewModel;
        /// <summary>
        /// The context last passed to ProcessQuaviVioMessage. It is null until the first survey
        /// message and again after ClearData. Answers, exit prompts and web error reports read it
        /// to build their messages.
        /// </summary>
        private QuavivioSurveyContext _activeSurveyContext;
        /// <summary>
        /// The outbound message whose view is on screen. It goes back to the processor with the
        /// next answer, so it has to stay paired with _activeSurveyContext.
        /// </summary>
        private OutboundQuaviVioMessage _activeQuaviVioMessage;

        /// <summary>
        /// Applies to one load only: OnLoad reads it and then resets it to false.
        /// </summary>
        public bool ForceRefresh { get; set; }
        /// <summary>
        /// Passed to the home view model on every load and never reset here, so it stays in effect
        /// until a caller changes it.
        /// </summary>
        public bool ShouldShowUpdatePrompt { get; set; }
        /// <summary>
        /// Deep link data for the next OnLoad. A "userPollStateId" entry makes the home body jump
        /// to that poll's progress and forces a refresh. OnLoad replaces the dictionary with an
        /// empty one after reading it.
        /// </summary>
        public System.Collections.Generic.IDictionary<string, string> LoadPageData { get; set; }
        /// <summary>
        /// Each dependency is checked for null and throws ArgumentNullException by parameter name.
        /// The messaging service, view factory and app service are also passed to the base
        /// controller.
        /// </summary>
        public TaskPageController(
            GarmeRia.UI.PagesWithSubviews.Services.IViewFactory viewFactory,
            GarmeRia.Messaging.Common.Services.IMessagingService messagingService,
            GarmeRia.Device.Services.NetworkService networkService,
            SurveyCacher surveyCacher,
            SurveyProcessor surveyProcessor,
            SurveySyncController surveySyncController,
            SurveyViewFactory survySubviewFactory,
            Services.QuaviVioService quaviVioService) : base(messagingService, viewFactory, quaviVioService)
        {
            this._viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            this._messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            this._networkService = networkService ?? throw new ArgumentNullException(nameof(networkService));
            this._surveyCacher = surveyCacher ?? throw new ArgumentNullException(nameof(surveyCacher));
            this._surveyProcessor = surveyProcessor ?? throw new ArgumentNullException(nameof(surveyProcessor));
            this._surveySyncController = surveySyncController ?? throw new ArgumentNullException(nameof(surveySyncController));
            this._surveySubviewFactory = survySubviewFactory ?? throw new ArgumentNullException(nameof(survySubviewFactory));
            this._quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));
        }

        public override void OnLoad()
        {
            Log.Info("TaskPageController.OnLoad()");
            base.OnLoad();

            // The header callback keeps its view model so later survey steps can toggle the close
            // button and set its command. The back button is turned off from the start.
            View header = _viewFactory.GetView<QuaviVioHeaderViewModel>(
                new Action<QuaviVioHeaderViewModel>((vm) =>
                {
                    vm.BackButtonAvailable = false;
                    _headerViewModel = vm;
                })
            );
            LoadSubview(SubViewType.Header, header);

            // The body callback reads these locals rather than the properties, so resetting the
            // properties below does not change what this load passes on. For example, LoadPageData
            // {"userPollStateId": "x"} with ForceRefresh false gives JumpToPollProgressId "x" and
            // ForceRefreshOnAppearing true.
            bool forceRefreshOn = this.ForceRefresh;
            string userPollStateId = null;
            // A null LoadPageData makes the ?. yield null, and ?? turns that into false, so no key
            // is looked up.
            if(this.LoadPageData?.ContainsKey("userPollStateId") ?? false)
            {
                userPollStateId = this.LoadPageData["userPollStateId"];
                forceRefreshOn = true;
            }
            // Resetting both properties keeps a later load without a new deep link from jumping to
            // the same poll again or refreshing again.
            this.LoadPageData = new Dictionary<string, string>();
            this.ForceRefresh = false;

            View tasksHome = _viewFactory.GetView<TasksHomeViewModel>(
                new Action<TasksHomeViewModel>((vm) =>
                {
                    vm.ShowUpdatePrompt = ShouldShowUpdatePrompt;
                    vm.ForceRefreshOnAppearing = forceRefreshOn;
                    vm.JumpToPollProgressId = userPollStateId;
                    // Language is rechecked each time the home body appears.
                    vm.CheckLangOnAppearing = true;
                })
            );
            LoadBody(tasksHome);

            View footer = _viewFactory.GetView<QuaviVioFooterViewModel>(
                new Action<QuaviVioFooterViewModel>((vm) =>
                {
                    _footerViewModel = vm;
                })
            );
            LoadSubview(SubViewType.Footer, footer);

            // The loading overlay has no configuration; its visibility presumably follows IsBusy
            // in the base class.
            View loading = _viewFactory.GetView<ViewLoadingViewModel>();
            LoadSubview(SubViewType.Loading, loading);
        }

        public override void OnAppearing()
        {
            Log.Info("TaskPageController.OnAppearing()");
            base.OnAppearing();
            // These three subscriptions are removed in OnDisappearing. Survey actions, question
            // errors and UI control requests are only handled while this page is showing.
            _messagingService.Subscribe<SurveyQuestionErrorMessage>(this, SurveyQuestionErrorHandler);
            _messagingService.Subscribe<QuaviVioSurveyActionMessage>(this, SurveyActionHandler);
            _messagingService.Subscribe<QuaviVioSurveyUiControlMessage>(this, SurveyUiControlHandler);
        }

        /// <summary>
        /// Back presses go to the current body's view model when it derives from ViewModelBase.
        /// True is returned either way, whether or not anything was forwarded.
        /// </summary>
        public override bool OnBackButton()
        {
            Log.Info("TaskPageController.OnBackButton()");

            if(GetSubview(SubViewType.Body)?.BindingContext is ViewModelBase viewModelBase)
            {
                viewModelBase.OnBackButton();
            }
            return true;
        }

        public override void OnDisappearing()
        {
            Log.Info("TaskPageController.OnDisappearing()");
            base.OnDisappearing();
            _messagingService.Unsubscribe<QuaviVioSurveyActionMessage>(this);
            _messagingService.Unsubscribe<SurveyQuestionErrorMessage>(this);
            _messagingService.Unsubscribe<QuaviVioSurveyUiControlMessage>(this);
        }

        public override void OnUnload()
        {
            Log.Info("TaskPageController.OnUnload()");
            base.OnUnload();
        }

        /// <summary>
        /// Adds nothing to the base refresh; it exists only as the override point.
        /// </summary>
        public override async Task RefreshPageDataAsync()
        {
            await base.RefreshPageDataAsync();
        }

        /// <summary>
        /// Forgets the signed-out user's survey state and the page data of the last deep link,
        /// since this controller outlives the user.
        /// </summary>
        public void ClearData()
        {
            _activeSurveyContext = null;
            _activeQuaviVioMessage = null;
            LoadPageData = null;
            ForceRefresh = false;
        }

        /// <summary>
        /// Each read returns a new delegate that forwards to ProcessQuaviVioAnswer. That method
        /// wraps the answer in a SendAnswer message for the active survey.
        /// </summary>
        public System.Action<string, System.Collections.Generic.IDictionary<string, string>> ReceiveAnswer => (answer, meta) =>
        {
            this.ProcessQuaviVioAnswer(answer, meta);
        };

        /// <summary>
        /// A request for the previous question is only logged at critical level. The survey does
        /// not move back.
        /// </summary>
        public System.Action ReceivePreviousRequest => new System.Action(() => {
            GarmeRia.Core.Log.Critical("QuaviVio End User does not support previous answer yet");
        });

        /// <summary>
        /// Bridge dialog with a single button. The closeAction argument is passed ahead of
        /// okAction, and "GeoDialogInfoAccept" selects the dialog style.
        /// </summary>
        public void AppUserDialog(string title, string message, string ok, Action okAction, Action closeAction)
        {
            this.PageBase.ShowDialogAccept(title, message, ok, closeAction, okAction, "GeoDialogInfoAccept");
        }

        /// <summary>
        /// Two-choice variant of the bridge dialog, forwarded argument for argument with the
        /// "GeoDialogInfoChoose" style.
        /// </summary>
        public void AppUserDialog(string title, string msg, string yes, Action yesAction, string no, Action noAction, Action closeAction)
        {
            this.PageBase.ShowDialogChoose(title, msg, yes, yesAction, no, noAction, closeAction, "GeoDialogInfoChoose");
        }

        /// <summary>
        /// Confirms leaving the survey. The exit button cancels the active survey and then runs
        /// exitCommand with exitParameter. The resume button has no action, so choosing it only
        /// closes the dialog and leaves the survey as it was.
        /// </summary>
        private void ShowExitSurveyDialog(ICommand exitCommand, object exitParameter = null)
        {
            this.PageBase.ShowDialogChoose(
                 Translate.GetTranslation("dialog.exit_title", "Confirm Exit"),
                "<b>" + Translate.GetTranslation("survey.exit_text", "Are you sure you want to exit from the survey?") + "</b>"
                + "\n\n"
                + Translate.GetTranslation("survey.exit_subtext", "Your answers will not be saved."),
                QuickTranslate.DialogExit,
                async () => {
                    // _activeSurveyContext is read when the button is tapped, not when the dialog
                    // opens. The cancel is awaited first, so poll state is queued before
                    // exitCommand navigates or re-dispatches.
                    await CancelSurvey(_activeSurveyContext);
                    exitCommand?.Execute(exitParameter);
                },
                Translate.GetTranslation("survey.resume_survey", "Resume Survey"), null,
                null,
                "GeoDialogExitSurvey"
            );
        }

        /// <summary>
        /// Returning false suppresses the system alert while an open-URL question's web page is the
        /// body. Every other body gets the base behaviour.
        /// </summary>
        public override bool SystemInterruptMessage(string alertTitle, string alertMessage, string acceptText, ICommand acceptCommand = null)
        {
            if(this.PageHeaderBodyFooter.Body is TasksSurveyQuestion question && question.QuestionView is QuestionOpenUrl)
            {
                // we should not show an alert while the user is on a survey url page.  We don't want to blow up the page they answered.
                return false;
            }
            return base.SystemInterruptMessage(alertTitle, alertMessage, acceptText, acceptCommand);
        }

        /// <summary>
        /// True lets the caller carry out the deep link, as the final log line says. False means
        /// this page handled it, deferred it or refused it. For example, "survey" while the home
        /// body is shown refreshes the home list and returns false.
        /// </summary>
        public override async Task<bool> PerformDeepLinkAsync(string navRoute, System.Collections.Generic.IDictionary<string, string> info)
        {
            // A Critical update type makes the page ignore deep links entirely.
            if(_quaviVioService.UpdateType >= GarmeRia.Network.Common.Network.UpdateType.Critical)
            {
                // not responding to deep links because tasks will not update until the prompt goes away.
                return false;
            }
            // The "survey" route is handled in place only on the home and finished bodies. On any
            // other body it falls through to the checks below.
            if ("survey".Equals(navRoute))
            {
                if(this.PageHeaderBodyFooter.Body.BindingContext is TasksHomeViewModel tasksHomeViewModel)
                {
                    await tasksHomeViewModel.RefreshData(true);
                    return false;
                }
                else if(this.PageHeaderBodyFooter.Body.BindingContext is TasksSurveyFinishedViewModel finishedViewModel)
                {
                    // From the finished screen a fresh home body is pushed with a forced refresh,
                    // so the just-completed poll's new state is loaded.
                    View taskHome = _viewFactory.GetView<TasksHomeViewModel>((vm) =>
                    {
                        vm.ForceRefreshOnAppearing = true;
                    });
                    _messagingService.Send<NavActionMessage>(new NavActionMessage(taskHome, false, false));
                    return false;
                }
            }

            // A home body with no alert up falls past this block and reaches the final return
            // true.
            if(this.PageHeaderBodyFooter.Body is TasksHome taskHonePage)
            {
                if (this.PageHeaderBodyFooter.HasAlert())
                {
                    // We are here because of an alert we can not respond the deeplink yet.  However, when it goes away, we should be ready to update the deep link...
                    if(info.ContainsKey("userPollStateId") && taskHonePage.ViewModel is TasksHomeViewModel homeViewModel)
                    {
                        // Stored on the home view model so the jump happens once the alert is
                        // dismissed, in the same way OnLoad passes JumpToPollProgressId.
                        string useridpollstuff = info["userPollStateId"];
                        Log.Info("Saving Deeplink as " + useridpollstuff);
                        homeViewModel.JumpToPollProgressId = useridpollstuff;
                    } else
                    {
                        Log.Info("No key userPollStateId");
                    }
                    return false;
                }
            }
            else if(this.PageHeaderBodyFooter.Body is TasksSurveyQuestion surveyQuestionPage)
            {
                if ("load_survey".Equals(navRoute))
                {
                    // _activeSurveyContext was set when this question body was loaded through
                    // ProcessQuaviVioMessage. A link to the survey already open is therefore
                    // ignored rather than prompting an exit.
                    if(info.ContainsKey("userPollStateId") && info["userPollStateId"].Equals(_activeSurveyContext.UserPollState.Id))
                    {
                        // it is the loaded survey, we could be accidentally asking to exit the survey page...
                        return false;
                    }
                }

                if (surveyQuestionPage.QuestionView is QuestionOpenUrl openUrl)
                {
                    // We can not stop a webpage from navigating to a new website when the user hits the back button,
                    // so we can not trust it at all and there is basically no way to interfere with a webview site.
                    Log.Info("Ignorning Deep Link on purpose, it shouldn't be possible to get here");
                    return false;
                }

                // Any other link while answering prompts for exit. If the user confirms, the
                // survey is cancelled and the same route and info are sent back through
                // QuaviVioApp.PocessDeepLink, so the link is handled again once the survey body is
                // gone. False is returned right away, whatever the user chooses.
                ShowExitSurveyDialog(
                    exitCommand: new Command(() =>
                    {                    
                         QuaviVioApp.PocessDeepLink(_messagingService, navRoute, info);
                    })
                );
                return false;
            }
            Log.Warning("TasksPage.PerformDeepLinkAsync() did not come up with an answer.  Returning true (go ahead) as default.");
            return true;
        }

        /// <summary>
        /// IsBusy set here stays on until PageLoadingFinished or a resource error path clears it.
        /// Until then SurveyActionHandler drops every incoming action.
        /// </summary>
        public void PageLoadingStarted(string uri)
        {
            Log.Developer("PageLoadingStarted(" + uri + ")");
            IsBusy = true;
        }

        /// <summary>
        /// Only the App Transport Security message counts as a failed load. It goes to
        /// PageLoadingFinished with a message that matches neither timeout, so it reaches the error
        /// report branch. Timeouts are logged as warnings, anything else as errors, and IsBusy is
        /// left unchanged in those cases.
        /// </summary>
        public void PageResourceError(string uri, string msg = null)
        {
            if("net::ERR_TIMED_OUT".Equals(msg))
            {
                LogSurveyData.Warning("PageResourceError(" + (uri ?? "null") + ", " + (msg ?? "null") + ")");
            }
            else if ("App Transport Security policy requires the use of a secure connection.".Equals(msg))
            {
                this.PageLoadingFinished(false, uri, msg);
            }
            else
            {
                LogSurveyData.Error("PageResourceError(" + (uri ?? "null") + ", " + (msg ?? "null") + ")");
            }
        }

        /// <summary>
        /// A success only logs and clears IsBusy. A failure is split by message: "Data Timeout" and
        /// "Load Timeout" are tracked as events, and any other message is reported to the survey
        /// when an open-URL question is showing; otherwise the user sees an error dialog.
        /// </summary>
        public void PageLoadingFinished(bool success, string uri, string msg = null)
        {
            if(success)
            {
                Log.Developer("PageLoadingFinished(" + success.ToString() + ", " + (uri ?? "null") + ", " + (msg ?? "null") + ")");
            }
            else
            {
                Log.Error("FAILED PageLoadingFinished(" + success.ToString() + ", " + (uri ?? "null") + ", " + (msg ?? "null") + ")");
                if("Data Timeout".Equals(msg))
                {
                    // With no active survey the event carries an empty dictionary. Otherwise it
                    // gets the standard tracking fields plus UserPollStateId.
                    Dictionary<string, string> dic = null;
                    if(_activeSurveyContext == null)
                    {
                        dic = new Dictionary<string, string>();
                    }
                    else
                    {
                        dic = this.GetTrackingInfo(_activeSurveyContext);
                        dic.Add("UserPollStateId", _activeSurveyContext.UserPollState.Id);
                    }
                    GarmeRia.Core.Tracker.TrackEvent("Web_Data_Time_Out", dic);
                }
                else if ("Load Timeout".Equals(msg))
                {
                    // Same tracking shape as the data timeout branch, under a different event
                    // name. The page stays as it is and only IsBusy is cleared below.
                    Dictionary<string, string> dic = null;
                    if (_activeSurveyContext == null)
                    {
                        dic = new Dictionary<string, string>();
                    }
                    else
                    {
                        dic = this.GetTrackingInfo(_activeSurveyContext);
                        dic.Add("UserPollStateId", _activeSurveyContext.UserPollState.Id);
                    }
                    GarmeRia.Core.Tracker.TrackEvent("Web_Load_Time_Out", dic);
                } else
                {
                    if(this.GetSubview(SubViewType.Body) is TasksSurveyQuestion question && question.QuestionView is QuestionOpenUrl openUrl)
                    {
                        // if the user is already looking at the webview, we don't want to hijack the page, we don't want to request the page again. Just record what happened.
                        var trackingInfo = new Dictionary<string, string>();
                        if (_activeSurveyContext != null)
                        {
                            trackingInfo = this.GetTrackingInfo(_activeSurveyContext);
                            trackingInfo.Add("UserPollStateId", _activeSurveyContext.UserPollState.Id);
                        }
                        // An empty or null message is left out, so ErrorMessage appears only when
                        // there is text to record.
                        if(!string.IsNullOrEmpty(msg))
                        {
                            trackingInfo.Add("ErrorMessage", msg);
                        }
                        GarmeRia.Core.Tracker.TrackEvent("Web_Error_Detected", trackingInfo);
                        // this is going to be some highly unusual circumstances, therefor, the best we can do really is to log it and give some indiciation to the user without blowing up thier day.
                        var askRepeat = new QuaviVioSurveyActionMessage(
                            QuaviVioSurveyAction.SendAnswer,
                            userPollStateId: _activeSurveyContext.UserPollState.Id,
                            pollId: _activeSurveyContext.Poll.Id,
                            questionId: 0,
                            data: "ErrorDetected",
                            surveyContext: _activeSurveyContext,
                            quaviVioMessage: _activeQuaviVioMessage
                        );

                        if(openUrl.BindingContext is QuestionOpenUrlViewModel openUrlViewModel)
                        {
                            if(openUrlViewModel.ScanData is OpenUrlScanData scanData)
                            {
                                string details = scanData.GetRedirectsString();
                                // MetaData is set after construction and holds only the redirect
                                // chain recorded by the page's scan data. If no OpenUrlScanData is
                                // attached, the message goes out without metadata.
                                askRepeat.MetaData = new Dictionary<string, string>()
                                {
                                    {"Redirects", details }
                                };
                            }
                        }
                     
                        // Cleared before sending because the handler's busy gate would otherwise
                        // drop askRepeat. The return skips the reset at the end of the method,
                        // which is no longer needed.
                        IsBusy = false;
                        _messagingService.Send<QuaviVioSurveyActionMessage>(askRepeat);
                        return; // escape from processing more than we should.
                    }

                    // Failures on any non-web body end here with a generic translated error
                    // dialog. The survey state is left unchanged.
                    this.PageBase.ShowDialogError(QuickTranslate.DialogError, QuickTranslate.ErrorUnexpectedText);
                }
                
            }
            IsBusy = false;
        }

        /// <summary>
        /// Each action runs on the UI thread inside try/finally. Any exception is logged with the
        /// survey context, and IsBusy is cleared whatever happens.
        /// </summary>
        private void SurveyActionHandler(GarmeRia.Messaging.Common.Services.IMessagingService msgdService, QuaviVioSurveyActionMessage msg)
        {
            // Only one survey action runs at a time. A message that arrives while IsBusy is true
            // is dropped, not queued. Any code that sends an QuaviVioSurveyActionMessage from this
            // page has to clear IsBusy first, or its message is lost.
            if (IsBusy == false)
            {
                IsBusy = true;

                ThreadHelper.RunOnUiThread(async () =>
                {
                    QuavivioSurveyContext surveyContext = null;
                    try
                    {
                        // The context carried by the message is preferred. A message that carries
                        // none, such as one sent from the home list, has its context loaded from
                        // the cache by UserPollStateId.
                        surveyContext = msg.SurveyContext ?? await _surveyCacher.GetBasePollContextFromPollUserPollIdAsync(msg.UserPollStateId, true);
                        switch (msg.Action)
                        {
                            // A new survey starts from the cached poll record and the user's
                            // mobile number. Responses are queued before poll state, and a null
                            // start message is logged while the current body stays.
                            case QuaviVioSurveyAction.StartSurvey:
                                Log.Info($"StartSurvey: {msg.UserPollStateId} - {msg.PollId}");
                                OutboundQuaviVioMessage startMessage = null;
                                var pollUserPoll = await _surveyCacher.GetPollUserPollAsync(msg.UserPollStateId);
                                startMessage = _surveyProcessor.StartSurvey(pollUserPoll, surveyContext, _quaviVioService.UserInfo.MobileNumber);
                                QueueSendUserReponses(surveyContext);
                                QueueSendUserPollState(surveyContext);
                                if (startMessage != null)
                                {
                                    ProcessQuaviVioMessage(surveyContext, startMessage);
                                }
                                else
                                {
                                    LogSurveyData.Critical($"No outMessage for {msg.Action}: {msg.PollId}", null, surveyContext);
                                }
                                break;
                            case QuaviVioSurveyAction.ResumeSurvey:
                                Log.Info($"ResumeSurvey: {msg.UserPollStateId} - {msg.PollId}");
                                OutboundQuaviVioMessage resuMessage = null;
                                // The survey resumes only when some responses exist. Zero
                                // responses, or a null context, state or response list, makes the
                                // comparison false, so the survey starts over instead.
                                if (surveyContext?.UserPollState?.Responses?.Count > 0)
                                {
                                    resuMessage = _surveyProcessor.ResumeSurvey(surveyContext);
                                } else
                                {
                                    var userPoll = await _surveyCacher.GetPollUserPollAsync(msg.UserPollStateId);
                                    resuMessage = _surveyProcessor.StartSurvey(userPoll, surveyContext, _quaviVioService.UserInfo.MobileNumber);
                                }
                                QueueSendUserReponses(surveyContext);
                                QueueSendUserPollState(surveyContext);
                                if (resuMessage != null)
                                {
                                    ProcessQuaviVioMessage(surveyContext, resuMessage);
                                }
                                else
                                {
                                    LogSurveyData.Critical($"No outMessage for {msg.Action}: {msg.PollId}", null, surveyContext);
                                }

                                break;
                            case QuaviVioSurveyAction.SendAnswer:
                                // The current response is read before the processor handles the
                                // answer. QueueSendAttachments later receives this value to decide
                                // the media type and response id.
                                var currentQuestion = surveyContext.UserPollState.CurrentUserResponse;
                                var currentMessage = msg.QuaviVioMessage;
                                var answer = msg?.Data;
                                var metaData = msg.MetaData;
                                Log.Info("SendAnswer Answer: " + (answer ?? "<null>"));
                                await ProcessAnswerAsync(surveyContext, currentQuestion, currentMessage, answer, metaData);
                                break;
                            case QuaviVioSurveyAction.CancelSurvey:
                                Log.Info($"CancelSurvey: {msg?.UserPollStateId} - {msg?.PollId}");
                                // After cancelling, the home body is pushed so the survey view
                                // does not stay on screen.
                                await CancelSurvey(surveyContext);
                                var taskPage = _viewFactory.GetView<TasksHomeViewModel>();
                                _messagingService.Send<NavActionMessage>(new NavActionMessage(taskPage, false, false));
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        LogSurveyData.Error("Error while processing SurveyActionHandler", e, surveyContext);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                });
            }
        }

        /// <summary>
        /// Steps run in a fixed order: the processor turns the answer into the next outbound
        /// message, then media files, new responses, poll state and demographics are queued. Only
        /// then is the next view loaded, so sync work is queued even when no view can be built.
        /// </summary>
        private async Task ProcessAnswerAsync(QuavivioSurveyContext surveyContext, ContextUserResponse currentQuestion, OutboundQuaviVioMessage currentMessage, string answer, IDictionary<string, string> metaData)
        {
            var outMessage = await _surveyProcessor.ProcessSurveyAnswerAsync(surveyContext, currentMessage, answer, metaData);
            await QueueSendAttachments(surveyContext, currentQuestion, answer);
            QueueSendUserReponses(surveyContext);
            QueueSendUserPollState(surveyContext);
            UpdateClientUserDemographics(surveyContext);

            if (outMessage != null)
            {
                ProcessQuaviVioMessage(surveyContext, outMessage);
                

                // This check runs after ProcessQuaviVioMessage has loaded the new body. A finished
                // view here means the answer just given ended the survey.
                if (GetSubview(SubViewType.Body) is TasksSurveyFinished finished)
                {
                    // At this point we will try to perform a "Background" sync of all responses...
                    // I don't really like this because we don't know if they were actually delivered or not.
                    // It would be neat to have some  sort of indication for the user to let them know we are working on it.
                    if (_networkService.HasInternet && AppConfig.SyncPollOnComplete)
                    {
                        ThreadHelper.RunOffUiThread(async () =>
                        {
                            await _surveySyncController.TransferDataAsync(surveyContext.UserPollState.Id);
                            _messagingService.Send<SurveyDataMessage>(new SurveyDataMessage(SurveyDataMessageType.SurveyChange));
                        });
                    }

                    // GetTrackingInfo dereferences UserInfo and Poll, so the event is skipped
                    // unless all of these are present.
                    if( _quaviVioService.UserInfo != null && surveyContext != null && surveyContext.Poll != null && surveyContext.UserPollState != null)
                    {
                        var trackingInfo = this.GetTrackingInfo(surveyContext);
                        trackingInfo.Add("UserPollStateId", surveyContext.UserPollState.Id);
                        if (surveyContext.UserPollState.CurrentUserResponse != null && !string.IsNullOrEmpty(surveyContext.UserPollState.CurrentUserResponse.QuestionName))
                        {
                            trackingInfo.Add("LastQuestionName", surveyContext.UserPollState.CurrentUserResponse.QuestionName);
                        }
                        // State is sent as it is after the final answer, together with the last
                        // question name when there is one.
                        trackingInfo.Add("SurveyState", surveyContext.UserPollState.State);
                        Tracker.TrackEvent("Survey_End", trackingInfo);
                    }
                    
                }
            }
            else
            {
                // With no outbound message the body does not change. The log line dereferences
                // currentQuestion for its poll, question id and question name.
                LogSurveyData.Critical($"No outMessage for {answer} PollId:{currentQuestion.PollId} QuestionId:{currentQuestion.QuestionId} QuestionName:{currentQuestion.QuestionName}", null, surveyContext);
            }
        }

        /// <summary>
        /// Only the "NotSupported" message leads to an action. When the dialog's action runs,
        /// "NotSupported" is submitted as the answer to the current question, so the survey moves
        /// on through the normal SendAnswer path.
        /// </summary>
        private void SurveyQuestionErrorHandler(GarmeRia.Messaging.Common.Services.IMessagingService msgService, SurveyQuestionErrorMessage msg)
        {
            // there are no error messages for the quavivio end user app right now. That will mostly come into the picture if we start to allow the user to ad-libbed go off spec...
            // To date, the only one is "NotSupported" for media questions that have formats not supported
            if (msg.Message == "NotSupported")
            {
                Log.Error("Media:NotSupported SurveyQuestionErrorHandler getting \"NotSupported\". This usually means the media cannot be played back. SurveyQuestionErrorMessage.Message: " + msg.Message);
                ThreadHelper.RunOnUiThread(() =>
                {
                    this.PageHeaderBodyFooter.ShowDialogError(
                        Translate.GetTranslation("survey.media_unsupported_title", "Not Supported"),
                        Translate.GetTranslation("survey.media_unsupported_msg", "Media type not supported."),
                        () => {
                            ProcessQuaviVioAnswer("NotSupported", null);
                        }
                    );
                });
            }
            else
            {
                Log.Info("No process for " + msg.Message);
            }
        }

        /// <summary>
        /// The message content is not read. Any such message reloads the web view, but only when
        /// the body is an open-URL question and no other action holds IsBusy.
        /// </summary>
        private void SurveyUiControlHandler(GarmeRia.Messaging.Common.Services.IMessagingService msgService, QuaviVioSurveyUiControlMessage mg)
        {
            if(Body?.BindingContext is TasksSurveyQuestionViewModel question
                && question.QuestionContent?.BindingContext is QuestionOpenUrlViewModel openUrlViewModel
                && IsBusy == false
            )
            {
                IsBusy = true;
                ThreadHelper.RunOnUiThread(async () =>
                {
                    try
                    {
                        openUrlViewModel.WebViewHybrid.Refresh();
                        // The delay keeps IsBusy set for 250 ms, so a second reload request in
                        // that window is ignored.
                        await Task.Delay(250); // this keep it busy for a quarter second so the user can see it has "done" something.
                    } catch (Exception e)
                    {
                        LogSurveyData.Critical("Failure to reload webview", e, _activeSurveyContext);
                    } finally
                    {
                        IsBusy = false;
                    }
                });
            }
        }

        /// <summary>
        /// Cancelling queues poll state and merges demographics but does not queue responses.
        /// Callers navigate away or re-dispatch afterwards.
        /// </summary>
        private async Task CancelSurvey(QuavivioSurveyContext context)
        {
            await _surveyProcessor.CancelSurvey(context);
            this.QueueSendUserPollState(context);
            this.UpdateClientUserDemographics(context);
        }

        private View GetSurveyView(QuavivioSurveyContext context, OutboundQuaviVioMessage outMessage, double pageWidth, double pageHeight)
        {
            // Returning null makes ProcessQuaviVioMessage log the failure and keep the current
            // body.
            if (string.IsNullOrWhiteSpace(outMessage?.ResponseType))
            {
                LogSurveyData.Critical("outMessage or outMessage.ResponseType is null and can not be determined", null, context);
                return null;
            }


            Log.Info("ResponseType: " + outMessage.ResponseType);
            // Each branch sets the header close button and the footer refresh and back buttons
            // before returning, even when it returns null. The page chrome can therefore change
            // while the old body stays.
            switch (outMessage.ResponseType)
            {
                case "MultiMatched":
                    _headerViewModel.ShowClose = false;
                    _footerViewModel.ShowRefresh = false;
                    _footerViewModel.BackButtonAvailable = false;
                    LogSurveyData.Error("MultiMatched is an error response, not sure what we should be showing in the mobile client if this comes up.");
                    return null;
                case "QuestionText":
                    // The subview factory returns a pair: Item1 is the question view and Item2 its
                    // view model. Item2 is wired to this controller by the interfaces it
                    // implements.
                    var questionDisplay = _surveySubviewFactory.GetView(context, outMessage, pageWidth, pageHeight);
                    _headerViewModel.ShowClose = true;
                    ISendQuestionAnswer questionAnswerReceiver = questionDisplay?.Item2 as ISendQuestionAnswer;
                    if(questionAnswerReceiver != null) // if head exploded here, you are not sending the message "SurveyAnswerMessage" from the view model when it is time to do so...
                    {
                        questionAnswerReceiver.AnswerReceiver = this;
                    }
                    if(questionDisplay?.Item2 is IWebViewQuestionBrowserViewModel browserViewModel)
                    {
                        browserViewModel.WebEvents = this;
                    }
                    if(questionDisplay?.Item2 is IQuestionOpenUrlViewModel openUrlViewModel)
                    {
                        // Only open-URL questions get scan data and the footer refresh button.
                        // PageLoadingFinished and the close command later read the redirect chain
                        // from this scan data.
                        openUrlViewModel.ScanData = new OpenUrlScanData(this, context, outMessage, _messagingService);
                        openUrlViewModel.WebEvents = this;
                        _footerViewModel.ShowRefresh = true;
                    } else
                    {
                        _footerViewModel.ShowRefresh = false;
                    }
                    _footerViewModel.BackButtonAvailable = false;

                    if (questionDisplay?.Item1 != null)
                    {
                        // The question view is wrapped in a TasksSurveyQuestionViewModel body.
                        // SurveyUiControlHandler looks for that view model when it reloads the web
                        // view.
                        return _viewFactory.GetView<TasksSurveyQuestionViewModel>((vm) => { vm.QuestionContent = questionDisplay.Item1; });
                    }
                    return null;
                case "ThankYouMsg":
                    _headerViewModel.ShowClose = false;
                    _footerViewModel.ShowRefresh = false;
                    _footerViewModel.BackButtonAvailable = false;
                    // HTML markup is stripped from the message text. If nothing is left, as with a
                    // missing or empty text, the translated "Survey Finished" is shown instead.
                    string msg = outMessage?.Message?.Text?.RemoveHtmlCoding();
                    if(string.IsNullOrEmpty(msg))
                    {
                        msg = Translate.GetTranslation("survey.finished", "Survey Finished");
                    }
                    return _viewFactory.GetView<TasksSurveyFinishedViewModel>((vm)=>{
                        vm.SurveyContext = context;
                        vm.ThankYouMsg = msg;
                    });
                default:
                    LogSurveyData.Critical("Unexpected ResponseType: " + outMessage.ResponseType, null, context);
                    return null;
            }
        }

        /// <summary>
        /// Needs ProcessQuaviVioMessage to have run since the last ClearData, because it
        /// dereferences _activeSurveyContext. The message goes through the messaging service and
        /// the handler's busy gate, so an answer sent while IsBusy is true is dropped.
        /// </summary>
        private void ProcessQuaviVioAnswer(string answer, IDictionary<string, string> metaData)
        {
            this._messagingService.Send<QuaviVioSurveyActionMessage>(
                new QuaviVioSurveyActionMessage(
                    QuaviVioSurveyAction.SendAnswer,
                    userPollStateId: _activeSurveyContext.UserPollState.Id,
                    pollId: _activeSurveyContext.Poll.Id,
                    questionId: 0,
                    data: answer,
                    metaData: metaData,
                    surveyContext: _activeSurveyContext,
                    quaviVioMessage: _activeQuaviVioMessage
                )
            );
        }

        private void ProcessQuaviVioMessage(QuavivioSurveyContext surveyContext, OutboundQuaviVioMessage outMessage)
        {
            this._activeSurveyContext = surveyContext;
            this._activeQuaviVioMessage = outMessage;
            // The active context and message are stored before the view is built. Answers sent
            // from the new view go through ProcessQuaviVioAnswer, which reads these fields.
            var newView = GetSurveyView(this._activeSurveyContext, this._activeQuaviVioMessage, PageBase.Width, PageBase.Height);
            // The active fields above are already replaced even when no view is built, so later
            // answers refer to this message.
            if (newView != null)
            {
                LoadBody(newView);
                // Footer navigation is hidden for the whole survey. The header close button is the
                // way out.
                _footerViewModel.ShowNavigation = false;
                // The close command is replaced for each new body, so its confirm action always
                // reflects the body showing when it runs.
                _headerViewModel.CloseCommand = new Command(() => {
                    ShowExitSurveyDialog(
                        exitCommand: new Command(() => {
                            // On an open-URL question, closing is reported to the survey as the
                            // answer "UserClosesSurvey", with the redirect chain when known,
                            // instead of navigating home. The processor then produces the next
                            // view.
                            if(this.PageHeaderBodyFooter.Body is TasksSurveyQuestion question && question.QuestionView is QuestionOpenUrl openUrl)
                            {
                                var stopOpenUrl = new QuaviVioSurveyActionMessage(
                                        QuaviVioSurveyAction.SendAnswer,
                                        userPollStateId: _activeSurveyContext.UserPollState.Id,
                                        pollId: _activeSurveyContext.Poll.Id,
                                        questionId: 0,
                                        data: "UserClosesSurvey",
                                        surveyContext: _activeSurveyContext,
                                        quaviVioMessage: _activeQuaviVioMessage
                                    );
                                if (openUrl.BindingContext is QuestionOpenUrlViewModel openUrlViewModel)
                                {
                                    if (openUrlViewModel.ScanData is OpenUrlScanData scanData)
                                    {
                                        string details = scanData.GetRedirectsString();
                                        stopOpenUrl.MetaData = new Dictionary<string, string>()
                                        {
                                            {"Redirects", details }
                                        };
                                    }
                                }
                                _messagingService.Send<QuaviVioSurveyActionMessage>(stopOpenUrl);
                                return;
                            }
                            View taskHome = _viewFactory.GetView<TasksHomeViewModel>();
                            _messagingService.Send<NavActionMessage>(new NavActionMessage(taskHome, false, false));
                        })
                    ); 
                });
            }
            else
            {
                LogSurveyData.Critical("Could not generate view for " + outMessage?.QuestionType + " - " + outMessage?.FormType, null, surveyContext);
            }
        }

        /// <summary>
        /// A state other than "Running" queues a full backup before the normal update; a running
        /// survey queues only the update. A missing poll state is logged and nothing is queued.
        /// </summary>
        private void QueueSendUserPollState(QuavivioSurveyContext surveyContext)
        {
            var userPollState = surveyContext.UserPollState;
            if (userPollState == null) {
                LogSurveyData.Error("Trying to update a userPollState when there is no userPollState");
                return;
            }
            if (!"Running".Equals(userPollState.State))
            {
                _surveySyncController.QueueFullBackup(userPollState);
            }
            _surveySyncController.QueueUpdate(userPollState);
        }

        private void UpdateClientUserDemographics(QuavivioSurveyContext surveyContext)
        {
            var userPollState = surveyContext.UserPollState;
            if (userPollState == null)
            {
                LogSurveyData.Error("Trying to update a userPollState when there is no userPollState");
                return;
            }
            // Demographics are merged only once the survey has left the "Running" state and has
            // demographics. The merged user info is then saved through SetUserInfo with true.
            if (!"Running".Equals(userPollState.State) && userPollState.UserPollStateDemographics != null)
            {
                var userInfo = _quaviVioService.UserInfo;
                if(userInfo == null)
                {
                    LogSurveyData.Critical("Major issue here, the user info object should be cached and we shouldn't be able to get into a survey without it!!!");
                    return;
                }
                userInfo.MergeDemographics(userPollState.UserPollStateDemographics);
                _quaviVioService.SetUserInfo(userInfo, true);
            }
        }

        /// <summary>
        /// The answer to a media question is a local file path, split into directory and file name.
        /// MediaCollection is queued as image/jpeg and VideoCollection as video/mp4 under the
        /// response id. Other question types queue nothing.
        /// </summary>
        private async Task QueueSendAttachments(QuavivioSurveyContext surveyContext, ContextUserResponse question, string answer)
        {
            if ("MediaCollection".Equals(question.QuestionType))
            {
                var pathAndFile = answer.SplitPathAndFile();
                await _surveySyncController.QueueMediaUpdate(pathAndFile.Item1, pathAndFile.Item2, "image/jpeg", surveyContext, question.Id);
            }
            else if ("VideoCollection".Equals(question.QuestionType))
            {
                var pathAndFile = answer.SplitPathAndFile();
                await _surveySyncController.QueueMediaUpdate(pathAndFile.Item1, pathAndFile.Item2, "video/mp4", surveyContext, question.Id);
            }
        }

        /// <summary>
        /// Only responses newer than the stored last sync time are queued; with no stored time,
        /// every response is. The new time is stored even when the list is null, so each call
        /// covers the responses since the previous call.
        /// </summary>
        private void QueueSendUserReponses(QuavivioSurveyContext surveyContext)
        {
            var lastSync = _surveyProcessor.GetLastSync(surveyContext);
            IList<ContextUserResponse> userResponses = null;
            if (lastSync.HasValue)
            {
                userResponses = _surveyProcessor.GetUserResponses(surveyContext, lastSync.Value.ToUniversalTime());
            }
            else
            {
                userResponses = _surveyProcessor.GetUserResponses(surveyContext);
            }

            // The timestamp is taken after the responses are read and becomes the lower bound for
            // the next call.
            var date = DateTime.UtcNow;
            if (userResponses != null)
            {
                Log.Info(String.Format("Adding responses for {0} items", userResponses.Count));
                foreach (var userResponse in userResponses)
                {
                    _surveySyncController.QueueUpdate(userResponse);
                }
            }

            _surveyProcessor.SetLastSync(surveyContext, date);
        }

        /// <summary>
        /// Needs a non-null UserInfo and context Poll. Callers add UserPollStateId and other keys
        /// afterwards, none of which clash with the keys set here.
        /// </summary>
        public Dictionary<string, string> GetTrackingInfo(QuavivioSurveyContext quavivioSurveyContext)
        {
            UserInfo userInfo = _quaviVioService.UserInfo;
            return new Dictionary<string, string>()
            {
                { "Language", Translate.GetLoadedCulture() },
                { "GPAppVersion", AppConfig.Version.ToString() },
                { "GPCountry", userInfo.Country },
                { "UserId", userInfo.UserId },
                { "PollTitle", quavivioSurveyContext.Poll.Title },
                { "PollId", quavivioSurveyContext.Poll.Id.ToString() },
                { "PollIsTopupPoll", quavivioSurveyContext.Poll.IsTopupPoll.ToString() },
                { "Gender", userInfo.GetDemographicByKey("Gender") },
                { "BirthYear", userInfo.GetDemographicByKey("BirthYear") },
            };
        }
    }
}
