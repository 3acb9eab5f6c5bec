/*
 * Backs a rate-the-app dialog whose two commands record the user's choice in UserInfo.Demographics
 * under APP_RATING_ACCEPTED_KEY and save it with SetUserInfo. Each stored value is a prefix
 * followed by the current UTC time. Rating also opens the store listing for the package's store
 * id, while Not now closes the dialog through CloseDialog, which must be assigned before that
 * command runs. If UserInfo is null, either command logs and returns at once.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using QuaviVio.Core.Services;
using GarmeRia.Core;
using GarmeRia.Device.Services;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
    public class DialogRateAppViewModel : ViewModelBase
    {
        private readonly IDeviceService _deviceService;
        private readonly IPackageInfo _packInfo;
        private readonly QuaviVioService _quaviVioService;
        
        /// <summary>
        /// Bound choice that selects the DONT_SHOW_AGAIN_ prefix instead of NOT_NOW_ when the user
        /// declines.
        /// </summary>
        private bool _dontShowAgain = false;
        private ICommand _closeDialog;

        public bool DontShowAgain { get => _dontShowAgain; set => SetProperty(ref _dontShowAgain, value); }

        public ICommand RateAppCommand { get; }
        public ICommand NotNowCommand { get; }
        public ICommand CloseDialog { get => _closeDialog; set => SetProperty(ref _closeDialog, value); }

        public DialogRateAppViewModel(IDeviceService deviceService, IPackageInfo packageInfo, QuaviVioService quaviVioService)
        {
            _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
            _packInfo = packageInfo ?? throw new ArgumentNullException(nameof(packageInfo));
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));

            RateAppCommand = new Command(async () => await DoRateAppCommand());
            
            NotNowCommand = new Command(async () => await NotNowAppCommand());
        }

        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);
        }

        public async Task DoRateAppCommand()
        {
            //update userinfo
            var userInfo = _quaviVioService.UserInfo;

            // The "o" format gives an ISO 8601 round-trip timestamp with fractional seconds and a
            // trailing Z, because UtcNow has UTC kind.
            var rate_app_accepted_date = "RATE_OUR_APP_CLICKED_" + DateTime.UtcNow.ToString("o");

            // Returning here also skips the store launch, so with no user info the store never
            // opens.
            if (userInfo == null)
            {
                Log.Warning("_appData.UserInfo is NULL");
                return;
            }
            else
            {
                if (userInfo.Demographics == null)
                {
                    userInfo.Demographics = new Dictionary<string, string>();
                }

                // Adds the key or overwrites it, so it holds only the latest choice.
                if (!userInfo.Demographics.ContainsKey("APP_RATING_ACCEPTED_KEY"))
                {
                    userInfo.Demographics.Add("APP_RATING_ACCEPTED_KEY", rate_app_accepted_date);
                }
                else
                {
                    userInfo.Demographics["APP_RATING_ACCEPTED_KEY"] = rate_app_accepted_date;
                }

                _quaviVioService.SetUserInfo(userInfo, true);

            }

            // Runs only after the rating click has been saved.
            await _deviceService.LaunchStoreAsync(_packInfo.StoreId);
        }

        public async Task NotNowAppCommand()
        {
            await Task.Delay(1);

            //update userinfo
            var userInfo = _quaviVioService.UserInfo;

            var rate_app_accepted_date = DateTime.UtcNow.ToString("o")??"";

            // The prefix records which decline option was picked, and the same timestamp format
            // follows it.
            if (DontShowAgain)
            {
                rate_app_accepted_date = "DONT_SHOW_AGAIN_" + DateTime.UtcNow.ToString("o");
            }
            else
            {
                rate_app_accepted_date = "NOT_NOW_" + DateTime.UtcNow.ToString("o");
            }
            
            // This path returns before CloseDialog, so the dialog stays open when user info is
            // missing.
            if (userInfo == null)
            {
                Log.Critical("_appData.UserInfo is NULL");
                return;
            }
            else
            {
                if (userInfo.Demographics == null)
                {
                    userInfo.Demographics = new Dictionary<string, string>();
                }

                if (!userInfo.Demographics.ContainsKey("APP_RATING_ACCEPTED_KEY"))
                {
                    userInfo.Demographics.Add("APP_RATING_ACCEPTED_KEY", rate_app_accepted_date);
                }
                else
                {
                    userInfo.Demographics["APP_RATING_ACCEPTED_KEY"] = rate_app_accepted_date;
                }

                _quaviVioService.SetUserInfo(userInfo, true);

            }

            // Closes the dialog only after the choice has been saved.
            CloseDialog.Execute(null);
        }
    }
}
