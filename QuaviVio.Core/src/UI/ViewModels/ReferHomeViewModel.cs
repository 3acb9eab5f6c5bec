/*
 * Drives the refer-a-friend screen, which has a Share tab and a History tab. Setting View raises a
 * property change, and OnPropertyHasChanged then builds a new subview on the UI thread and puts it
 * in BodyView. The referral code starts as the NO_CODE placeholder. OnLoad fills it from the
 * service's cached code, and OnAppearing fetches it when none is cached. The copy, share and
 * history actions first check invite availability, then check for the placeholder. When the code
 * is still missing they offer a retry dialog, which reloads user data and the code.
 */
using QuaviVio.Core.Network;
using QuaviVio.Core.UI.Components;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
    public class ReferHomeViewModel : ViewModelBase
    {
        /// <summary>
        /// Shown until a real code arrives. The actions compare ReferCode with this value to tell
        /// whether the code is known, so it must differ from any real code.
        /// </summary>
        private const string NO_CODE = "-------";
        private readonly IDeviceService _deviceService;
        private readonly Core.Services.QuaviVioService _quaviVioService;
        private View _bodyView;
        private ReferHomeView _view;
        private string _referCode = NO_CODE;
        /// <summary>
        /// Null means availability could not be decided yet because the service list is not loaded.
        /// Once decided, the value is kept for the life of this instance.
        /// </summary>
        private bool? _inviteAvailable;
        private string _earnCredit;
        private IList<ReferralHistoryItem> _referralItems;

        public ICommand ShareCategoryCommand
        {
            get;
        }

        public ICommand HistoryCategoryCommand
        {
            get;
        }

        public ICommand CopyButtonCommand
        {
            get;
        }

        public ICommand ShareButtonCommand
        {
            get;
        }
        public ICommand HitoryItemTappedCommand
        {
            get;
        }
        public View BodyView
        {
            get => _bodyView;
            set => SetProperty(ref _bodyView, value);
        }
        public ReferHomeView View
        {
            get => _view;
            set
            {
                if (SetProperty(ref _view, value))
                {
                    // ViewInt is derived from View, so bindings on it need their own notification.
                    NotifyWatchers("ViewInt");
                }
            }
        }
        public int ViewInt
        {
            get => (int)View;
        }
        public string ReferCode
        {
            get => _referCode;
            set => SetProperty(ref _referCode, value);
        }
        public bool? InviteAvailable
        {
            get
            {
                // Availability is only decided once the service list is non-null and non-empty.
                // Until then it stays null and is checked again on the next read. Later changes to
                // the list are not picked up.
                if (_inviteAvailable == null && _quaviVioService.Services != null && _quaviVioService.Services.Count > 0)
                {
                    _inviteAvailable =
                            _quaviVioService.Services
                                .Where(s => GarmeRia.Package.Authentication.Network.RequestSupportedServices.SERVICE_NAME_INVITE_A_FRIEND.Equals(s.name))
                                .Any();
                }
                return _inviteAvailable;
            }
        }
        public string EarnCredit
        {
            get => _earnCredit;
            set => SetProperty(ref _earnCredit, value);
        }
        public IList<ReferralHistoryItem> ReferralItems
        {
            get => _referralItems;
            set
            {
                if (SetProperty(ref _referralItems, value))
                {
                    NotifyWatchers("ReferralItemCount");
                }
            }
        }
        public int ReferralItemCount
        {
            // Gives -1 when no list has been set, so a binding can tell "not loaded" from an empty
            // list (0).
            get => ReferralItems?.Count ?? -1;
        }


        public ReferHomeViewModel(IDeviceService deviceService, Core.Services.QuaviVioService quaviVioService)
        {
            _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));

            ShareCategoryCommand = new Command(() => { View = ReferHomeView.Share; });
            HistoryCategoryCommand = new Command(() => { HistoryCategoryAction(); });
            CopyButtonCommand = new Command(async () => await CopyButtonAction());
            ShareButtonCommand = new Command(async () => await ShareButtonAction());
            // The command parameter is cast directly, so anything other than a ReferralHistoryItem
            // throws.
            HitoryItemTappedCommand = new Command((o) => HitoryItemTappedAction((ReferralHistoryItem)o));
        }
        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);

            // Assigning Share here triggers the first body build through OnPropertyHasChanged.
            View = ReferHomeView.Share;

            // The code is only copied when invites are known to be available and the service
            // already holds a code. Otherwise ReferCode keeps the placeholder until OnAppearing or
            // a retry fills it.
            if (InviteAvailable != null)
            {
                if ((bool)InviteAvailable)
                {
                    if (!String.IsNullOrEmpty(_quaviVioService.UserReferralCode))
                    {
                        ReferCode = _quaviVioService.UserReferralCode;
                    }
                }
            }

            EarnCredit = GenerateEarnedCreditString();
        }
        public override void OnAppearing()
        {
            base.OnAppearing();

            if (InviteAvailable != null)
            {
                if ((bool)InviteAvailable)
                {
                    // A fetch starts only when no code is cached. It is not awaited, so the page
                    // appears right away and ReferCode updates later.
                    if (String.IsNullOrEmpty(_quaviVioService.UserReferralCode))
                    {
                        Task updateTask = _quaviVioService.UpdateUserReferralCodeAsync();
                        // The continuation runs whether the update succeeded or failed. It reads
                        // the service's cached code rather than the task result, and only logs a
                        // warning if the code is still empty.
                        Task.WhenAll(updateTask)
                            .ContinueWith(_ =>
                            {
                                if (!String.IsNullOrEmpty(_quaviVioService.UserReferralCode))
                                {
                                    ReferCode = _quaviVioService.UserReferralCode;
                                }
                                else
                                {
                                    GarmeRia.Core.Log.Warning("Unable to obtain Referral Code for this user");
                                }
                            });
                    }
                }
            }
        }
        public override void OnPropertyHasChanged(string propertyName)
        {
            base.OnPropertyHasChanged(propertyName);

            // Each change of View creates a fresh subview. If GetView returns null for an unknown
            // value, the previous BodyView stays on screen.
            if ("View".Equals(propertyName))
            {
                ThreadHelper.RunOnUiThread(() =>
                {
                    var view = GetView(View);
                    if (view != null)
                    {
                        BodyView = view;
                    }
                });
            }
        }


        private string GenerateEarnedCreditString()
        {
            var data = new Dictionary<string, string>();

            // The credit is 0.05 times the user's conversion rate, formatted with two decimals and
            // group separators. A rate of 30000 gives 1500, shown as "1,500.00" in an English
            // culture.
            var displayAmount = 0.05 * _quaviVioService.UserInfo.USDConversionRate;
            data.Add("AMOUNT", string.Format("{0:N2}", displayAmount));

            string defaultString = "Earn #AMOUNT# Credit for every referral that successfully downloads and registers for the app and completes their first survey!";
            // The data dictionary carries the value for the #AMOUNT# token in the text.
            string str = Translate.GetTranslation("refer.earn_credit", defaultString, data);

            return str;
        }
        /// <summary>
        /// Returns a new subview bound to this view model, or null for an unknown value. For
        /// History, it shows the service's cached list at once and starts a background refresh when
        /// that list is not current.
        /// </summary>
        private View GetView(ReferHomeView viewEnum)
        {
            View view = null;

            switch (viewEnum)
            {
                case ReferHomeView.Share:
                    {
                        view = new Subviews.ReferHomeShare { BindingContext = this };
                        break;
                    }
                case ReferHomeView.History:
                    {
                        view = new Subviews.ReferHomeHistory { BindingContext = this };
                        if (InviteAvailable != null)
                        {
                            if ((bool)InviteAvailable)
                            {
                                ReferralItems = _quaviVioService.UserReferralHistory;
                                if (!_quaviVioService.IsUserReferralHistoryCurrent)
                                {
                                    // The refresh runs with its foreground default, so it sets
                                    // IsBusy and shows a network error if the request fails.
                                    ThreadHelper.RunOffUiThread(async () =>
                                    {
                                        await UpdateReferralHistoryAsync();
                                    });
                                }
                            }
                        }
                        break;
                    }
                default:
                    {
                        GarmeRia.Core.Log.Error($"Unknown {nameof(ReferHomeView)} {viewEnum}");
                        break;
                    }
            }
            return view;
        }
        /// <summary>
        /// Offers OK, which does nothing, and a retrieve button, which runs RetryGetReferralCode.
        /// </summary>
        private void ShowPromptRetry(string msg)
        {
            Page.ShowDialogChoose(
                QuickTranslate.DialogWarn,
                msg,
                QuickTranslate.DialogOk,
                null,
                QuickTranslate.DialogRetrieve,
                async () =>
                {
                    await RetryGetReferralCode();
                },
                null,
                "GeoDialogInfoChoose"
            );
        }
        /// <summary>
        /// The IsBusy guard makes a second tap while a retry is running do nothing. User data is
        /// reloaded only when the service list is missing. If the list is still null, or
        /// availability is still undecided, the method ends without feedback.
        /// </summary>
        private async Task RetryGetReferralCode()
        {
            if (!IsBusy)
            {
                IsBusy = true;
                try
                {
                    if (_quaviVioService.Services == null)
                    {
                        var updateDataResponse = await _quaviVioService.UpdateUserDataAsync();
                        if (!updateDataResponse.IsSuccess())
                        {
                            Page.ShowNetworkError(updateDataResponse);
                        }
                    }

                    if (_quaviVioService.Services != null)
                    {
                        if (InviteAvailable != null)
                        {
                            // Negating a nullable bool keeps it nullable; the cast is safe here
                            // only because null was ruled out just above.
                            if ((bool)!InviteAvailable)
                            {
                                ShowUnavailable();
                            }
                            else
                            {
                                var updateCodeResponse = await _quaviVioService.UpdateUserReferralCodeAsync();
                                if (!updateCodeResponse.IsSuccess())
                                {
                                    Page.ShowNetworkError(updateCodeResponse);
                                }
                                else
                                {
                                    // On success the code is taken from the service cache, so a
                                    // failed response leaves the placeholder in place.
                                    ReferCode = _quaviVioService.UserReferralCode;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Cleared in finally, so a thrown network call cannot leave the screen stuck
                    // busy.
                    IsBusy = false;
                }
            }
        }
        private void ShowUnavailable()
        {
            Page.ShowDialogAccept(
                Translate.GetTranslation("refer.invite_unavailable_title", "Invite a Friend not available"),
                Translate.GetTranslation("refer.invite_unavailable_message", "Invite a Friend is currently unavailable! Please check back soon."),
                QuickTranslate.DialogOk,
                style: "GeoDialogAcceptWarning"
            );
        }
        /// <summary>
        /// Undecided availability (null) is treated as available, and the check goes on to the
        /// placeholder test. This pattern is shared by the copy and share actions.
        /// </summary>
        private void HistoryCategoryAction()
        {
            if (InviteAvailable != null)
            {
                if ((bool)!InviteAvailable)
                {
                    ShowUnavailable();
                    return;
                }
            }

            if (NO_CODE.Equals(ReferCode))
            {
                string str = Translate.GetTranslation("refer.history_error", "Unable to get your referral history. Your referral code has not been retrieved.");

                ShowPromptRetry(str);
            }
            else
            {
                View = ReferHomeView.History;
            }
        }
        private async Task CopyButtonAction()
        {
            if (InviteAvailable != null)
            {
                if ((bool)!InviteAvailable)
                {
                    ShowUnavailable();
                    return;
                }
            }

            if (NO_CODE.Equals(ReferCode))
            {
                string str = Translate.GetTranslation("refer.copy_error", "Unable to copy your referral code. Your referral code has not been retrieved.");

                ShowPromptRetry(str);
            }
            else
            {
                // The confirmation dialog is shown after the clipboard write finishes.
                await _deviceService.ClipboardSetTextAsync(ReferCode);

                Page.ShowDialogAccept(
                    Translate.GetTranslation("refer.copy_title", "You have copied the code"),
                    Translate.GetTranslation("refer.copy_msg", "Please paste your code where you like to share it with your family and friends!"),
                    QuickTranslate.DialogOk,
                    style: "GeoDialogBlueAccept"
                );
            }
        }
        /// <summary>
        /// Shares a text and a link, both built from ReferCode. The #CODE# token in the message is
        /// filled from the dictionary. The link combines the URL-encoded phrase "a friend" and the
        /// code. A tracking event is sent after the share sheet call returns.
        /// </summary>
        private async Task ShareButtonAction()
        {
            if (InviteAvailable != null)
            {
                if (!(bool)InviteAvailable)
                {
                    ShowUnavailable();
                    return;
                }
            }

            if (NO_CODE.Equals(ReferCode))
            {
                string str = Translate.GetTranslation("refer.share_error", "Unable to share your referral code. Your referral code has not been retrieved.");

                ShowPromptRetry(str);
            }
            else
            {
                // Captured before the share so the tracking event uses the same user info.
                var userInfo = _quaviVioService.UserInfo;
                var dictionary = new Dictionary<string, string> { { "CODE", ReferCode } };
                var urlToShare = AppConfig.GetReferAFriendUrl( System.Web.HttpUtility.UrlEncode("a friend"), ReferCode);

                await _deviceService.LaunchNativeShareAsync(
                    Translate.GetTranslation("refer.share_title", "Share with..."),
                    Translate.GetTranslation("refer.invite_title", "Join me on QuaviVio!"),
                    Translate.GetTranslation("refer.invite_msg", "You should join me on QuaviVio. You can help me earn credit by signing up with my referral code of '#CODE#' and completing a survey!", dictionary),
                    urlToShare
                );

                GarmeRia.Core.Tracker.TrackEvent(
                    "Invite_Friend_Send",
                    new Dictionary<string, string>
                    {
                        { "Language", Translate.GetLoadedCulture() },
                        { "GPAppVersion", AppConfig.Version.ToString() },
                        { "GPCountry", userInfo.Country },
                        { "UserId", userInfo.UserId },
                    });
            }
        }
        private void HitoryItemTappedAction(ReferralHistoryItem historyItem)
        {
            GarmeRia.Core.Log.Info($"{historyItem.MobileNumber} tapped");

            string title, message;
            // Only the exact string "0" counts as pending. Any other value, including null or
            // empty, is shown as a successful invite.
            if ("0".Equals(historyItem.CompletedSurveyCount))
            {
                title = Translate.GetTranslation("refer.pending_dialog_title", "Full Registration Pending");
                message = Translate.GetTranslation("refer.pending_dialog_msg", "Please remind your friends/family to complete their registration process and complete their first survey!");
            }
            else
            {
                title = Translate.GetTranslation("refer.registered_dialog_title", "Invite successful");
                message = Translate.GetTranslation("refer.registered_dialog_msg", "Thank you for successfully inviting your friend/family member to the QuaviVio app!");
            }

            Page.ShowDialogAccept(title, message, QuickTranslate.DialogOk, style: "GeoDialogBlueAccept");
        }
        /// <summary>
        /// Skipped entirely while IsBusy is set. A background call (inForeGround false) neither
        /// sets the busy flag nor shows an error dialog. The result is applied on the UI thread,
        /// and exceptions from the request are only logged.
        /// </summary>
        private async Task UpdateReferralHistoryAsync(bool inForeGround = true)
        {
            if (!IsBusy)
            {
                if (inForeGround)
                {
                    IsBusy = true;
                }
                try
                {
                    var response = await _quaviVioService.UpdateUserReferralHistory();

                    ThreadHelper.RunOnUiThread(() =>
                    {
                        if (response.IsSuccess())
                        {
                            ReferralItems = response.List;
                        }
                        else
                        {
                            if (inForeGround)
                            {
                                // When the error dialog closes, CloseHistoryErrorAction moves the
                                // user back from a history tab that has no data.
                                Page.ShowNetworkError(response, null, null, CloseHistoryErrorAction);
                            }
                        }
                    });
                }
                catch (Exception ex)
                {
                    GarmeRia.Core.Log.Error("Error while trying to get update referral items", ex);
                }
                finally
                {
                    if (inForeGround)
                    {
                        IsBusy = false;
                    }
                }
            }
        }
        private void CloseHistoryErrorAction()
        {
            // Acts only if History is still showing, so it does not override a tab the user
            // already changed to.
            if (View == ReferHomeView.History)
            {
                View = ReferHomeView.Share;
            }
        }
    }
}
