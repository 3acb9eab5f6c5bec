/*
 * This is the second contact step: it lets the user link a support request to one of their past
 * polls, or choose a leading "task not listed" entry. OnAppearing builds the list on the UI thread
 * from FaqContactData.PastPolls. Each poll is turned into a row through SurveyItem.FromPollInfo,
 * which formats the poll's credit in the user's currency and precision. Choosing a row stores its
 * poll in FaqContactData.PollInfo and opens the third step; for the leading entry that poll is
 * null. Back returns to the issue list, carrying the same FaqContactData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Package.Survey.Models;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.ViewModels;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using QuaviVio.Core.Models;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Subviews;

namespace QuaviVio.Core.UI.ViewModels
{
    public class SettingsContact02ViewModel : SettingsViewModelBase, IFaqContactData
    {
        private readonly QuaviVioService _quaviVioService;
        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;

        public ICommand SurveyCommand { get; }
        public FaqContactData FaqContactData { get; set; }

        public IList<SurveyItem> SurveyItems
        {
            get => _surveyItems;
            set => SetProperty(ref _surveyItems, value);
        }
        private IList<SurveyItem> _surveyItems;

        public SettingsContact02ViewModel(QuaviVioService quaviVioService, IMessagingService messagingService,
            IViewFactory viewFactory)
        {
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));

            // The command parameter must be a SurveyItem; the cast throws for any other type.
            SurveyCommand = new Command(obj => SurveyAction((SurveyItem)obj));
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            ThreadHelper.RunOnUiThread(() =>
            {
                var surveys = new List<SurveyItem>
                {
                    new SurveyItem
                    {
                        // This entry has no PollInfo, so choosing it sets FaqContactData.PollInfo
                        // to null.
                        NonSurveyOption = true,
                        Title =
                            Translate.GetTranslation("settings.task_not_listed",
                                "OTHER: Task not listed")
                    }
                };

                // A null FaqContactData or PastPolls gives a length of 0, leaving only the "not
                // listed" entry.
                var length = FaqContactData?.PastPolls?.Count ?? 0;
                // At most 14 polls are shown, taken in list order. For example, 20 past polls
                // yield indices 0 to 13 plus the leading entry, for 15 rows in total.
                for (var i = 0; i < length && i < 14; i++)
                {
                    var survey =
                        SurveyItem.FromPollInfo(FaqContactData.PastPolls[i],
                            _quaviVioService);
                    surveys.Add(survey);
                }

                // The list is assigned once, after it is fully built, so bindings receive a single
                // change.
                SurveyItems = surveys;
            });
        }

        public override bool OnBackButton()
        {
            var view = _viewFactory.GetView<SettingsContact01ViewModel>(vm =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
                vm.FaqContactData = FaqContactData;
            });

            _messagingService.Send(new NavActionMessage(view, true, true));
            return true;
        }

        void SurveyAction(SurveyItem item)
        {
            // This overwrites any earlier choice, including with null for the non-survey entry.
            FaqContactData.PollInfo = item.PollInfo;
            var view = _viewFactory.GetView<SettingsContact03ViewModel>(vm =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
                vm.FaqContactData = FaqContactData;
            });
            _messagingService.Send(new NavActionMessage(view, true, true));
        }
    }

    public class SurveyItem : NotifyBase
    {
        public bool NonSurveyOption
        {
            get => _nonSurveyOption;
            set => SetProperty(ref _nonSurveyOption, value);
        }

        private bool _nonSurveyOption;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _title;

        public DateTime? Date
        {
            get => _date;
            set => SetProperty(ref _date, value);
        }

        private DateTime? _date;

        public string SurveyValue
        {
            get => _surveyValue;
            set => SetProperty(ref _surveyValue, value);
        }

        private string _surveyValue;

        public PollUserPoll PollInfo
        {
            get => _pollInfo;
            set => SetProperty(ref _pollInfo, value);
        }

        private PollUserPoll _pollInfo;

        public static SurveyItem FromPollInfo(PollUserPoll p, QuaviVioService quaviVioService)
        {
            var surveyValue = string.Empty;
            // Without user info, SurveyValue stays empty and no credit text is produced.
            if (quaviVioService.UserInfo != null)
            {
                if (p.Amount > 0)
                {
                    var amountText = p.Amount;
                    var format = "{0:N2} {1}";
                    // A missing or negative PrecisionPoints keeps the two-decimal default. With 2
                    // under an en-US culture, an amount of 1234.5 renders as "1,234.50" followed
                    // by the currency.
                    if (quaviVioService?.UserInfo?.PrecisionPoints > -1)
                    {
                        format = "{0:N" + quaviVioService.UserInfo.PrecisionPoints + "} {1}";
                    }

                    surveyValue = string.Format(format, amountText,
                        quaviVioService.UserInfo.Currency);
                }
                else
                {
                    // Zero or negative amounts are shown as "0" plus the currency, without number
                    // formatting.
                    surveyValue = "0 " + quaviVioService.UserInfo.Currency;
                }

                // The formatted amount fills the AMOUNT token. With the default template, this
                // gives "Credit: " followed by the amount and currency.
                var credit = new Dictionary<string, string> { { "AMOUNT", surveyValue } };
                surveyValue = Translate.GetTranslation("settings.support_survey_credit",
                    "Credit: #AMOUNT#",
                    credit);
            }

            // The row keeps the original poll so that selecting it can pass the poll on. Title and
            // Date come from the poll's client title and creation date.
            return new SurveyItem
            {
                PollInfo = p,
                Title = p.ClientTitle,
                Date = p.CreatedDate,
                SurveyValue = surveyValue
            };
        }
    }
}
