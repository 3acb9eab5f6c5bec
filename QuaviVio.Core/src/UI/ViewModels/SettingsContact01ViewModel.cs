/*
 * This is the first step of a support-contact flow: it offers four issue categories and routes the
 * user according to the one chosen. OnAppearing rebuilds the list, with translated labels for
 * display and fixed English type keys for routing. Choosing an issue writes its type and label
 * into the shared FaqContactData object, which is passed on with Source, AccessLevel and
 * LoginData. An account-help issue clears PollInfo and skips straight to the third contact step;
 * any other issue goes to the survey picker. Back returns to the FAQs with the same contact data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.ViewModels;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using QuaviVio.Core.Models;
using QuaviVio.Core.UI.Messages;

namespace QuaviVio.Core.UI.ViewModels
{
    public class SettingsContact01ViewModel : SettingsViewModelBase, IFaqContactData
    {
        /// <summary>
        /// This must equal the ErrorType literal given to the account-help item in OnAppearing,
        /// because routing compares against it.
        /// </summary>
        public const string AccountHelpKey = "Account Help";

        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;

        public ICommand IssueCommand { get; }

        public IList<IssueItem> Issues
        {
            get => _issues;
            set => SetProperty(ref _issues, value);
        }
        private IList<IssueItem> _issues;

        public FaqContactData FaqContactData
        {
            get => _faqContactData;
            set => SetProperty(ref _faqContactData, value);
        }
        private FaqContactData _faqContactData;

        public SettingsContact01ViewModel(IMessagingService messagingService, IViewFactory viewFactory)
        {
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));

            // The command parameter is cast to IssueItem, so a parameter of any other type throws.
            IssueCommand = new Command(obj => IssueAction(obj));
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // ErrorText is the translated label shown to the user, while ErrorType stays an
            // untranslated key. Routing and logging therefore behave the same in every language.
            Issues = new List<IssueItem>
            {
                new IssueItem
                {
                    ErrorText =
                        Translate.GetTranslation("settings.survey_issue", "Survey Issue"),
                    ErrorType = "Survey Issue"
                },
                new IssueItem
                {
                    ErrorText =
                        Translate.GetTranslation("settings.redeem_issue",
                            "Topup/Redeem Issue"),
                    ErrorType = "Topup/Redeem Issue"
                },
                new IssueItem
                {
                    ErrorText =
                        Translate.GetTranslation("settings.account_issue", "Account Help"),
                    ErrorType = "Account Help"
                },
                new IssueItem
                {
                    ErrorText =
                        Translate.GetTranslation("settings.something_else_issue",
                            "Something Else"),
                    ErrorType = "Something Else"
                }
            };
        }

        public override bool OnBackButton()
        {
            // Passing FaqContactData back lets the FAQ screen keep the contact data gathered so
            // far.
            var view = _viewFactory.GetView<SettingsFaqsViewModel>(vm =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
                vm.FaqContactData = FaqContactData;
            });

            _messagingService.Send(new NavActionMessage(view, true, true));
            return true;
        }

        void IssueAction(object obj)
        {
            var item = (IssueItem)obj;
            Log.Info("IssueKey: " + item.ErrorType);

            // FaqContactData must already be assigned by whichever view model opened this one. It
            // is modified in place, and the same instance is handed to the next step.
            FaqContactData.ErrorType = item.ErrorType;
            FaqContactData.ErrorDisplay = item.ErrorText;

            if (AccountHelpKey.Equals(item.ErrorType))
            {
                // Account help is not tied to a survey. Clearing PollInfo drops any poll chosen on
                // an earlier pass through the survey picker.
                FaqContactData.PollInfo = null;
                var view = _viewFactory.GetView<SettingsContact03ViewModel>(vm =>
                {
                    vm.Source = Source;
                    vm.AccessLevel = AccessLevel;
                    vm.LoginData = LoginData;
                    vm.FaqContactData = FaqContactData;
                });
                _messagingService.Send(new NavActionMessage(view, true, true));

                return;
            }

            var view_02 = _viewFactory.GetView<SettingsContact02ViewModel>(vm =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
                vm.FaqContactData = FaqContactData;
            });
            _messagingService.Send(new NavActionMessage(view_02, true, true));
        }
    }

    /// <summary>
    /// This is one selectable issue row: its display label, its routing key and a visibility flag.
    /// </summary>
    public class IssueItem : NotifyBase
    {
        public string ErrorText
        {
            get => _errorText;
            set => SetProperty(ref _errorText, value);
        }
        private string _errorText;

        public string ErrorType
        {
            get => _errorType;
            set => SetProperty(ref _errorType, value);
        }
        private string _errorType;

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }
        /// <summary>
        /// Items are visible unless something sets IsVisible to false.
        /// </summary>
        private bool _isVisible = true;
    }
}
