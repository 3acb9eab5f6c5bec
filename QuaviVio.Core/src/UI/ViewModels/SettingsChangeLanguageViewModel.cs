/*
 * Lets the user choose the app language from the supported languages and apply it. On load, Init
 * sorts the supported languages by full name and selects the one matching the loaded culture. That
 * index is also kept as a baseline, and OnPropertyHasChanged compares the current selection
 * against it to drive CanUpdate and LanguageUpdated. UpdateLanguage applies the chosen culture and
 * records it in the user's info. It then moves the baseline to the new index and navigates to a
 * confirmation view bound to this same view model. Back goes to the login flow under limited
 * access, and to the user profile otherwise.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using GarmeRia.Core;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Subviews;

namespace QuaviVio.Core.UI.ViewModels
{
    public class SettingsChangeLanguageViewModel : SettingsViewModelBase
    {
        private readonly IMessagingService _messagingService;
        private readonly IViewFactory _viewFactory;
        private readonly QuaviVioService _quaviVioService;
        private readonly ITranslator _translator;

        public ICommand StartUpdate { get; }
        public ICommand BackToUserProfile { get; }

        private ObservableCollection<Language> _appLanguages;

        public ObservableCollection<Language> AppLanguages
        {
            get => _appLanguages;
            private set
            {
                SetProperty(ref _appLanguages, value);
            }
        }


        private int _selectedLanguageIndex;
        public int SelectedLanguageIndex { get => _selectedLanguageIndex;
            set => SetProperty(ref _selectedLanguageIndex, value);
        }
        private bool _languageUpdated;
        public bool LanguageUpdated
        {
            get => _languageUpdated;
            set => SetProperty(ref _languageUpdated, value);
        }
        private bool _canUpdate;
        public bool CanUpdate
        {
            get => _canUpdate;
            set => SetProperty(ref _canUpdate, value);
        }

        public SettingsChangeLanguageViewModel(IMessagingService messagingService, 
            IViewFactory viewFactory,
            QuaviVioService quaviVioService,
            ITranslator translator
            )
        {
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
            _quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));
            _translator = translator ?? throw new ArgumentNullException(nameof(translator));

            // The command wraps UpdateLanguage in an async lambda. Every step of UpdateLanguage
            // sits inside its try block, so failures are logged there rather than escaping the
            // command.
            StartUpdate = new Command(async () => await UpdateLanguage());
            BackToUserProfile = new Command(() => OnBackButton());
        }

        public async Task UpdateLanguage()
        {
            try
            {
                IsBusy = true;
                // If Init found no matching culture, the index is -1 and this indexer throws. If
                // no language list was loaded, AppLanguages is null and this line also throws. In
                // both cases the catch below logs the error and nothing is applied.
                var language = AppLanguages[SelectedLanguageIndex];
                await Translate.SetLanguageAsync(language.Culture);
                LanguageUpdated = true;
                // Moving the baseline here means the just-applied language now counts as
                // unchanged. Picking a different language later sets CanUpdate again.
                originalSelectedIndex = SelectedLanguageIndex;

                if (_quaviVioService != null && _quaviVioService.UserInfo != null)
                {
                    var userInfo = _quaviVioService.UserInfo;
                    // The culture code is stored under the AppPreferredLanguage demographic key,
                    // and the modified user info is passed back to the service.
                    DemographicKeys.UpdateKey(userInfo, "AppPreferredLanguage", language.Culture);
                    _quaviVioService.SetUserInfo(userInfo, true);
                }

                // The confirmation view shares this view model, so it binds to the same
                // LanguageUpdated and CanUpdate values.
                var confirmationView = new SettingsChangeLanguage
                {
                    BindingContext = this
                };
                _messagingService.Send(new NavActionMessage(confirmationView, true, true));
            }
            catch (Exception ex)
            {
                Log.Error("Failed to update language", ex);
            }
            finally
            {
                // IsBusy is cleared whether the update succeeded or failed.
                IsBusy = false;
            }
        }

        public void Init()
        {
            var language = _translator.GetSupportedLanguages();
            var userLanguage = _translator.GetLoadedCulture();

            if (language != null)
            {
                // Indices used throughout this class refer to this sorted list. For example, if
                // the loaded culture sorts third by full name, its index is 2.
                var sorted = language.OrderBy(x=>x.FullName).ToList();
                // FindIndex yields -1 when no supported language matches the loaded culture. With
                // -1, OnPropertyHasChanged makes no changes.
                var selectedIndex = sorted.FindIndex(x => x.Culture == userLanguage);

                AppLanguages = new ObservableCollection<Language>(sorted);

                // The baseline is set before the index, so any comparison triggered by the index
                // change sees the two as equal and leaves CanUpdate off.
                originalSelectedIndex = selectedIndex;
                SelectedLanguageIndex = selectedIndex;
            }
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            IsBackAvailable = true;
        }

        public override void OnLoad(PageBase page)
        {
            base.OnLoad(page);
            // Init runs on every load, rebuilding the list and resetting the baseline to the
            // loaded culture.
            Init();
        }

        /// <summary>
        /// This holds the index last loaded or applied, and is -1 when the loaded culture was not
        /// found.
        /// </summary>
        private int originalSelectedIndex;
        public override bool OnBackButton()
        {
            // Limited access returns to the login view without a back button. Otherwise the user
            // profile opens with the same source, access level and login data.
            if (AccessLevel == SettingsAccessLevel.Limited)
            {
                var sourceViewKey = this.GetSourceViewKey();
                _messagingService.Send(
                    new ChangeLoginViewMessage(sourceViewKey, LoginData) { ShowBack = false });
                return true;
            }

            var view = _viewFactory.GetView<SettingsUserProfileViewModel>(vm =>
            {
                vm.Source = Source;
                vm.AccessLevel = AccessLevel;
                vm.LoginData = LoginData;
            });

            _messagingService.Send(new NavActionMessage(view, true, true));
            return true;
        }

        public override void OnPropertyHasChanged(string propertyName)
        {
            // Ignoring CanUpdate and LanguageUpdated stops this method from reacting to its own
            // assignments below. Example with a baseline of 2: picking 4 sets CanUpdate true and
            // LanguageUpdated false; returning to 2 before updating sets CanUpdate false. After
            // applying 4, LanguageUpdated is true, so CanUpdate is left as it was.
            if (propertyName != nameof(CanUpdate) && propertyName != nameof(LanguageUpdated) &&
                SelectedLanguageIndex > -1)
            {
                if (SelectedLanguageIndex != originalSelectedIndex)
                {
                    CanUpdate = true;
                    LanguageUpdated = false;
                }
                else if (!LanguageUpdated)
                {
                    CanUpdate = false;
                }
            }

            // The base handler runs for every property, including the ones skipped above.
            base.OnPropertyHasChanged(propertyName);
        }
    }
}
