using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using QuaviVio.Core.Models;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using GarmeRia.Core;
using GarmeRia.Core.Services;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.DataTransfer.Services;
using GarmeRia.FileSystem.Common;
using GarmeRia.KeyValueStorage.Common;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.NewtonSoft;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Network;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Authentication;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Forms;
using static GarmeRia.Device.Extensions.ThreadHelper;
using static GarmeRia.Network.Common.Models.IResponseExtensions;
using static GarmeRia.Network.Common.Services.RequestExtensions;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// This DeveloperHomeViewModel is used as the business logic for the DeveloperHome view.
    /// </summary>
    public class DeveloperHomeViewModel : ViewModelBase
    {
        private readonly QuaviVioService _quaviVioService;
        private readonly IPackageInfo _packageInfo;
        private readonly IRestService _restService;
        private readonly IAuthenticationSettings _authenticationSettings;
        private readonly GarmeRia.Network.Common.Models.INetworkSettings _networkSettings;
        private readonly IMessagingService _messagingService;
        private readonly IFileSystemMobile _fileSystem;
        private readonly IDeviceInfo _deviceInfo;
        private readonly IDeviceService _deviceService;
        private readonly IKeyValueStorage _keyValueStorage;
        private readonly ITranslator _translator;
        private readonly Settings _setting;
        private readonly IDataTransferDal _dataTransferDal;

        public DeveloperHomeViewModel(QuaviVioService quaviVioService, IPackageInfo packageInfo, IMessagingService messagingService, IRestService restService, IAuthenticationSettings authenticationSettings, GarmeRia.Network.Common.Models.INetworkSettings networkSettings, IFileSystemMobile fileSystem, IDeviceInfo deviceInfo, IDeviceService deviceService, IKeyValueStorage keyValueStorage, ITranslator translator, Settings settings, IDataTransferDalBuilder dtdBuilder)
        {
            _quaviVioService =
                quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));
            _packageInfo = packageInfo ?? throw new ArgumentNullException(nameof(packageInfo));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _authenticationSettings = authenticationSettings ?? throw new ArgumentNullException(nameof(authenticationSettings));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _deviceInfo = deviceInfo ?? throw new ArgumentNullException(nameof(deviceInfo));
            _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
            _keyValueStorage = keyValueStorage ?? throw new ArgumentNullException(nameof(keyValueStorage));
            _translator = translator ?? throw new ArgumentNullException(nameof(translator));
            _setting = settings ?? throw new ArgumentNullException(nameof(settings));
            // Checked separately because the builder is used, not stored; the data transfer object
            // is built over the same file system passed in.
            if (dtdBuilder == null)
            {
                throw new ArgumentNullException(nameof(dtdBuilder));
            }
            _dataTransferDal = dtdBuilder.SetFileSystem(_fileSystem).Build();

            // Unlocking is one way from this view model; nothing here sets IsLocked back to true.
            UnlockCommand = new Command(
                () =>
                {
                    IsLocked = false;
                });
            
            ExitCommand = new Command(() =>
            {
                ExitAction();
            });
            
            InfoCommand = new Command(() =>
            {
                InfoAction();
            });
            
            SetVersionCommand = new Command(() =>
            {
                SetVersionAction();
            });
            
            SetEndpointCommand = new Command(() =>
            {
                SetEndpointAction();
            });
            
            ResetCommand = new Command(() =>
            {
                ResetAction();
            });
            
            // Async lambdas in Command become async void, so an exception thrown after the first
            // await is not observed by the command.
            AppStoreCommand = new Command(async () =>
            {
                await AppStoreAction();
            });
            
            CheckVersionCommand = new Command(async () =>
            {
                await CheckVersionAction();
            });
            
            RateAppCommand = new Command(() =>
            {
                RateAppAction();
            });
            
            LogExceptionCommand = new Command(async () => 
            {
                await LogExcetionAction();
            });
            
            TryCatchCommand = new Command(async () => 
            {
                await TryCatchAction();
            });
            
            // NoCatchAction throws before its first await, so the exception surfaces from this
            // handler unhandled, which is the behaviour the test button exercises.
            NoCatchCommand = new Command(async () =>
            {
                await NoCatchAction();
            });
        }

        /// <summary>
        /// When the view for this viewmodel appears, set the variable display and populate the endpoint selection variables.
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();
            // Must run before UpdateVariableDisplay; setting the index triggers
            // OnPropertyHasChanged, which copies a preset Uri into Endpoint and sets
            // EndpointEditable.
            SelectedEndpoint = ScanEndpointList();
            UpdateVariableDisplay();
        }

        /// <inheritdoc />
        public override void OnPropertyHasChanged(string propertyName)
        {
            base.OnPropertyHasChanged(propertyName);
            if (propertyName == nameof(SelectedEndpoint))
            {
                // Assumes SelectedEndpoint is a valid index; the picker and ScanEndpointList only
                // ever produce 0 to Count-1.
                var endpoint = EndpointList[SelectedEndpoint];
                if (endpoint.Uri != null)
                {
                    Endpoint = endpoint.Uri;
                    EndpointEditable = false;
                }
                else
                {
                    // The Custom entry has no Uri, so Endpoint keeps its current text and becomes
                    // editable.
                    EndpointEditable = true;
                }
            }
        }

        /// <summary>
        /// Returns the index of the preset matching the current API endpoint, ignoring case; an
        /// unknown address falls through to the last entry, Custom. For example an address with no
        /// preset match yields 4.
        /// </summary>
        private int ScanEndpointList()
        {
            var counter = 0;
            for (; counter < EndpointList.Count; counter++)
            {
                // Throws if ApiEndpoint is null; Equals with a null Uri just returns false.
                if (_setting.ApiEndpoint.Equals(EndpointList[counter].Uri,StringComparison.InvariantCultureIgnoreCase))
                {
                    break;
                }
            }

            if (counter >= EndpointList.Count)
            {
                counter = EndpointList.Count - 1;
            }

            return counter;
        }

        /// <summary>
        /// Persists only values that differ from defaults: version 365 and the first endpoint count
        /// as default and are stored as null.
        /// </summary>
        private void SaveOverride()
        {
            int? av = null;
            if (AppConfig.Version != 365)
            {
                av = AppConfig.Version;
            }

            string url = null;
            if (SelectedEndpoint != 0)
            {
                url = Endpoint;
            }

            // When nothing differs, the key is removed rather than writing an object of nulls.
            if (av == null && string.IsNullOrEmpty(url))
            {
                ClearOverride();
                return;
            }

            var data = JsonSerializer.SerializeToString(new AppOverrides()
            {
                AppVersion = av,
                Endpoint = url
            });
            _keyValueStorage.PutString("AppOverrides", data);
        }

        private void ClearOverride()
        {
            _keyValueStorage.ClearKey("AppOverrides");
        }

        private void UpdateVariableDisplay()
        {
            // Property changes are marshalled to the UI thread because commands may finish on a
            // background thread.
            RunOnUiThread(() =>
            {
                VersionString = AppConfig.Version.ToString();
                Endpoint = _setting.ApiEndpoint;
            });
        }

        /// <summary>
        /// The command to show info on the device for this app.
        /// </summary>
        public ICommand InfoCommand { get; }

        private void InfoAction()
        {
            var debuggingInfo = _quaviVioService.GetDebuggingInfo(false);
            Page.ShowDialogInfo("App Info",debuggingInfo);
            
            var header = "-------- Debugging Info --------";
            // The header frames the block so it is easy to find; splitting by line writes one
            // debug entry per line.
            debuggingInfo = header + "\n" + debuggingInfo + "\n" + header;
            var parts = debuggingInfo.Split('\n');
            foreach(var part in parts){
                Log.Write(LogSeverity.Debug,part);
            }
        }

        private bool _isLocked = true;

        /// <summary>
        /// A bool indicating if this view is locked or unlocked.
        /// </summary>
        public bool IsLocked
        {
            get => _isLocked;
            set => SetProperty(ref _isLocked, value, nameof(IsLocked));
        }
        
        /// <summary>
        /// The command to unlock this view.
        /// </summary>
        public ICommand UnlockCommand { get; }
        
        /// <summary>
        /// The command to close out this view without doing anything extra.
        /// </summary>
        public ICommand ExitCommand { get; }

        private void ExitAction()
        {
            // Close this view
            _messagingService.Send(new AppActionMessage(AppAction.Enter));
        }
        
        private string _versionString;

        /// <summary>
        /// The Version String text added in the entry box. 
        /// </summary>
        public string VersionString
        {
            get => _versionString;
            set => SetProperty(ref _versionString, value, nameof(VersionString));
        }
        
        /// <summary>
        /// The command to set the version of the app based off of the VersionString text.
        /// </summary>
        public ICommand SetVersionCommand { get; }

        private void SetVersionAction()
        {
            // Throws if VersionString is null. On a parse failure the version stays unchanged but
            // the display is still refreshed and the override saved again.
            if (!int.TryParse(VersionString.Trim(), out var version))
            {
                Page.ShowDialogError("Error", "The version string needs to be an integer with no other characters.");
            }
            else
            {
                // Changes the running version immediately; the override saved below is what keeps
                // it across restarts.
                AppConfig.Version = version;
            }

            UpdateVariableDisplay();
            SaveOverride();
        }

        /// <summary>
        /// Zero is the "App" preset, which SaveOverride treats as no endpoint override.
        /// </summary>
        private int _selectedEndpoint = 0;

        /// <summary>
        /// Index into EndpointList. This matches to the Picker element in the view. 
        /// </summary>
        public int SelectedEndpoint
        {
            get => _selectedEndpoint;
            set => SetProperty(ref _selectedEndpoint, value, nameof(SelectedEndpoint));
        }

        /// <summary>
        /// List of endpoints.
        /// This list is the items in the picker in the view. 
        /// </summary>
        public IList<EndpointItem> EndpointList { get; } = new List<EndpointItem>()
        {
            new EndpointItem(0, "App", "https://api-mobile.example"),
            new EndpointItem(1, "Staging", "https://api-mobile-staging.example"),
            new EndpointItem(2, "Int", "https://api-mobile-int.example"),
            new EndpointItem(3, "Dev", "https://api-mobile-dev.example"),
            new EndpointItem(4, "Custom")
        };

        private string _endpoint;

        /// <summary>
        /// The endpoint that will be set when SetEndpointCommand is called.
        /// </summary>
        public string Endpoint
        {
            get => _endpoint;
            set => SetProperty(ref _endpoint, value, nameof(Endpoint));
        }
        
        private bool _endpointEditable;

        /// <summary>
        /// A flag that is set when the user should be able to edit/add to the current Endpoint.
        /// </summary>
        public bool EndpointEditable
        {
            get => _endpointEditable;
            set => SetProperty(ref _endpointEditable, value, nameof(EndpointEditable));
        }
        
        /// <summary>
        /// The command to set the Endpoint based off of the Endpoint text.
        /// </summary>
        public ICommand SetEndpointCommand { get; }

        /// <summary>
        /// On empty input the error is shown and the setting is not changed, but the override is
        /// still rewritten from the current state.
        /// </summary>
        private void SetEndpointAction()
        {
            if (string.IsNullOrEmpty(Endpoint))
            {
                Page.ShowDialogError("Error", "The Endpoint string needs to have a value for it to be set.");
            }
            else
            {
                _setting.ApiEndpoint = Endpoint;
            }

            UpdateVariableDisplay();
            SaveOverride();
        }
        
        /// <summary>
        /// The command to reset the app's endpoint and version back to their default value.
        /// </summary>
        public ICommand ResetCommand { get; }

        /// <summary>
        /// These literals must match the defaults SaveOverride compares against and the first
        /// EndpointList entry, or reset would still leave an override.
        /// </summary>
        private void ResetAction()
        {
            AppConfig.Version = 365;
            _setting.ApiEndpoint = "https://api-mobile.example";
            EndpointEditable = false;
            // Setting index 0 fires OnPropertyHasChanged, which copies the preset Uri into
            // Endpoint before the display refresh.
            SelectedEndpoint = 0;
            UpdateVariableDisplay();
            ClearOverride();
        }

        /// <summary>
        /// The command to open this app's page on the device's app store.
        /// </summary>
        public ICommand AppStoreCommand { get; }

        private async Task AppStoreAction()
        {
            var uri = _packageInfo.StoreLink;
            var result = await _deviceService.LaunchUriAsync(uri);
            if (!result)
            {
                Page.ShowDialogError("Error", "Unable to open app store.");
            }
        }

        /// <summary>
        /// The command to check if the app is using the lastest version. 
        /// </summary>
        public ICommand CheckVersionCommand { get; }

        /// <summary>
        /// IsBusy guards against overlapping version checks from repeated taps; finally clears it
        /// even when the request throws.
        /// </summary>
        private async Task CheckVersionAction()
        {
            if (IsBusy)
            {
                return;
            }
            
            try
            {
                IsBusy = true;
                // UserId is sent as null when no user info is loaded.
                var versionResponse = await new RequestVersionCheck("quavivio", AppConfig.Version, _translator.GetLoadedCulture(), _deviceInfo.Platform, _quaviVioService.UserInfo?.UserId).DoRequestAsync<ResponseVersionCheck>(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);
                if (versionResponse.IsSuccess())
                {
                    Page.ShowDialogInfo($"Update: {versionResponse.UpdateType}", versionResponse.Message);
                }
                else
                {
                    Page.ShowDialogError(QuickTranslate.DialogError, QuickTranslate.CommonNetworkError);
                }
            }
            finally
            {
                IsBusy = false;
            }
        }
        
        /// <summary>
        /// The command to view the Rate Us dialog.
        /// </summary>
        public ICommand RateAppCommand { get; }

        private void RateAppAction()
        {
            _messagingService.Send(new LoadDialogMessage(EDialogView.RateApp));
        }

        /// <summary>
        /// Returns the value of debug build or not.
        /// </summary>
        public bool IsDebug
        {
            get => AppConfig.Debug;
        }
        
        /// <summary>
        /// The html text shown in the developer home page.
        /// </summary>
        public string Html
        {
            get => _html;
            set => SetProperty(ref _html, value, nameof(Html));
        }

        private string _html = "<b>Warning:</b><br />This is a section intended for development purposes ONLY. Please Exit.";
        
        /// <summary>
        /// Used in the developer page to log an exception.
        /// </summary>
        public ICommand LogExceptionCommand { get; }
        
        private async Task LogExcetionAction()
        {
            Log.Error("Test log Exception", new Exception("Test point here"));
            // Delay(0) only makes the method asynchronous; both test actions log a finished line
            // to confirm execution continued.
            await Task.Delay(0);
            Log.Info("LogExcetionAction Finished");
        }
        
        /// <summary>
        /// Used in the developer page to catch an exception.
        /// </summary>
        public ICommand TryCatchCommand { get; }
        
        private async Task TryCatchAction()
        {
            try
            {
                var test = 0;
                // Integer division by zero throws DivideByZeroException, so the following log line
                // never runs.
                var test2 = 1 / test;
                Log.Info("TryCatchAction should not see");
            }
            catch (Exception e)
            {
                Log.Error("Test catch excption", e);
            }
            await Task.Delay(0);
            Log.Info("TryCatchAction Finished");
        }
        
        /// <summary>
        /// Used in the developer page to do something that throws an exception without trying to catch
        /// the exception but logging the information before hand.
        /// </summary>
        public ICommand NoCatchCommand { get; }

        private async Task NoCatchAction()
        {
            Log.Info("NoCatchAction Start");
            var test = 0; 
            var test2 = 1 / test;
            Log.Info("NoCatchAction should not see");
            await Task.Delay(0);
        }
    }

    
    /// <summary>
    /// An object that represents the information in the Endpoint Picker.
    /// </summary>
    public class EndpointItem
    {
        /// <summary>
        /// Constructor for the endpoint item.
        /// </summary>
        /// <param name="id">The ID of this endpoint</param>
        /// <param name="display">The display text of the picker</param>
        /// <param name="uri">Adds to the Display if this value is not null</param>
        public EndpointItem(int id, string display, string uri = null)
        {
            Id = id;
            Display = display;
            // A null Uri marks the entry as custom, making the endpoint field editable when
            // selected.
            Uri = uri;
        }

        /// <summary>
        /// Id is private and unread; only Display and Uri reach the picker and endpoint logic.
        /// </summary>
        private int Id { get; }

        /// <summary>
        /// The display value of the Endpoint Picker.
        /// </summary>
        public string Display { get; }
        
        /// <summary>
        /// The value of the App endpoint it will be set to based off of
        /// the selectedIndex of the Picker.
        /// </summary>
        public string Uri { get; }
    }
}
