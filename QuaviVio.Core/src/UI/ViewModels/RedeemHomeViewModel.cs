using QuaviVio.Core.Models;
using QuaviVio.Core.Network;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Network;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Translator;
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
    /// Body of the redeem page: the current balance, the amount earned all time and the earning
    /// history, with Reload and the $ Redeem button that opens the cash-out dialog.
    /// </summary>
    public class RedeemHomeViewModel : ViewModelBase
    {
        private readonly IRestService _restService;
        private readonly INetworkSettings _networkSettings;
        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;
        private readonly QuaviVioService _quaviVioService;

        private string _currentBalance = "--";
        private string _earnedAllTimeValue = "--";
        private double _percent;
        private IList<EarningItem> _earnings;
        private string _errorMessage;
        private bool _canRedeem;
        private string _redeemNotification;
        private decimal _earnedAllTime;

        public ICommand ReloadCommand { get; }
        public ICommand RedeemCommand { get; }

        public string CurrentBalance { get => _currentBalance; private set => SetProperty(ref _currentBalance, value); }
        public string EarnedAllTimeValue { get => _earnedAllTimeValue; private set => SetProperty(ref _earnedAllTimeValue, value); }
        /// <summary>
        /// Share of the amount earned all time that is still in the balance, from 0 to 1.
        /// </summary>
        public double Percent { get => _percent; private set => SetProperty(ref _percent, value); }
        public IList<EarningItem> Earnings { get => _earnings; private set => SetProperty(ref _earnings, value); }
        /// <summary>
        /// Null while the history loads fine; otherwise the text shown in place of the list.
        /// </summary>
        public string ErrorMessage { get => _errorMessage; private set => SetProperty(ref _errorMessage, value); }
        public bool CanRedeem { get => _canRedeem; private set => SetProperty(ref _canRedeem, value); }
        public string RedeemNotification
        {
            get => _redeemNotification;
            private set
            {
                if (SetProperty(ref _redeemNotification, value))
                {
                    // HasNotification is derived from this text, so it is notified along with it.
                    NotifyWatchers(nameof(HasNotification));
                }
            }
        }
        public bool HasNotification => !string.IsNullOrEmpty(RedeemNotification);

        public RedeemHomeViewModel(IRestService restService, INetworkSettings networkSettings, IMessagingService messagingService, IViewFactory viewFactory, QuaviVioService quaviVioService)
        {
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));

            ReloadCommand = new Command(async () => await RefreshAsync());
            RedeemCommand = new Command(() => ShowCashoutDialog());
        }

        /// <summary>
        /// Shows the stored balance straight away, then fetches the balance and history off the UI
        /// thread.
        /// </summary>
        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);
            IsBackAvailable = false;

            var storedBalance = _quaviVioService.UserBalance;
            if (storedBalance != null)
            {
                ShowBalance(storedBalance);
            }

            ThreadHelper.RunOffUiThread(async () =>
            {
                await RefreshAsync();
            });
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            _messagingService.Subscribe<RedeemActionMessage>(this, RedeemActionMessageHandler);
            _messagingService.Subscribe<RedeemStepTwoActionMessage>(this, RedeemStepTwoActionMessageHandler);
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            _messagingService.Unsubscribe<RedeemActionMessage>(this);
            _messagingService.Unsubscribe<RedeemStepTwoActionMessage>(this);
        }

        /// <summary>
        /// Called by the page controller when the user comes back to the page: reloads without the
        /// busy overlay and without error dialogs.
        /// </summary>
        public async Task AutoRefresh()
        {
            await RefreshAsync(false);
        }

        /// <summary>
        /// A cash-out was sent: the balance and history are fetched again to show it.
        /// </summary>
        private void RedeemActionMessageHandler(IMessagingService msgService, RedeemActionMessage msg)
        {
            ThreadHelper.RunOffUiThread(async () =>
            {
                await RefreshAsync(false);
            });
        }

        /// <summary>
        /// The PayPal account was linked in the middle of a cash-out: the cash-out dialog comes back
        /// and sends the price point that was chosen before.
        /// </summary>
        private void RedeemStepTwoActionMessageHandler(IMessagingService msgService, RedeemStepTwoActionMessage msg)
        {
            ThreadHelper.RunOnUiThread(() =>
            {
                ShowCashoutDialog(msg.SelectedPricePoint);
            });
        }

        private void ShowCashoutDialog(RedeemPricePoint pricePoint = null)
        {
            // A Critical update blocks cashing out, as it blocks the balance menu on the task page.
            if (_quaviVioService.UpdateType == UpdateType.Critical)
            {
                QuaviVioApp.ShowAppUpgrade(Page, _quaviVioService);
                return;
            }

            var view = _viewFactory.GetView<DialogCashoutViewModel>(vm =>
            {
                vm.ResumePricePoint = pricePoint;
            });
            Page.ShowAlert(view);
        }

        /// <summary>
        /// A background call (inForeGround false) neither sets IsBusy nor shows errors. It is skipped
        /// while another busy operation runs.
        /// </summary>
        private async Task RefreshAsync(bool inForeGround = true)
        {
            if (IsBusy)
            {
                return;
            }
            if (inForeGround)
            {
                IsBusy = true;
            }
            try
            {
                var balance = await _quaviVioService.LoadBalanceAsync(true);
                var earnings = await new RequestEarnings().DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

                ThreadHelper.RunOnUiThread(() =>
                {
                    if (balance.IsSuccess())
                    {
                        ShowBalance(balance);
                    }
                    else if (inForeGround)
                    {
                        Page.ShowNetworkError(balance);
                    }

                    if (earnings.IsSuccess() && earnings.List != null)
                    {
                        ShowEarnings(earnings.List);
                    }
                    else
                    {
                        // The stored list stays hidden behind the error text until a fetch works.
                        ErrorMessage = Translate.GetTranslation("redeempage.earning_history_error", "Unable to load your earning history. Press reload to try again.");
                    }
                });
            }
            catch (Exception ex)
            {
                Log.Error("Error while trying to update the balance and earnings", ex);
            }
            finally
            {
                if (inForeGround)
                {
                    IsBusy = false;
                }
            }
        }

        private void ShowBalance(UserBalance balance)
        {
            CurrentBalance = FormatAmount(balance.Sum, balance.Currency);
            CanRedeem = balance.Sum > 0;
            UpdatePercent();
        }

        /// <summary>
        /// The amount earned all time is the sum of the credits in the history that did not fail;
        /// cash-outs (negative amounts) do not lower it.
        /// </summary>
        private void ShowEarnings(IList<EarningItem> earnings)
        {
            ErrorMessage = null;
            Earnings = earnings;

            var credits = earnings.Where(e => e.Amount > 0 && !e.IsFail).ToList();
            var currency = credits.Select(e => e.Currency).FirstOrDefault(c => !string.IsNullOrEmpty(c)) ?? _quaviVioService.UserBalance?.Currency;
            _earnedAllTime = credits.Sum(e => e.Amount);
            EarnedAllTimeValue = FormatAmount(_earnedAllTime, currency);
            UpdatePercent();

            var pendingCount = earnings.Count(e => e.IsPending);
            RedeemNotification = pendingCount > 0
                ? Translate.GetTranslation("redeempage.redeem_pending_notification", "#COUNT# transaction(s) pending. Your balance updates once they are processed.",
                    new Dictionary<string, string> { { "COUNT", pendingCount.ToString() } })
                : null;
        }

        private void UpdatePercent()
        {
            var balance = _quaviVioService.UserBalance?.Sum ?? 0;
            Percent = _earnedAllTime > 0 ? (double)Math.Min(1, Math.Max(0, balance / _earnedAllTime)) : 0;
        }

        /// <summary>
        /// Same format as the balance on the task page: the text after the last '_' of the currency
        /// (or the user's currency), then the amount with the user's precision, two decimals by
        /// default. For example, 12.5 with "X_KES" gives "KES 12.50".
        /// </summary>
        private string FormatAmount(decimal amount, string currencyCode)
        {
            string currency = string.IsNullOrEmpty(currencyCode) ? "" : currencyCode.Split('_').ToList().Last();
            if (string.IsNullOrEmpty(currency))
            {
                currency = _quaviVioService?.UserInfo?.Currency ?? string.Empty;
            }
            var precision = _quaviVioService?.UserInfo?.PrecisionPoints;
            var format = "{0} {1:N2}";
            if (precision != null && precision > -1)
            {
                format = $"{{0}} {{1:N{precision}}}";
            }
            return string.Format(format, currency, amount);
        }
    }
}
