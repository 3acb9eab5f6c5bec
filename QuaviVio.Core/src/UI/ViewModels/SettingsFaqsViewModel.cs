/*
 * Builds the FAQ accordion from translation entries and starts the contact-us flow from a final
 * button item. OnLoad turns each "faq." question key into a FaqItem paired with its answer entry,
 * sorts them by question text and adds one last item that carries only a button. The button picks
 * a flow by access level and login state, loading recent polls for logged-in users, and passes the
 * shared FaqContactData on to the next view. QuestionTappedAction keeps at most one answer open at
 * a time, and OnBackButton returns to the view type stored in FaqContactData.FaqSource.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using QuaviVio.Core.Models;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Subviews;
using Xamarin.Forms;
using GarmeRia.Core;
using GarmeRia.Device.Services;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Authentication;
using GarmeRia.Package.Survey.Network;
using GarmeRia.Package.Translator;
using GarmeRia.UI.Common.Components;
using GarmeRia.UI.Common.ViewModels;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;

namespace QuaviVio.Core.UI.ViewModels
{
    public class SettingsFaqsViewModel : SettingsViewModelBase, IFaqContactData
    {
        private readonly Authentication _auth;
        private readonly IRestService _restService;
        private readonly INetworkSettings _networkSettings;
        private readonly IViewFactory _viewFactory;
        private readonly IMessagingService _messagingService;
        private readonly IDeviceService _deviceService;

        public ICommand ButtonTappedCommand { get; }
        public ICommand QuestionTappedCommand { get; }
        public ICommand LinkClickedCommand { get; }

        private FaqContactData _data;
        /// <summary>
        /// Shared state for the whole contact flow. OnLoad creates it when no caller has set it,
        /// and the other methods read it without null checks after that.
        /// </summary>
        public FaqContactData FaqContactData { get => _data; set => SetProperty(ref _data, value); }

        private FaqItem _selectedItem;
        public FaqItem SelectedQuestion { get => _selectedItem; set => SetProperty(ref _selectedItem, value); }

        private ObservableCollection<FaqItem> _faqList = new ObservableCollection<FaqItem>();
        public ObservableCollection<FaqItem> FaqList { get => _faqList; set => SetProperty(ref _faqList, value); }

        //Constructor
        public SettingsFaqsViewModel(Authentication auth, IRestService restService, INetworkSettings networkSettings, IViewFactory viewFactory, IMessagingService messagingService, IDeviceService deviceService)
        {
            _auth = auth ?? throw new ArgumentNullException(nameof(auth));
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));

            // Only the contact item has a ButtonCommand, so taps on question items do nothing
            // here, and a null item is ignored.
            ButtonTappedCommand = new Command(obj => ((FaqItem)obj)?.ButtonCommand?.Execute(null));
            QuestionTappedCommand = new Command(obj => QuestionTappedAction((FaqItem)obj));
            LinkClickedCommand = new Command(async obj => { await LinkAction(obj); });
        }

        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);

            //Test figuerout if NULL
            if (FaqContactData == null)
            {
                FaqContactData = new FaqContactData();
            }

            //Get translation and find our faqs
            var translations = Translate.AllTranslations().Where(kvp => kvp.Key.StartsWith("faq."));
            Dictionary<string, string> translationsDict = translations.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            //Pull out our questions
            var questions = translations.Where(kvp => kvp.Key.Contains("question"));
            //Start sorting out information
            foreach (var qna in questions.OrderBy(kvp => kvp.Value))
            {
                string qKey = qna.Key;
                string aKey = qKey.Replace("question", "answer");

                // A question whose answer entry is missing is logged and left out instead of being
                // shown with an empty answer.
                if (qKey.Equals(aKey))
                    Log.Error("question key " + qKey + " matches it's answer key " + aKey);
                else if (!translationsDict.ContainsKey(aKey))
                    Log.Error("No answer key " + aKey + " found for question key " + qKey);
                else
                {
                    //Add the question with its answer
                    FaqList.Add(new FaqItem()
                    {
                        Question = translationsDict[qKey],
                        Answers = new List<AnswerItem>() { new AnswerItem() { Text = translationsDict[aKey] } },
                    });
                }
            }
            /* Above do all the work now we just have to add one more install for the "contact" us one */
            FaqList.Add(new FaqItem
            {
                ButtonTextHtml = GarmeRia.Package.Translator.Translate.GetTranslation("settings.contact_button_text", "Did not find what you were looking for?<br/><b>Contact Us</b>", null, false),
                ButtonCommand = new Command(async () =>
                {
                    // Limited access always takes the generic flow. Any other level takes the
                    // logged-in flow, which still falls back to the limited contact view when the
                    // user is not logged in.
                    if (AccessLevel == SettingsAccessLevel.Limited)
                        await StartGenericContactUsFlow();
                    else
                        await StartLoggedInContactUsFlow();
                })
            });
        }

        private async Task StartGenericContactUsFlow()
        {
            await Task.Delay(0); //dummy stub until pulled out into service

            var view = _viewFactory.GetView<SettingsLimitedContactViewModel>((vm) =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
                vm.FaqContactData = FaqContactData;
            });
            _messagingService.Send(new NavActionMessage(view));
        }

        private async Task StartLoggedInContactUsFlow()
        {
            // Guards against double taps while the poll request is running; the finally block
            // clears the flag on every path, the early returns included.
            if (IsBusy)
                return;

            IsBusy = true;
            try
            {
                if (_auth.IsLoggedIn)
                {
                    //get last 14 days
                    var response = await new RequestPollUserPollsLastSurveys(1, 14).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);
                    if (!response.IsSuccess())
                    {
                        // On a failed request the error is shown and no navigation happens, so
                        // PastPolls keeps its earlier value.
                        Page.ShowNetworkError(response);
                        return;
                    }

                    FaqContactData.PastPolls = response.Items;

                    //move to contact01 (past polls customized view)
                    var view = _viewFactory.GetView<SettingsContact01ViewModel>((vm) =>
                    {
                        vm.Source = Source;
                        vm.AccessLevel = AccessLevel;
                        vm.LoginData = LoginData;
                        vm.FaqContactData = FaqContactData;
                    });
                    _messagingService.Send(new NavActionMessage(view));
                    return;
                }

                //move to limited user contact info view
                FaqContactData.PastPolls = new List<GarmeRia.Package.Survey.Models.PollUserPoll>();

                var view2 = _viewFactory.GetView<SettingsLimitedContactViewModel>((vm) =>
                {
                    vm.Source = Source;
                    vm.AccessLevel = AccessLevel;
                    vm.LoginData = LoginData;
                    vm.FaqContactData = FaqContactData;
                });
                _messagingService.Send(new NavActionMessage(view2));
            }
            finally
            {
                IsBusy = false;
            }
        }

        public override bool OnBackButton()
        {
            // Goes back to the view type that opened the FAQs, or to settings home when none is
            // recorded.
            var type = FaqContactData.FaqSource ?? typeof(SettingsHomeViewModel);
            var view = _viewFactory.GetView(type, (obj) =>
            {
                // The target type is only known at runtime, so data is handed over by interface
                // checks; a view that implements neither interface gets no state.
                if (obj is IFaqContactData faqContactData)
                    faqContactData.FaqContactData = FaqContactData;
                if (obj is ISettingsViewModel settingsViewModel)
                {
                    settingsViewModel.Source = Source;
                    settingsViewModel.AccessLevel = AccessLevel;
                    settingsViewModel.LoginData = LoginData;
                }
            });
            if (view is SettingsHome)
            {
                // For settings home, the message's inStack flag is true only at Limited access
                // level, and its third argument is false.
                bool inStack = AccessLevel == SettingsAccessLevel.Limited;
                _messagingService.Send(new NavActionMessage(view, inStack, false));
            }
            else
            {
                _messagingService.Send(new NavActionMessage(view));
            }

            return true;
        }

        //This is where the FAQ's get "TAP status" for Accordion
        private void QuestionTappedAction(FaqItem item)
        {
            // Tapping the open question closes it, so no answer is open afterwards.
            if (SelectedQuestion == item)
            {
                //close the answer
                item.ShowAnswer = false;
                SelectedQuestion = null;
                return;
            }

            //close the open answer
            if (SelectedQuestion != null)
                SelectedQuestion.ShowAnswer = false;

            //open the answer
            item.ShowAnswer = true;
            SelectedQuestion = item;
        }

        private async Task LinkAction(object data)
        {
            if (data is LinkData linkData)
            {
                string href = linkData.GetAttributeValue("href");
                // Links with no href, or a blank one, are ignored; a launch that fails is only
                // logged, so the user gets no error message.
                if (!string.IsNullOrWhiteSpace(href))
                {
                    if (!await _deviceService.LaunchUriAsync(href))
                        Log.Error("Error calling link " + href + " from SettingsFaqsViewModel");
                }
            }
        }
    }
}
