/*
 * Acts as the application shell: it shows a splash page, subscribes to app-wide messages and
 * starts loading in the background, then swaps the main page and its controller in response to
 * those messages. `_pageController` is the shared state that most handlers read, and only the
 * page-loading handlers and initialization replace it. Deep links flow from
 * `SendInAppNotification` or a `DeepLinkMessage` through login and controller checks, then
 * `NormalizeNavRoute` and `PocessDeepLink`, which finally posts a `LoadPageMessage` or
 * `LoadDialogMessage` handled back here. Foreground upload runs the survey sync first and then a
 * throttled open-quota request.
 */
using System;
using GarmeRia.UI.PagesWithSubviews.Controllers;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews;
using QuaviVio.Core.UI.Pages;
using System.Threading;
using System.Collections.Generic;
using Xamarin.Forms;
using GarmeRia.Core;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.NLog;
using GarmeRia.FileSystem.Common;
using System.Threading.Tasks;
using QuaviVio.Core.Services;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Package.Authentication;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Package.Translator;
using System.Linq;
using GarmeRia.UI.Common.Resources.Fonts;
using GarmeRia.Device.Services;
using GarmeRia.Package.Survey.Services;
using GarmeRia.Package.Survey;
using GarmeRia.Package.Survey.Messaging;
using GarmeRia.Device.Extensions;
using GarmeRia.Package.CommunityPolls;
using GarmeRia.Network.Common;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using QuaviVio.Core.Network;
using GarmeRia.Quavivio.ObneFen.Common;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;

namespace QuaviVio.Core
{
    public partial class QuaviVioApp : ApplicationPaged
    {
        /// <summary>
        /// `ShouldUpdateOpenQuota` compares this against the current local hour as the upper bound
        /// of the allowed window. Hours 10 through 20 inclusive pass; 21 and later do not.
        /// </summary>
        private const int DELAY_SENDING_MSG_MS = 20; 
            
        /// <summary>
        /// Keys read from notification data and from the deep-link options dictionary.
        /// `NormalizeNavRoute` fills the poll keys from a `survey/...` route only when they are not
        /// already present.
        /// </summary>
        public const string DEEP_LINK_NAV_KEY = "navroute";
        public const string DEEP_LINK_POLL_ID = "pollId";
        public const string DEEP_LINK_USERPOLL_STATE_ID = "userPollStateId";

        /// <summary>
        /// Background load started in `OnStart` or `OnResume`. `OnSleep` cancels it and sets the
        /// reference to null, so the next resume starts a fresh task with a new cancellation
        /// source.
        /// </summary>
        private Task _loadingTask;
        private CancellationTokenSource _cancellationSource;

        private QuaviVioLoadApp _quaviVioLoadApp;

        private ILoad[] _loadItems;
        private bool _loaded;

        /// <summary>
        /// Controller of the page currently in `MainPage`. The deep-link, dialog, navigation,
        /// back-button and interrupt handlers act only through it, so it must be replaced together
        /// with `MainPage`.
        /// </summary>
        private PageBaseController _pageController;

        /// <summary>
        /// Static setup of the shared libraries, including the HTML file name used by the survey
        /// package.
        /// </summary>
        public static void InitQuaviVioLibraries()
        {
            GarmeRiaNLog.Init();
            UpdateDatabases.Init();
            SurveyConfig.SetHtmlFileName("geoDom.html");
            GarmeRiaPackageCommunityPolls.Init();
        }

        /// <summary>
        /// Keeps the load items and shows the splash page with a loading subview in slot 1. The
        /// splash controller becomes the page controller until another page is loaded.
        /// </summary>
        public override void InitializeApplication(ILoad[] loadItems)
        {
            _quaviVioLoadApp = new QuaviVioLoadApp();
            _loadItems = loadItems;

            // Splash
            var splashController = new SplashPageController();
            MainPage = LoadPage(new SplashPage { BindingContext = splashController });
            splashController.LoadSubview(1, new UI.Subviews.LoadingApplication { BindingContext = new UI.ViewModels.LoadingApplicationViewModel(_messagingService) });
            _pageController = splashController;
        }

        public const string OPEN_QUOTA_SENT_KEY = "OpenQuotaSent";

        /// <summary>
        /// Registration and subscription happen only while `_loaded` is false. On that path the
        /// messaging service becomes resolvable through `Ioc` before loading starts, and every
        /// handler below is attached to it.
        /// </summary>
        protected override void OnStart()
        {
            InForeground = true;
            Log.Developer($"QuaviVio OnStart()");
            base.OnStart();

            if (!_loaded)
            {
                GarmeRia.UI.Common.Resources.Fonts.Font.SetNestedPath("www/fonts");

                Ioc.RegisterObject<IMessagingService>(_messagingService);
                _messagingService.Subscribe<AppActionMessage>(this, AppActionMessageHandler);
                _messagingService.Subscribe<DeepLinkMessage>(this, DeepLinkHandler);
                _messagingService.Subscribe<FirebaseMessageTokenMessage>(this, FirebaseMessageTokenHandler);
                _messagingService.Subscribe<LoadPageMessage>(this, LoadPageMessageHandler);
                _messagingService.Subscribe<LoadDialogMessage>(this, LoadDialogHandler);
                _messagingService.Subscribe<NavActionMessage>(this, NavActionMessageHandler);
                _messagingService.Subscribe<SystemInterruptMessage>(this, SystemInterruptHandler);
                _messagingService.Subscribe<LanguageChangeMessage>(this, LanguageChangeHandler);

                _cancellationSource = new CancellationTokenSource();
                // Loading runs off the UI thread. Handlers that touch pages marshal back with
                // `ThreadHelper.RunOnUiThread`.
                _loadingTask = Task.Run(async () => {
                    await LoadApp();
                }, _cancellationSource.Token);
            }
        }

        /// <summary>
        /// Marks the app as backgrounded and tells the current page it is hidden.
        /// </summary>
        protected override void OnSleep()
        {
            InForeground = false;
            Log.Developer($"QuaviVio OnSleep()");
            base.OnSleep();

            // cancel the loading task if it's not finished
            if (!_loaded)
            {
                // A null task means there is nothing left to cancel. Setting the reference to null
                // afterwards also avoids cancelling the same source twice.
                if (_loadingTask != null)
                {
                    if (!_cancellationSource.IsCancellationRequested)
                    {
                        _cancellationSource.Cancel();
                    }
                    _loadingTask = null;
                }
            }

            if (MainPage is PageBase pb)
            {
                pb.OnHide();
            }
        }

        protected override void OnResume()
        {
            InForeground = true;
            Log.Developer($"QuaviVio OnResume()");
            base.OnResume();

            // When loading has already finished but the splash page is still showing, sending
            // `Enter` lets `AppActionMessageHandler` call `EnterApplication`, so the user is not
            // left on the splash page after a resume.
            if (_loaded)
            {
                if (MainPage is SplashPage)
                {
                    _messagingService.Send(new AppActionMessage(AppAction.Enter));
                }
            }
            else
            {
                // An unfinished load was cancelled in `OnSleep`, so a new cancellation source and
                // task are needed here.
                _cancellationSource = new CancellationTokenSource();
                _loadingTask = Task.Run(async () => {
                    await LoadApp();
                }, _cancellationSource.Token);
            }

            if (MainPage is PageBase pb)
            {
                pb.OnShow();
            }
        }

        protected override void OnAppLinkRequestReceived(Uri uri)
        {
            Log.Developer("AppLinkRequest: " + uri.AbsoluteUri);
            base.OnAppLinkRequestReceived(uri);
        }

        /// <summary>
        /// Refreshes data on return to the foreground. Survey definitions are requested only for a
        /// logged-in user. The current page reloads its data only if its controller derives from
        /// `QuaviVioPageControllerBase`.
        /// </summary>
        public async Task DownloadForeground()
        {
            if (Ioc != null)
            {
                var auth = Ioc.Get<Authentication>();
                // A missing `Authentication` object is treated as logged out.
                if (auth?.IsLoggedIn ?? false)
                {
                    // download survey definitions
                    await Ioc.Get<SurveyCacher>()?.RequestPollUserPollUpdateAsync();
                }

                if (_pageController is QuaviVioPageControllerBase basePageController)
                {
                    // refresh page with new data
                    await basePageController.RefreshPageDataAsync();
                }
            }
            else
            {
                Log.Error("QuaviVioApp does not have an Ioc at this point, skipping update.");
            }
        }

        /// <summary>
        /// The inner try keeps a failing survey sync from skipping the open-quota update. The outer
        /// try catches failures in the authentication lookup and in the open-quota call.
        /// </summary>
        public async Task UploadForeground()
        {
            if (Ioc != null)
            {
                try
                {
                    var auth = Ioc.Get<Authentication>();
                    if (auth.IsLoggedIn)
                    {
                        try
                        {
                            // upload survey data (or poll this part of the background job)
                            var surveySyncController = Ioc.Get<SurveySyncController>();
                            var _messagingService = Ioc.Get<IMessagingService>();
                            await surveySyncController.ProcessDataTransferResults();
                            // After the transfer results are processed, listeners are told that
                            // survey data changed.
                            _messagingService.Send(new SurveyDataMessage(SurveyDataMessageType.Changed));
                        }
                        catch(Exception ex)
                        {
                            Log.Error("Exception while updating service info in QuaviVioApp.UploadForeground", ex);
                        }

                        await OpenQuotaForegroundUpdate();
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Exception in the overall QuaviVioApp.UploadForeground", ex);
                }
            }
            else
            {
                Log.Error("QuaviVioApp does not have an Ioc at this point, skipping update.");
            }
        }

        public static async Task UploadBackground(IFileSystemMobile fileSystem)
        {
            await Task.Delay(0);
        }
        /// <summary>
        /// Sends the open-quota request at most once per five-minute gap, and only inside the
        /// allowed hour window. Every failure is logged and swallowed.
        /// </summary>
        public async Task OpenQuotaForegroundUpdate()
        {
            try
            {
                var appDatabase = Ioc.Get<AppDatabase>();
                if(ShouldUpdateOpenQuota(new TimeSpan(0, 5, 0), appDatabase))
                {
                    var restService = Ioc.Get<IRestService>();
                    var networkSettings = Ioc.Get<INetworkSettings>();
                    await DoOpenQuoatUpdate(restService, networkSettings, appDatabase);
                } 
            }
            catch (Exception ex)
            {
                Log.Error("Exception while updating OpenQuota request in QuaviVioApp.UploadForeground", ex);
            }
        }

        /// <summary>
        /// The send time is stored only when the response reports success, so a failed request is
        /// attempted again on the next foreground upload. The time is stored in UTC.
        /// </summary>
        private static async Task DoOpenQuoatUpdate(IRestService restService, INetworkSettings networkSettings, AppDatabase appDatabase)
        {
            var response = await new RequestOpenQuota(AppConfig.Version.ToString()).DoRequestAsync(restService, networkSettings.ApiEndpoint, networkSettings.AuthProvider);
            if (response.IsSuccess())
            {
                appDatabase.PutDateTime(OPEN_QUOTA_SENT_KEY, DateTime.UtcNow);
            }
        }

        /// <summary>
        /// Returns false outside the local-hour window, and true if no send time is stored yet.
        /// Otherwise it returns true once the stored time plus the gap has passed. For example, a
        /// send stored at 12:00 UTC with a five-minute gap allows the next request only after 12:05
        /// UTC.
        /// </summary>
        private static bool ShouldUpdateOpenQuota(TimeSpan breankBetweenCalls, AppDatabase appDatabase)
        {
            var timeNow = DateTime.Now.TimeOfDay;
            if(timeNow.Hours < 10 || timeNow.Hours > DELAY_SENDING_MSG_MS)
            {
                return false;
            }
            var lastSendingSmsDate = appDatabase.GetDateTime(OPEN_QUOTA_SENT_KEY);
            if (!lastSendingSmsDate.HasValue)
            {
                return true;
            }
            var nextAvailableSMSSend = lastSendingSmsDate.Value.Add(breankBetweenCalls);
            return nextAvailableSMSSend.ToUniversalTime() < DateTime.UtcNow;
        }



        /// <summary>
        /// Handles the app-level actions `Enter`, `BackButton` and `LogOut`. Any other action is
        /// ignored.
        /// </summary>
        void AppActionMessageHandler(IMessagingService messagingService, AppActionMessage msg)
        {
            switch (msg.AppAction)
            {
                default: break;
                case AppAction.Enter:
                    EnterApplication();
                    break;
                case AppAction.BackButton:
                    // Back presses are ignored while there is no page controller.
                    if (_pageController != null)
                    {
                        _pageController.OnBackButton();
                    }
                    break;
                case AppAction.LogOut:
                    LogoutOfApplication();
                    break;
            }
        }

        /// <summary>
        /// Deep links are honoured only when the current controller implements
        /// `IDeepLinkController` and the user is logged in. Otherwise the link is dropped, and in
        /// the first case an error alert is sent instead.
        /// </summary>
        void DeepLinkHandler(IMessagingService messagingService, DeepLinkMessage msg)
        {
            Log.Developer("QuaviVioApp.DeepLinkHandler()");
            if (_pageController is IDeepLinkController deepLinkController)
            {
                if(!Ioc.Get<Authentication>().IsLoggedIn)
                {
                    Log.Warning("End user is not logged in, can't navigate to deep link");
                    return;
                }

                // The work runs on the UI thread because the controller may navigate. A missing
                // info dictionary is replaced by an empty one so that normalization can add the
                // poll keys.
                ThreadHelper.RunOnUiThread(async () => {
                    string navRoute = msg.NavRoute;
                    IDictionary<string, string> options = msg.Info ?? new Dictionary<string, string>();
                    string normalizedNav = NormalizeNavRoute(navRoute, ref options);

                    bool navAllowedByController = await deepLinkController.PerformDeepLinkAsync(normalizedNav, options);
                    Log.Info($"{nameof(QuaviVioApp)}.{nameof(DeepLinkHandler)}() - deepLinkController.PerformDeepLink() returned {navAllowedByController}");
                    // Page navigation happens only after the controller reports the link as
                    // allowed. An unknown route at that point shows an error alert.
                    if (navAllowedByController)
                    {
                        if (!PocessDeepLink(messagingService, normalizedNav, options))
                            messagingService.Send(new SystemInterruptMessage()
                            {
                                AlertTitle = QuickTranslate.DialogError,
                                AlertMessage = "An error occurred when attempting to process the link",
                                AcceptText = QuickTranslate.DialogOk,
                            });
                    }
                });
            }
            else
            {
                Log.Info($"{nameof(QuaviVioApp)}.{nameof(DeepLinkHandler)}() - PageController is not a deepLinkController");
                var msgText = "DeepLink support is not present with the current pageController " + _pageController?.GetType().Name;
                Log.Critical(msgText, new Exception(msgText));
                _messagingService.Send(new SystemInterruptMessage()
                {
                    AlertTitle = QuickTranslate.DialogError,
                    AlertMessage = Translate.GetTranslation("common.deep_link_fail", "A deeplink was requested butthe current page controller cannot handle it."),
                    AcceptText = QuickTranslate.DialogOk,
                });
            }
        }

        /// <summary>
        /// Turns a normalized route into a page or dialog request and returns false for an unknown
        /// route. `survey` and `load_survey` both open the task page with a forced refresh, and
        /// only `load_survey` passes the options along.
        /// </summary>
        public static bool PocessDeepLink(IMessagingService messagingService, string nav, IDictionary<string,string> info)
        {
            switch (nav)
            {
                case "survey":
                    messagingService.Send(new LoadPageMessage(PageView.Tasks) { ForceRefresh = true });
                    return true;
                case "load_survey":
                    messagingService.Send(new LoadPageMessage(PageView.Tasks, info) { ForceRefresh = true});
                    return true;
                case "earnings":
                    messagingService.Send(new LoadPageMessage(PageView.Redeem));
                    return true;
                case "communitysurveys":
                    messagingService.Send(new LoadPageMessage(PageView.Community));
                    return true;
                case "invite_friend":
                    messagingService.Send(new LoadPageMessage(PageView.Refer));
                    return true;
                case "settings":
                    messagingService.Send(new LoadPageMessage(PageView.Settings));
                    return true;
                case "app_rate":
                    messagingService.Send(new LoadDialogMessage(EDialogView.RateApp));
                    return true;
                default:
                    Log.Error($"No known navRoute {nav}");
                    return false;
            }
        }

        /// <summary>
        /// Lookup order: exact known routes, then `LEGACY_MAP`, then prefix rules, and finally
        /// `survey` as the fallback. Options is a shared dictionary, so keys added here reach
        /// `PocessDeepLink` and the task page. For example, `survey/123/456` splits into `[survey,
        /// 123, 456]`, which adds `userPollStateId=456` and `pollId=123` and returns `load_survey`.
        /// </summary>
        private static string NormalizeNavRoute(string navRoute, ref IDictionary<string, string> options)
        {
            if (DeepLinkMessage.NavRoutes.Contains(navRoute))
            {
                return navRoute;
            }
            else if (LEGACY_MAP.ContainsKey(navRoute))
            {
                return LEGACY_MAP[navRoute];
            }
            else if (navRoute.StartsWith("surveyList/"))
            {
                return "survey";
            }
            else if (navRoute.StartsWith("survey/"))
            {
                // The `survey/` prefix guarantees at least two parts. The last part is taken as
                // the user poll state id, and the one before it as the poll id when there are
                // three or more parts.
                var parts = navRoute.Split('/');
                if(parts.Length >= 2)
                {
                    string userPollStateId = parts[parts.Length - 1];
                    // Values already in the options win over values parsed from the route.
                    if (!options.ContainsKey(DEEP_LINK_USERPOLL_STATE_ID))
                    {
                        options.Add(DEEP_LINK_USERPOLL_STATE_ID, userPollStateId);
                    }
                }
                if(parts.Length >= 3)
                {
                    string pollId = parts[parts.Length - 2];
                    if (!options.ContainsKey(DEEP_LINK_POLL_ID))
                    {
                        options.Add(DEEP_LINK_POLL_ID, pollId);
                    }
                }
                return "load_survey";
            }
            else if (navRoute.StartsWith("help/"))
            {
                return "settings";
            }


            Log.Warning("No map for '" + navRoute + "', using survey as the fallback to ensure something happens.");
            return "survey";
        }

        /// <summary>
        /// Stores the new messaging token as a demographic key on the current user. User info is
        /// saved only when `UpdateKey` returns true.
        /// </summary>
        void FirebaseMessageTokenHandler(IMessagingService messagingService, FirebaseMessageTokenMessage msg)
        {
            Log.Developer($"QuaviVioApp.UpdateUserFirebaseMessageToken()");

            // Tokens that arrive before `Ioc` is ready are ignored.
            if(Ioc.IsReady)
            {
                QuaviVioService quavivioService = Ioc.Get<QuaviVioService>();
                UserInfo userInfo = quavivioService?.UserInfo;
                if(userInfo != null)
                {
                    IDeviceInfo deviceInfo = Ioc.Get<IDeviceInfo>();
                    if (UpdateUserFirebaseMessageToken(msg.Token, userInfo, deviceInfo))
                    {
                        quavivioService.SetUserInfo(userInfo, true);
                    }
                }
            }             
        }

        private bool UpdateUserFirebaseMessageToken(string token, UserInfo userInfo, IDeviceInfo deviceInfo)
        {
            if(userInfo != null)
            {
                return DemographicKeys.UpdateKey(userInfo, "FCMTokenId", token);
            }

            return false;
        }

        /// <summary>
        /// Opens one of two dialogs through the current controller. Any other dialog value is only
        /// logged.
        /// </summary>
        void LoadDialogHandler(IMessagingService messagingService, LoadDialogMessage msg)
        {
            switch (msg.Dialog)
            {
                case EDialogView.RateApp:
                    if (_pageController is QuaviVioPageControllerBase me)
                    {
                        me.ShowRateAppDialog();
                    }
                    else
                    {
                        Log.Error("Unable to perform RateApp, the _pageController is not a QuaviVioPageControllerBase");
                    }
                    break;
                case EDialogView.UpdatePrompt:
                    if (_pageController is QuaviVioPageControllerBase quaviVioPageControllerBase)
                    {
                        quaviVioPageControllerBase.ShowUpdatePrompt();
                    }
                    else
                    {
                        Log.Error("Unable to perform UpdatePrompt, the _pageController is not a QuaviVioPageControllerBase");
                    }
                    break;
                default:
                    Log.Error($"QuaviVio is not prepared to handle update prompt {msg.Dialog}");
                    return;
            }
        }

        /// <summary>
        /// The task page is always rebuilt so that `ForceRefresh` and the extra data take effect.
        /// The other pages are skipped when their controller is already current. Controllers come
        /// from `Ioc`, and `_pageController` is replaced on the UI thread together with `MainPage`.
        /// </summary>
        void LoadPageMessageHandler(IMessagingService messagingService, LoadPageMessage msg)
        {
            Log.Developer($"QuaviVioApp.LoadPageMessageHandler()");

            switch (msg.Page)
            {
                default: break;
                case PageView.Tasks:
                    var taskPageController = Ioc.Get<TaskPageController>();
                    taskPageController.ForceRefresh = msg.ForceRefresh;
                    // A missing extra-data dictionary becomes an empty one, so the task controller
                    // never receives null.
                    taskPageController.LoadPageData = msg.ExtraData ?? new Dictionary<string, string>();
                    ThreadHelper.RunOnUiThread(() => {
                        MainPage = LoadPage(new TasksPage { BindingContext = taskPageController });
                        _pageController = taskPageController;
                    });
                    break;
                case PageView.Redeem:
                    if (!(_pageController is RedeemPageController))
                    {
                        RedeemPageController redeemPageController = Ioc.Get<RedeemPageController>();
                        ThreadHelper.RunOnUiThread(() => {
                            MainPage = LoadPage(new RedeemPage { BindingContext = redeemPageController });
                            _pageController = redeemPageController;
                        });
                    }
                    break;
                case PageView.Community:
                    if (!(_pageController is CommunityPageController))
                    {
                        CommunityPageController communityPageController = Ioc.Get<CommunityPageController>();
                        ThreadHelper.RunOnUiThread(() => {
                            MainPage = LoadPage(new CommunityPage { BindingContext = communityPageController });
                            _pageController = communityPageController;
                        });
                    }
                    break;
                case PageView.Refer:
                    if (!(_pageController is ReferPageController))
                    {
                        ReferPageController referPageController = Ioc.Get<ReferPageController>();
                        ThreadHelper.RunOnUiThread(() => {
                            MainPage = LoadPage(new ReferPage { BindingContext = referPageController });
                            _pageController = referPageController;
                        });
                    }
                    break;
                case PageView.Settings:
                    if (!(_pageController is SettingsPageController))
                    {
                        SettingsPageController settingsPageController = Ioc.Get<SettingsPageController>();
                        ThreadHelper.RunOnUiThread(() => {
                            MainPage = LoadPage(new SettingsPage { BindingContext = settingsPageController });
                            _pageController = settingsPageController;
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// Switches the body view of the current page.
        /// </summary>
        void NavActionMessageHandler(IMessagingService messagingService, NavActionMessage msg)
        {
            if(_pageController == null)
            {
                Log.Critical("Received a NavActionMessage when there's no page controller, this shouldn't happen!");
                return;
            }
            _pageController.LoadBody(msg.View);
        }

        /// <summary>
        /// Hands the alert to the current controller. If the controller does not implement
        /// `ISystemInterruptController`, or returns false, the alert is logged and dropped.
        /// </summary>
        void SystemInterruptHandler(IMessagingService messagingService, SystemInterruptMessage msg)
        {
            Log.Developer($"QuaviVioApp.SystemInterruptHandler()");
            if (_pageController is ISystemInterruptController gpCon)
            {
                if (!gpCon.SystemInterruptMessage(msg.AlertTitle, msg.AlertMessage, msg.AcceptText, msg.AcceptCommand))
                {
                    Log.Warning("_pageController.SystemInterruptMessage returned false.  Dropping the system interrupt message '" + msg.AlertMessage + "'");
                    return;
                }
            }
            else
            {
                Log.Warning("_pageController is not a type SystemInterruptHandler, system interrupt message '" + msg.AlertMessage + "' is being ignored");
            }

        }

        /// <summary>
        /// Lets the cached translations update after a language change.
        /// </summary>
        void LanguageChangeHandler(IMessagingService messagingService, LanguageChangeMessage msg)
        {
            Log.Developer($"QuaviVioApp.LanguageChangeHandler()");
            QuickTranslate.LanguageChanged();
        }

        public static void SendInAppNotification(string title, string messageBody, IDictionary<string,string> data)
        {
            // This is a no-op when the running application is not an QuaviVioApp or has no Ioc yet,
            // for example when a notification arrives early in startup.
            if (Application.Current is QuaviVioApp msgApp && msgApp.Ioc != null)
            {
                // Route precedence: an explicit route key, then `survey/<userPollStateId>`, then
                // `survey/0` when only a poll id is given, and otherwise plain `survey`. For data
                // that holds only `pollId=77`, the route `survey/0` normalizes to `load_survey`
                // with `userPollStateId=0` added and `pollId` kept.
                string navRoute = "survey";
                if (data.ContainsKey(QuaviVioApp.DEEP_LINK_NAV_KEY))
                {
                    navRoute = data[QuaviVioApp.DEEP_LINK_NAV_KEY];
                }
                else if (data.ContainsKey(QuaviVioApp.DEEP_LINK_USERPOLL_STATE_ID))
                {
                    navRoute = "survey/" + data[QuaviVioApp.DEEP_LINK_USERPOLL_STATE_ID];
                }
                else if (data.ContainsKey(QuaviVioApp.DEEP_LINK_POLL_ID))
                {
                    navRoute = "survey/0";
                }

                // The "Go to My Tasks" label is used only for the plain `survey` route. Every
                // other route uses the generic Go text.
                string acceptText = "survey".Equals(navRoute) ? Translate.GetTranslation("tasks.go_to_my_tasks", "Go to My Tasks") : QuickTranslate.DialogGo;

                IMessagingService ms = msgApp.Ioc.Get<IMessagingService>();
                ThreadHelper.RunOnUiThread(() => {
                    ms.Send(new SystemInterruptMessage()
                    {
                        AlertTitle = title,
                        AlertMessage = messageBody,
                        AcceptText = acceptText,
                        AcceptCommand = new Command(() => {
                            // The deep link is sent only when the user accepts the alert. It
                            // carries the original notification data as its options.
                            ms.Send(new DeepLinkMessage(navRoute, data));
                        }),
                        CloseText = QuickTranslate.DialogClose,
                    });

                });
            }
        }
    }
}
