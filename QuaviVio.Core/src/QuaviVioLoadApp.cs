using QuaviVio.Core.UI;
using QuaviVio.Core.UI.Pages;
using QuaviVio.Core.UI.Subviews;
using QuaviVio.Core.UI.ViewModels;
using GarmeRia.Core.Services;
using GarmeRia.Database.Relational;
using GarmeRia.Database.RelationalSqLite;
using GarmeRia.DataTransfer.Models;
using GarmeRia.Device.Services;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.KeyValueStorage.Common;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Messaging.Xamarin;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Network.gRPC.Service;
using GarmeRia.Network.NetStandard;
using GarmeRia.Package.Authentication;
using GarmeRia.Package.AuthenticationPhone;
using GarmeRia.Package.CommunityPolls;
using GarmeRia.Package.Survey;
using GarmeRia.Package.Translator;
using GarmeRia.Package.TranslatorFileSystem;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.Core;
using Log = GarmeRia.Core.Log;
using QuaviVio.Core.Services;

namespace QuaviVio.Core
{
    /// <summary>
    /// Registers all you code with the inversion of control object
    /// This is all the custom library code for YOUR app specifically
    /// The XAML app is completely free form
    /// </summary>
    public class QuaviVioLoadApp : ILoadApp
    {
        private IViewFactory _viewFactory;
        private static IMessagingService _msgService;

        /// <summary>
        /// Load all libraries
        /// </summary>
        /// <param name="ioc"></param>
        public void RegisterLibraries(IInversionOfControl ioc)
        {
            // The container registers itself so it can be resolved like any other dependency.
            ioc.RegisterObject<IInversionOfControl>(ioc);

            // Security
            ioc.RegisterType<Authentication>(true);

            // Logging
            ioc.RegisterType<LoggerConsole>(true);
            ioc.RegisterType<LoggerMultiLog>(true);

            // Database
            ioc.RegisterType<DatabaseFactoryMobileSqLiteAsync>(singleton: true);
            // The concrete factory and its interface are registered separately so it can be
            // resolved by either type.
            ioc.RegisterInterface<IDatabaseRelationalFactory, DatabaseFactoryMobileSqLiteAsync>(singleton: true);

            // Networking

            // Register HTTP Service
            ioc.RegisterInterface<IHttpService, HttpServiceNetHttp>(singleton: false);

            ioc.RegisterInterface<IRestService, RestServiceNetHttp>(singleton: false);

            // Register GRPC Service
            ioc.RegisterInterface<IGrpcService, GrpcService>(singleton: false);
            // GrpcService is registered both under IGrpcService and as its own type, so callers
            // can request either.
            ioc.RegisterType<GrpcService>(singleton: false);

            // Register Custom Grpc Mappings
            ioc.RegisterInterface<IGrpcMap, QuaviVioGrpcMap>(singleton: false);

            // Survey DomInterface injector
            ioc.RegisterInterface<GarmeRia.Package.Survey.Services.IDomInterfaceInjector, QuaviVio.Core.Services.DomInterfaceInjector>(singleton: false);
            
            // Device
            ioc.RegisterType<NetworkService>(singleton: false);

            // QuaviVio Service
            ioc.RegisterType<QuaviVioService>(singleton: true);
            // QuaviVioService is also resolved by its concrete type when the user signs out, so
            // keep both registrations.
            ioc.RegisterInterface<IAppUserData, QuaviVioService>(singleton: true);
            ioc.RegisterType<DataQueue>(singleton: true);

            // Key-Value Storage
            AppDatabase appDatabase = new AppDatabase(ioc);
            // One AppDatabase instance is registered under two keys, so AppDatabase and
            // IKeyValueStorage resolve to the same object.
            ioc.RegisterObject<AppDatabase>(appDatabase);
            ioc.RegisterObject<IKeyValueStorage>(appDatabase);

            // Settings
            Settings settings = new Settings(ioc);
            // A single Settings instance serves Settings, IAuthenticationSettings and
            // INetworkSettings, so a change through one contract is seen through the others.
            ioc.RegisterObject<Settings>(settings);
            ioc.RegisterObject<IAuthenticationSettings>(settings);
            ioc.RegisterObject<INetworkSettings>(settings);

            // Location service
            ioc.RegisterInterface<ILocationService, LocationService>(true);

            // Register the view factory
            _viewFactory = new ViewFactory(ioc);
            // Kept in a field because LoadPackages and LoadUi register views on it; both do
            // nothing if RegisterLibraries has not run first.
            ioc.RegisterObject<IViewFactory>(_viewFactory);
        }

        /// <summary>
        /// Called once loading has completed
        /// </summary>
        /// <param name="ioc"></param>
        public void LoadComplete(IInversionOfControl ioc)
        {
            Log.Info($"QuaviVioLoadApp LoadComplete");
        }

        public void LoadPackages(IInversionOfControl ioc)
        {
            // Package views need the factory created in RegisterLibraries; without it, no package
            // libraries or views are registered.
            if (_viewFactory == null)
            {
                Log.Critical("_viewFactory is empty in the QuaviVioLoadApp.LoadUi()!");
                return;
            }

            GarmeRiaPackageAuthentication.RegisterPackageLibraries(ioc);

            //Register login with phone
            ioc.RegisterType<AuthenticationMethodPhone>(singleton: true);

            // Register view packages
            UpdateDatabases.RegisterPackageLibraries(ioc);
            // Libraries are registered before views for each package, matching the order used for
            // community polls below.
            UpdateDatabases.RegisterPackageViews(_viewFactory);

            GarmeRiaPackageCommunityPolls.RegisterPackageLibraries(ioc);
            GarmeRiaPackageCommunityPolls.RegisterPackageViews(_viewFactory);

            // Register translator
            ioc.RegisterInterface<ITranslator, TranslatorFileSystem>(singleton: true);
            
        }


        /// <summary>
        /// You may register your pages in the DI - however registering them as non-multi
        /// for single instances does not increase performance since they are created and
        /// shown immediately upon login. I highly recommend registering your pages in the
        /// XAML files.
        /// Only register your pages in the DI if needed due to constructor injection or
        /// if they are not the first page to show upon login!
        /// </summary>
        /// <param name="ioc"></param>
        public void LoadUi(IInversionOfControl ioc)
        {
            if (_viewFactory == null)
            {
                Log.Critical("_viewFactory is empty in the QuaviVioLoadApp.LoadUi()!");
                return;
            }

            // Pages
            ioc.RegisterType<LoginPageController>(singleton: true);
            // Page controllers are registered as single instances, one per screen.
            ioc.RegisterType<TaskPageController>(singleton: true);
            ioc.RegisterType<RedeemPageController>(singleton: true);
            ioc.RegisterType<CommunityPageController>(singleton: true);
            ioc.RegisterType<ReferPageController>(singleton: true);
            ioc.RegisterType<SettingsPageController>(singleton: true);
            
            // Views and View Models
            _viewFactory.RegisterView<ViewLoading, ViewLoadingViewModel>();

            _viewFactory.RegisterView<QuaviVioHeader, QuaviVioHeaderViewModel>();
            _viewFactory.RegisterView<QuaviVioFooter, QuaviVioFooterViewModel>();
            _viewFactory.RegisterView<QuaviVioFooterLogin, QuaviVioFooterLoginViewModel>();
            _viewFactory.RegisterView<SystemNotificationDialog, SystemNotificationDialogViewModel>();
            _viewFactory.RegisterView<SystemNotificationWarnDialog, SystemNotificationWarnDialogViewModel>();

            _viewFactory.RegisterView<LoginStart, LoginStartViewModel>();
            _viewFactory.RegisterView<LoginPhone, LoginPhoneViewModel>();
            _viewFactory.RegisterView<LoginUrl, LoginUrlViewModel>();
            _viewFactory.RegisterView<LoginResetPassword, LoginResetPasswordViewModel>();
            _viewFactory.RegisterView<LoginRegister, LoginRegisterViewModel>();
            _viewFactory.RegisterView<LoginRegisterConfirm, LoginRegisterConfirmViewModel>();

            _viewFactory.RegisterView<TasksHome, TasksHomeViewModel>();
            _viewFactory.RegisterView<TasksDialogUploading, TasksDialogUploadingViewModel>();
            _viewFactory.RegisterView<TasksSurveyQuestion, TasksSurveyQuestionViewModel>();
            _viewFactory.RegisterView<TasksSurveyFinished, TasksSurveyFinishedViewModel>();

            _viewFactory.RegisterView<DialogChangeLanguage, DialogChangeLanguageViewModel>();

            _viewFactory.RegisterView<RedeemHome, RedeemHomeViewModel>();
            _viewFactory.RegisterView<DialogCashOut, DialogCashoutViewModel>();
            _viewFactory.RegisterView<DialogPayPalAccount, DialogPayPalAcountViewModel>();
            _viewFactory.RegisterView<DialogRateApp, DialogRateAppViewModel>();

            _viewFactory.RegisterView<CommunityHome, CommunityHomeViewModel>();
            _viewFactory.RegisterView<CommunityDialogAcceptTerms, CommunityDialogAcceptTermsViewModel>();

            _viewFactory.RegisterView<CommunityCreatePollQuestion, CommunityCreatePollQuestionViewModel>();
            _viewFactory.RegisterView<CommunityCreatePollAnswers, CommunityCreatePollAnswersViewModel>();

            _viewFactory.RegisterView<CommunityCreatePollReview, CommunityCreatePollReviewViewModel>();
            _viewFactory.RegisterView<CommunityCreatePollFinished, CommunityCreatePollFinishedViewModel>();
            _viewFactory.RegisterView<CommunityPollResults, CommunityPollResultsViewModel>();

            _viewFactory.RegisterView<SettingsContactDialogEmail, SettingsContactDialogEmailViewModel>();

            _viewFactory.RegisterView<ReferHome, ReferHomeViewModel>();

            _viewFactory.RegisterView<SettingsHome, SettingsHomeViewModel>();
            _viewFactory.RegisterView<SettingsUserProfile, SettingsUserProfileViewModel>();
            _viewFactory.RegisterView<SettingsUpdateMobile, SettingsUpdateMobileViewModel>();
            _viewFactory.RegisterView<SettingsUpdateEmail, SettingsUpdateEmailViewModel>();
            _viewFactory.RegisterView<SettingsChangeLanguage, SettingsChangeLanguageViewModel>();
            _viewFactory.RegisterView<SettingsAboutQuaviVio, SettingsAboutQuaviVioViewModel>();
            _viewFactory.RegisterView<SettingsFaqs, SettingsFaqsViewModel>();
            _viewFactory.RegisterView<SettingsContact01, SettingsContact01ViewModel>();
            _viewFactory.RegisterView<SettingsContact02, SettingsContact02ViewModel>();
            _viewFactory.RegisterView<SettingsContact03, SettingsContact03ViewModel>();
            _viewFactory.RegisterView<SettingsLimitedContact, SettingsLimitedContactViewModel>();

            _viewFactory.RegisterView<DeveloperHome, DeveloperHomeViewModel>();
        }

        #region Messaging

        /// <summary>
        /// A Messaging Service you can reuse anywhere in the app
        /// Good for Pub-Sub Subject - Topic mapping
        /// </summary>
        /// <returns></returns>
        public static IMessagingService GetMessagingService()
        {
            // Created on the first call and then reused, so every caller shares one messaging
            // service.
            if (_msgService == null)
            {
                _msgService = new MessagingServiceXamarin();
            }
            return _msgService;
        }

        #endregion
    }
}
