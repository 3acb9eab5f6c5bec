/*
 * Tests core pieces in process without the host. AppDatabase runs on SQLite in a temporary
 * directory through an Autofac container. The tests also cover the settings rule for resending a
 * reset code and deep-link route normalisation, reached by reflection. Deep-link handling is
 * checked through a recorder of sent messages. The login view model's input checks run with its
 * services left unconstructed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using GarmeRia.Database.Relational;
using GarmeRia.Database.RelationalSqLite;
using GarmeRia.FileSystem.Common;
using GarmeRia.FileSystem.NetStandard;
using GarmeRia.InversionOfControl.AutoFac;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.Messaging.Common;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Package.AuthenticationPhone;
using GarmeRia.Package.Translator;
using QuaviVio.Core;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.ViewModels;
using Xunit;

namespace QuaviVio.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Points the app, public and bundled-resource directories at the same temporary directory.
        /// </summary>
        class FileSystem : FileSystemMobileNetStandardBase
        {
            private readonly string _dir;
            public FileSystem(string dir) { _dir = dir; }
            public override string GetAppDirectory() => _dir;
            public override string GetPublicDirectory() => _dir;
            public override string GetBundledResourceUri() => _dir;
            public override byte[] ReadBundledResource(string file) => File.ReadAllBytes(Path.Combine(_dir, file));
        }

        /// <summary>
        /// Keeps every sent message in order and ignores subscriptions, so no handler reacts to
        /// what the code under test sends.
        /// </summary>
        class Recorder : IMessagingService
        {
            public readonly List<MessageBase> Sent = new List<MessageBase>();
            public void Send<T>(T message, MessagingThread thread = MessagingThread.Current) where T : MessageBase => Sent.Add(message);
            public void Subscribe<T>(object subscriber, Action<IMessagingService, T> callback) where T : MessageBase { }
            public void Unsubscribe<T>(object subscriber) where T : MessageBase { }
        }

        /// <summary>
        /// Each call builds a new container. Two calls with one directory therefore reopen the same
        /// database file, which is what the persistence test relies on. Build must run before
        /// AppDatabase reads from the container.
        /// </summary>
        static AppDatabase OpenAppDatabase(string dir)
        {
            IInversionOfControl ioc = new InversionOfControlAutoFac();
            ioc.RegisterObject<IFileSystemMobile>(new FileSystem(dir), true);
            ioc.RegisterInterface<IDatabaseRelationalFactory, DatabaseFactoryMobileSqLiteAsync>(true);
            ioc.Build();
            return new AppDatabase(ioc);
        }

        [Fact]
        public void AppDatabaseKeepsValuesAndTheInstallIdAcrossOpenings()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            var first = OpenAppDatabase(dir);
            var installId = first.InstallId;
            first.PutString("FCMTokenId", "token-1");

            // A second opening of the same directory must return the install id and the value
            // stored by the first.
            var second = OpenAppDatabase(dir);
            Assert.Equal(installId, second.InstallId);
            Assert.Equal("token-1", second.GetString("FCMTokenId"));

            // OverrideInstallId replaces the kept id, and after ClearKey GetString gives null.
            second.OverrideInstallId("cordova-uuid");
            second.ClearKey("FCMTokenId");
            Assert.Equal("cordova-uuid", second.InstallId);
            Assert.Null(second.GetString("FCMTokenId"));
        }

        [Fact]
        public void ConfirmationCodeIsResentToTheSameNumberOnlyAfterAnHour()
        {
            var settings = Settings.CreateSettings(null, OpenAppDatabase(Directory.CreateTempSubdirectory().FullName));
            // A number that has never been sent to gets a resend.
            Assert.True(settings.ShouldResendReset("+15550001"));

            settings.UpdateResetSent("+15550001", DateTime.Now);
            Assert.False(settings.ShouldResendReset("+15550001"));
            Assert.True(settings.ShouldResendReset("+15550002"));

            // A send two hours ago is older than the hour, so a resend is allowed again. The send
            // just before it was not, and a different number was never blocked.
            settings.UpdateResetSent("+15550001", DateTime.Now.AddHours(-2));
            Assert.True(settings.ShouldResendReset("+15550001"));
        }

        static string Normalize(string route, IDictionary<string, string> options)
        {
            // The method is private, so it is reached by name. If it is renamed, GetMethod gives
            // null and Invoke throws NullReferenceException.
            var method = typeof(QuaviVioApp).GetMethod("NormalizeNavRoute", BindingFlags.NonPublic | BindingFlags.Static);
            return (string)method.Invoke(null, new object[] { route, options });
        }

        [Fact]
        public void DeepLinkRoutesAreNormalisedToKnownRoutes()
        {
            var options = new Dictionary<string, string>();
            // "survey/12/ups-7" maps to load_survey and writes 12 and ups-7 into the options under
            // the deep-link keys.
            Assert.Equal("load_survey", Normalize("survey/12/ups-7", options));
            Assert.Equal("12", options[QuaviVioApp.DEEP_LINK_POLL_ID]);
            Assert.Equal("ups-7", options[QuaviVioApp.DEEP_LINK_USERPOLL_STATE_ID]);

            Assert.Equal("settings", Normalize("update_profile", new Dictionary<string, string>()));
            Assert.Equal("settings", Normalize("help/faq", new Dictionary<string, string>()));
            Assert.Equal("survey", Normalize("surveyList/open", new Dictionary<string, string>()));
            // A route the app does not know falls back to "survey", as the survey list route does.
            Assert.Equal("survey", Normalize("no-such-route", new Dictionary<string, string>()));
        }

        [Fact]
        public void DeepLinkLoadSurveyOpensTasksWithItsPollAndUnknownRoutesFail()
        {
            var messaging = new Recorder();
            var info = new Dictionary<string, string> { [QuaviVioApp.DEEP_LINK_USERPOLL_STATE_ID] = "ups-7" };

            // The test expects exactly one LoadPageMessage for Tasks, with ForceRefresh set and
            // the user-poll state id passed through in ExtraData.
            Assert.True(QuaviVioApp.PocessDeepLink(messaging, "load_survey", info));
            var page = Assert.IsType<LoadPageMessage>(Assert.Single(messaging.Sent));
            Assert.Equal(PageView.Tasks, page.Page);
            Assert.True(page.ForceRefresh);
            Assert.Equal("ups-7", page.ExtraData[QuaviVioApp.DEEP_LINK_USERPOLL_STATE_ID]);

            // "home" returns false and sends nothing, so the recorder still holds the single
            // earlier message.
            Assert.False(QuaviVioApp.PocessDeepLink(messaging, "home", info));
            Assert.Single(messaging.Sent);
        }

        [Fact]
        public void LoginStartRejectsAnEmptyNumberThenAMissingCountryCode()
        {
            // GetUninitializedObject creates both services without running their constructors. The
            // test holds only while each check fails before either object is used.
            var vm = new LoginStartViewModel(new Recorder(),
                (AuthenticationMethodPhone)RuntimeHelpers.GetUninitializedObject(typeof(AuthenticationMethodPhone)),
                (QuaviVioService)RuntimeHelpers.GetUninitializedObject(typeof(QuaviVioService)))
            { ShowLogIn = true };

            vm.StartCommand.Execute(null);
            // The expected text goes through Translate just as the app's does, so the test does
            // not depend on which translations are loaded.
            Assert.Equal(Translate.GetTranslation("login.error_phonenumberempty", "Please enter a phone number.", null), vm.InlineError);

            vm.PhoneNumber = "5550001";
            vm.StartCommand.Execute(null);
            Assert.Equal(Translate.GetTranslation("login.error_selectcountrycode", "Please select a country code.", null), vm.InlineError);
            // IsBusy stays false when validation rejects the input.
            Assert.False(vm.IsBusy);
        }
    }
}
