using QuaviVio.Core.Network;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.ViewModels;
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
    /// Pop-up view model of the cash-out: one expandable row per payout method with its price
    /// points, and Redeem, which sends the chosen price point as a top-up. PayPal without a linked
    /// PayPal id first goes through DialogPayPalAccount, which comes back through
    /// OnPayPalEmailAcountFinished.
    /// </summary>
    public class DialogCashoutViewModel : ViewModelBase
    {
        /// <summary>
        /// Demographics key of the linked PayPal email, the one DialogPayPalAcountViewModel saves.
        /// </summary>
        const string PAY_PAL_ID_KEY = "PayPalId";

        private readonly IRestService _restService;
        private readonly INetworkSettings _networkSettings;
        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;
        private readonly IDeviceService _deviceService;
        private readonly QuaviVioService _quaviVioService;

        private bool _showRedeemButton;
        private bool _processingRedeemCommand;

        public DialogCashoutItemViewModel AirtimeCashoutMethod { get; }
        public DialogCashoutItemViewModel MobileMoneyCashoutMethod { get; }
        public DialogCashoutItemViewModel PaypalCashoutMethod { get; }
        public DialogCashoutItemViewModel GlobalRewardsCashoutMethod { get; }

        public ICommand RedeemCommand { get; }
        public ICommand CloseDialog { get; }

        public bool ShowRedeemButton { get => _showRedeemButton; private set => SetProperty(ref _showRedeemButton, value); }
        public bool ProcessingRedeemCommand { get => _processingRedeemCommand; private set => SetProperty(ref _processingRedeemCommand, value); }

        /// <summary>
        /// Set when the dialog is opened again after the PayPal account was linked: this price
        /// point is selected and sent as soon as the price points have loaded.
        /// </summary>
        public RedeemPricePoint ResumePricePoint { get; set; }

        private IEnumerable<DialogCashoutItemViewModel> Methods => new[] { AirtimeCashoutMethod, MobileMoneyCashoutMethod, PaypalCashoutMethod, GlobalRewardsCashoutMethod };

        private DialogCashoutItemViewModel ExpandedMethod => Methods.FirstOrDefault(m => m.Show);

        public DialogCashoutViewModel(IRestService restService, INetworkSettings networkSettings, IMessagingService messagingService, IViewFactory viewFactory, IDeviceService deviceService, QuaviVioService quaviVioService)
        {
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));

            var expandCommand = new Command<RedeemMethod>(ExpandCashout);
            AirtimeCashoutMethod = new DialogCashoutItemViewModel(RedeemMethod.Airtime, Translate.GetTranslation("redeempage.cashout_airtime", "Airtime"), expandCommand);
            MobileMoneyCashoutMethod = new DialogCashoutItemViewModel(RedeemMethod.MobileMoney, Translate.GetTranslation("redeempage.cashout_mpesa", "Mobile Money"), expandCommand);
            PaypalCashoutMethod = new DialogCashoutItemViewModel(RedeemMethod.PayPal, Translate.GetTranslation("redeempage.cashout_paypal", "PayPal"), expandCommand);
            GlobalRewardsCashoutMethod = new DialogCashoutItemViewModel(RedeemMethod.GlobalRewards, Translate.GetTranslation("redeempage.cashout_global_reward", "Global Rewards"), expandCommand);

            RedeemCommand = new Command(async () => await DoRedeem());
            CloseDialog = new Command(() => Page.HideAlert());
        }

        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);

            ThreadHelper.RunOffUiThread(async () =>
            {
                await LoadPricePointsAsync();
            });
        }

        /// <summary>
        /// Handed to DialogPayPalAcountViewModel: once the PayPal email is saved the second redeem
        /// step asks the redeem page to bring the cash-out back with the same price point.
        /// </summary>
        public void OnPayPalEmailAcountFinished(RedeemPricePoint selectedPricePoint)
        {
            _messagingService.Send(new RedeemStepTwoActionMessage(selectedPricePoint));
        }

        /// <summary>
        /// Fills every method with its price points; a method without a valid price point is hidden.
        /// A failed request shows the network error in place of the dialog.
        /// </summary>
        private async Task LoadPricePointsAsync()
        {
            var response = await new RequestPricePointCodes().DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

            ThreadHelper.RunOnUiThread(async () =>
            {
                if (!response.IsSuccess() || response.List == null)
                {
                    Page.ShowNetworkError(response);
                    return;
                }

                var balance = _quaviVioService.UserBalance?.Sum ?? 0;
                foreach (var method in Methods)
                {
                    method.SetPricePoints(response.List.Where(p => p.RedeemMethod == method.RedeemMethod && p.IsValid).OrderBy(p => p.Amount).ToList(), balance);
                }

                var resume = ResumePricePoint;
                ResumePricePoint = null;
                if (resume != null)
                {
                    var method = Methods.First(m => m.RedeemMethod == resume.RedeemMethod);
                    ExpandCashout(method.RedeemMethod);
                    method.SelectedPricePointIndex = method.ValidPricePoints.ToList().FindIndex(p => p.Id == resume.Id);
                    await SendRedeemAsync(resume);
                }
            });
        }

        /// <summary>
        /// Opens the tapped method and closes the others; tapping the open method closes it.
        /// </summary>
        private void ExpandCashout(RedeemMethod redeemMethod)
        {
            foreach (var method in Methods)
            {
                method.Show = method.RedeemMethod == redeemMethod && !method.Show;
            }
            ShowRedeemButton = ExpandedMethod != null;
        }

        private async Task DoRedeem()
        {
            var method = ExpandedMethod;
            if (method == null || ProcessingRedeemCommand)
            {
                return;
            }

            var pricePoint = method.SelectedPricePoint;
            if (pricePoint == null)
            {
                method.WarningText = Translate.GetTranslation("redeempage.redeem_select_amount", "Select Amount");
                return;
            }
            if (method.IsAboveBalance(pricePoint))
            {
                method.WarningText = Translate.GetTranslation("redeempage.insufficient_balance", "INSUFFICIENT BALANCE");
                return;
            }

            if (pricePoint.RedeemMethod == RedeemMethod.PayPal && string.IsNullOrEmpty(_quaviVioService.UserInfo?.GetDemographicByKey(PAY_PAL_ID_KEY)))
            {
                ShowPayPalAccountDialog(pricePoint);
                return;
            }

            await SendRedeemAsync(pricePoint);
        }

        private void ShowPayPalAccountDialog(RedeemPricePoint pricePoint)
        {
            var view = _viewFactory.GetView<DialogPayPalAcountViewModel>(vm =>
            {
                vm.SelectedPricePoint = pricePoint;
                vm.OnPayPalEmailAcountFinished = OnPayPalEmailAcountFinished;
                vm.CloseDialog = new Command(() => Page.HideAlert());
            });
            Page.ShowAlert(view);
        }

        /// <summary>
        /// Sends the top-up to the user's mobile number, or to the linked PayPal email for PayPal.
        /// On success the redeem page is told to reload, a returned redeem link is opened and the
        /// dialog gives way to a confirmation. A 4xx shows the server's message.
        /// </summary>
        private async Task SendRedeemAsync(RedeemPricePoint pricePoint)
        {
            if (ProcessingRedeemCommand)
            {
                return;
            }
            ProcessingRedeemCommand = true;
            try
            {
                var userInfo = _quaviVioService.UserInfo;
                var topUp = new TopUpModel
                {
                    Id = pricePoint.Id,
                    RecipientId = pricePoint.RedeemMethod == RedeemMethod.PayPal ? userInfo?.GetDemographicByKey(PAY_PAL_ID_KEY) : userInfo?.MobileNumber,
                    Amount = pricePoint.Amount,
                    CostPassedToUser = pricePoint.CostPassedToUser,
                    CarrierBillingProviderId = pricePoint.CarrierBillingProviderId,
                    Currency = pricePoint.Currency,
                    Description = pricePoint.Description,
                    IsValid = pricePoint.IsValid
                };
                var response = await new RequestTopupSend().DoRequestAsync(topUp, _restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

                if (response.IsSuccess())
                {
                    Log.Info($"Cash-out {response.transactionId} sent: {pricePoint.PricePointDisplay}");
                    _messagingService.Send(new RedeemActionMessage(pricePoint));
                    if (!string.IsNullOrEmpty(response.redeemUrl))
                    {
                        await _deviceService.LaunchUriAsync(response.redeemUrl);
                    }
                    ThreadHelper.RunOnUiThread(() =>
                    {
                        Page.ShowDialogAccept(
                            Translate.GetTranslation("redeempage.redeem_success_title", "Redeem sent"),
                            Translate.GetTranslation("redeempage.redeem_success_msg", "Your redeem of #AMOUNT# is on its way.",
                                new Dictionary<string, string> { { "AMOUNT", pricePoint.PricePointDisplay.Trim() } }),
                            QuickTranslate.DialogOk,
                            style: "GeoDialogBlueAccept");
                    });
                }
                else if (response.IsTopupRequestError())
                {
                    ThreadHelper.RunOnUiThread(() =>
                    {
                        Page.ShowDialogError(QuickTranslate.DialogError, string.IsNullOrEmpty(response.Message) ? QuickTranslate.ErrorNetworkGenericText : response.Message);
                    });
                }
                else
                {
                    ThreadHelper.RunOnUiThread(() =>
                    {
                        Page.ShowNetworkError(response);
                    });
                }
            }
            finally
            {
                ProcessingRedeemCommand = false;
            }
        }
    }

    /// <summary>
    /// Bindable row of DialogCashoutItem for one payout method: its valid price points, whether it
    /// is open, the picked amount and the warning under the picker.
    /// </summary>
    public class DialogCashoutItemViewModel : NotifyBase
    {
        private bool _isUserEnabled;
        private bool _isInSufficientBalance;
        private bool _show;
        private IList<RedeemPricePoint> _validPricePoints = new List<RedeemPricePoint>();
        private int _selectedPricePointIndex = -1;
        private string _warningText;
        private decimal _balance;

        public RedeemMethod RedeemMethod { get; }
        public string CashoutMethod { get; }
        public ICommand ExpandCachout { get; }

        /// <summary>
        /// False until a valid price point for this method arrives, which keeps the row hidden.
        /// </summary>
        public bool IsUserEnabled { get => _isUserEnabled; private set => SetProperty(ref _isUserEnabled, value); }
        /// <summary>
        /// True when even the cheapest price point costs more than the balance; the row then cannot
        /// be opened.
        /// </summary>
        public bool IsInSufficientBalance { get => _isInSufficientBalance; private set => SetProperty(ref _isInSufficientBalance, value); }
        public bool Show { get => _show; set => SetProperty(ref _show, value); }
        public IList<RedeemPricePoint> ValidPricePoints { get => _validPricePoints; private set => SetProperty(ref _validPricePoints, value); }
        public string WarningText
        {
            get => _warningText;
            set
            {
                if (SetProperty(ref _warningText, value))
                {
                    NotifyWatchers(nameof(ShowWarningText));
                }
            }
        }
        public bool ShowWarningText => !string.IsNullOrEmpty(WarningText);

        /// <summary>
        /// Picking an amount above the balance flags it at once; any other pick clears the warning.
        /// </summary>
        public int SelectedPricePointIndex
        {
            get => _selectedPricePointIndex;
            set
            {
                if (SetProperty(ref _selectedPricePointIndex, value))
                {
                    var pricePoint = SelectedPricePoint;
                    WarningText = pricePoint != null && IsAboveBalance(pricePoint)
                        ? Translate.GetTranslation("redeempage.insufficient_balance", "INSUFFICIENT BALANCE")
                        : null;
                }
            }
        }

        public RedeemPricePoint SelectedPricePoint =>
            SelectedPricePointIndex >= 0 && SelectedPricePointIndex < ValidPricePoints.Count ? ValidPricePoints[SelectedPricePointIndex] : null;

        public DialogCashoutItemViewModel(RedeemMethod redeemMethod, string cashoutMethod, ICommand expandCachout)
        {
            RedeemMethod = redeemMethod;
            CashoutMethod = cashoutMethod;
            ExpandCachout = expandCachout;
        }

        public void SetPricePoints(IList<RedeemPricePoint> pricePoints, decimal balance)
        {
            _balance = balance;
            ValidPricePoints = pricePoints;
            SelectedPricePointIndex = -1;
            IsUserEnabled = pricePoints.Any();
            IsInSufficientBalance = IsUserEnabled && pricePoints.All(IsAboveBalance);
        }

        /// <summary>
        /// What a price point takes from the balance is its amount plus the cost passed to the user.
        /// </summary>
        public bool IsAboveBalance(RedeemPricePoint pricePoint)
        {
            return pricePoint.Amount + pricePoint.CostPassedToUser > _balance;
        }
    }
}
