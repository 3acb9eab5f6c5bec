/*
 * Backs the settings "about" screen. On load it shows the app version, the release date and a
 * build line. It also holds a hidden gesture: ten taps within fifteen seconds of the first tap
 * open the developer screen. The tap count is guarded by a lock, and a delayed task resets it when
 * the window ends. Other commands open the FAQ page, the blog and links tapped in content. Back
 * navigation returns to the settings home with the same source, access level and login data.
 */
using QuaviVio.Core.Models;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.UI.Common.Components;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using Xamarin.Forms;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Log = GarmeRia.Core.Log;
using System.Threading.Tasks;
using System;
using System.Threading;
using System.Windows.Input;

namespace QuaviVio.Core.UI.ViewModels
{
    public class SettingsAboutQuaviVioViewModel : SettingsViewModelBase
    {
        /// <summary>
        /// Length of the tap window, counted from the first tap of a sequence.
        /// </summary>
        private const int CLICK_TIME_SPAN_MS = 15000;
        private const int CLICKS_NEEDED = 10;

        private readonly IPackageInfo _packageInfo;
        private readonly IDeviceService _deviceService;
        private readonly IViewFactory _viewFactory;
        private readonly IMessagingService _messagingService;

        /// <summary>
        /// Once set, every later hidden tap is ignored and the reset task leaves the count alone.
        /// </summary>
        private bool _enteringApp = false;
        string _quaviVioVersion;
        string _buildVersionInfo;
        /// <summary>
        /// Guards _clickCount only; _cancelationSource is read and written outside the lock.
        /// </summary>
        private object _clickCountLock = new object();
        private int _clickCount = 0;
        private CancellationTokenSource _cancelationSource = null;
        private DateTime? _releaseDate;

        public ICommand HiddenCommand
        {
            get;
        }

        public ICommand FaqCommand
        {
            get;
        }

        public ICommand BlogCommand
        {
            get;
        }

        public ICommand LinkClickedCommand
        {
            get;
        }

        public string QuaviVioVersion
        {
            get => _quaviVioVersion;
            set => SetProperty(ref _quaviVioVersion, value);
        }
        
        public string BuildVersionInfo
        {
            get => _buildVersionInfo;
            set => SetProperty(ref _buildVersionInfo, value);
        }

        public DateTime? ReleaseDate
        {
            get => _releaseDate;
            set => SetProperty(ref _releaseDate, value);
        }

        public SettingsAboutQuaviVioViewModel(IPackageInfo packageInfo, IDeviceService deviceService, IViewFactory viewFactory, IMessagingService messagingService)
        {
            _packageInfo = packageInfo ?? throw new ArgumentNullException(nameof(packageInfo));
            _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));

            HiddenCommand = new Command(async () => await HiddenAction());
            FaqCommand = new Command(async () => await FaqAction());
            BlogCommand = new Command(async () => await BlogAction());
            LinkClickedCommand = new Command(async (object data) => await LinkClickedAction((LinkData)data));
        }
        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);

            QuaviVioVersion = AppConfig.APP_VERSION_NAME_CONST;
            ReleaseDate = AppConfig.ReleaseDate;
            // With counter "42" and branch "main" the line is "42 - main". A blank branch hides
            // the line whatever the counter is. A blank counter shows the branch alone.
            if (string.IsNullOrWhiteSpace(AppConfig.BuildBranch))
            {
                BuildVersionInfo = null;
            }
            else if (string.IsNullOrWhiteSpace(AppConfig.BuildCounter))
            {
                BuildVersionInfo = $"{AppConfig.BuildBranch}";
            }
            else
            {
                BuildVersionInfo = $"{AppConfig.BuildCounter} - {AppConfig.BuildBranch}";
            }
        }
        public override bool OnBackButton()
        {
            View view = _viewFactory.GetView<SettingsHomeViewModel>(vm =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
            });

            // The settings home is shown modally with a close button only for limited access.
            bool showCloseButton = AccessLevel == SettingsAccessLevel.Limited;
            bool isModal = AccessLevel == SettingsAccessLevel.Limited;
            _messagingService.Send(new NavActionMessage(view, showCloseButton, isModal));

            return true;
        }
        private async Task HiddenAction()
        {
            await Task.Delay(0);
            try
            {
                if (!_enteringApp)
                {
                    bool cancelTimer;
                    bool startTimer;
                    bool enterDeveloper;
                    lock (_clickCountLock)
                    {
                        // Only the first tap of a sequence (count 0) cancels any leftover timer
                        // and starts a new window.
                        cancelTimer = startTimer = _clickCount == 0;
                        _clickCount++;

                        // The tenth tap cancels the window, starts no new one and locks out
                        // further taps. If the window ends after, say, seven taps, the count
                        // returns to 0 and the next tap starts a new window.
                        enterDeveloper = _clickCount == CLICKS_NEEDED;
                        if (enterDeveloper)
                        {
                            cancelTimer = true;
                            startTimer = false;
                            _enteringApp = true;
                        }
                    }

                    Log.Info($"-- Special Click {_clickCount} --");
                    Log.Info($"{nameof(cancelTimer)}: {cancelTimer}");
                    Log.Info($"{nameof(startTimer)}: {startTimer}");
                    Log.Info($"{nameof(enterDeveloper)}: {enterDeveloper}");
                    Log.Info($"{nameof(_enteringApp)}: {_enteringApp}");

                    if (cancelTimer && _cancelationSource != null)
                    {
                        _cancelationSource.Cancel();
                        _cancelationSource = null;
                    }
                    if (startTimer)
                    {
                        if (_cancelationSource != null)
                        {
                            var str = $"{nameof(_cancelationSource)} should be null in this method";
                            Log.Error(str);
                            // The throw is caught by the outer catch below and only logged.
                            throw new ArgumentException(str);
                        }

                        _cancelationSource = new CancellationTokenSource();
                        // The token only stops the task if it is cancelled before the task starts.
                        // It is not passed to Task.Delay, so the delay still completes after
                        // Cancel. The _enteringApp check is what keeps the count from being reset
                        // after entry.
                        _ = Task.Run(async () =>
                        {
                            try
                            {
                                await Task.Delay(CLICK_TIME_SPAN_MS);
                                if (!_enteringApp)
                                {
                                    lock (_clickCountLock)
                                    {
                                        _clickCount = 0;
                                    }
                                    _cancelationSource = null;
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Error($"async crash", ex);
                            }
                        }, _cancelationSource.Token);
                    }
                    if (enterDeveloper)
                    {
                        // Navigation happens on the UI thread after a 100 ms pause. The developer
                        // screen is shown without a close button and not modally.
                        ThreadHelper.RunOffUiThread(async () =>
                        {
                            await Task.Delay(100);
                            ThreadHelper.RunOnUiThread(() =>
                            {
                                View view = _viewFactory.GetView<DeveloperHomeViewModel>(vm =>
                                {
                                });
                                _messagingService.Send(new NavActionMessage(view, false, false));
                            });
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Crash in action", ex);
            }
        }
        /// <summary>
        /// Passes this screen's context on, and records this type as the FAQ source. The FAQ page
        /// opens modally with a close button.
        /// </summary>
        private async Task FaqAction()
        {
            View view = _viewFactory.GetView<SettingsFaqsViewModel>(vm =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
                vm.FaqContactData = new FaqContactData
                {
                    FaqSource = typeof(SettingsAboutQuaviVioViewModel)
                };
            });
            _messagingService.Send(new NavActionMessage(view, true, true));
            await Task.Delay(0);
        }
        private async Task BlogAction()
        {
            // A failure to open the link is only logged; the user sees nothing.
            bool result = await _deviceService.LaunchUriAsync("https://www.surveyapp.example/community/blog/");
            if (!result)
            {
                Log.Error("Could not launch blog link");
            }
        }
        private async Task LinkClickedAction(LinkData data)
        {
            bool success = false;
            // Only an href starting with "http", in any case, is opened, which also admits https.
            // A missing href, a null data object or another scheme is logged as a failure.
            string link = data?.GetAttributeValue("href");
            if (!string.IsNullOrEmpty(link) && link.StartsWith("http", StringComparison.InvariantCultureIgnoreCase))
            {
                Log.Info("Launching " + link);
                success = await _deviceService.LaunchUriAsync(link);
            }
            if (!success)
            {
                Log.Error("Could not launch link " + link);
            }
        }
    }
}
