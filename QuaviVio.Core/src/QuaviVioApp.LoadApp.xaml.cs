/*
 * Runs app startup as a chain of nine numbered steps. LoadApp picks the step, and each step method
 * sends an AppLoadStateMessage with a progress fraction, pauses, does its work, then starts
 * LoadApp with the next number on a pool thread through its nextStep callback. The steps in order
 * are: build the container, apply stored overrides and set up media and logging, load translations
 * and choose a language, migrate data left by the older app on Android, run database upgrades,
 * fetch IP and version data, refresh user data, then notify and finish. Because no step awaits the
 * next, awaiting LoadApp(1) completes once step 1 is done, not the whole chain. Steps share state
 * through the Ioc container, the static Translate and the QuaviVioService singleton.
 */
using System;
using System.Linq;
using GarmeRia.Core;
using Xamarin.Forms;
using GarmeRia.UI.PagesWithSubviews;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;
using QuaviVio.Core.UI.Pages;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.Package.Translator;
using QuaviVio.Core.UI.Messages;
using System.Collections.Generic;
using GarmeRia.FileSystem.Common;
using QuaviVio.Core.Models;
using GarmeRia.Mobile.Web.Models;
using GarmeRia.Network.Common.Network;
using GarmeRia.Network.Common;
using QuaviVio.Core.Services;
using GarmeRia.Package.Authentication;
using GarmeRia.Device.Services;
using GarmeRia.KeyValueStorage.Common;
using GarmeRia.Network.Common.Services;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Quavivio.ObneFen.Common;
using GarmeRia.Network.Common.Models;
using GarmeRia.Package.Survey;
using GarmeRia.DataTransfer;
using GarmeRia.NLog.SemaText;
using GarmeRia.NLog;
using GarmeRia.NewtonSoft;
using GarmeRia.Core.Services;
using GarmeRia.Device.Extensions;
using GarmeRia.Mobile.Web.Dom;
using static GarmeRia.Mobile.Web.GarmeRiaWeb;

namespace QuaviVio.Core
{
    public partial class QuaviVioApp : ApplicationPaged
    {
        /// <summary>
        /// Dispatches one step by number. Each callback captures the following number, so step n
        /// leads to n+1, and step 9 calls LoadingFinished with no callback, which ends the chain.
        /// Reported progress rises 0, 0.15, 0.25, 0.3, 0.35, 0.5, 0.75, 0.95, 1.0; steps 1 and 2
        /// both report AppLoadState.Start, steps 3 to 8 report InProgress and step 9 reports
        /// Finished. Any number outside 1 to 9, such as 0 or 10, is only logged as critical, and no
        /// further step starts.
        /// </summary>
        async Task LoadApp(int prformStep = 1)
        {
            Log.Info(string.Format("{0}() Step {1}", nameof(LoadApp), prformStep));
            switch (prformStep)
            {
                case 1:
                    // The first step must build the container, since every later step resolves its
                    // services from Ioc.
                    await LoadDynamicILoadItemsAsync(async () => await LoadApp(2),
                                                    new AppLoadStateMessage(AppLoadState.Start)
                                                    {
                                                        MessageKey = "dialog.loading_start",
                                                        MessageDefault = "",
                                                        Progress = 0
                                                    });
                    break;
                case 2:
                    await LoadMediaAndLogger(async () => await LoadApp(3),
                                             new AppLoadStateMessage(AppLoadState.Start)
                                             {
                                                 MessageKey = "dialog.loading_start",
                                                 MessageDefault = "",
                                                 Progress = 0.15,
                                             });
                    break;
                case 3:
                    await LoadAppLanguagesAsync(async () => await LoadApp(4),
                                                new AppLoadStateMessage(AppLoadState.InProgress)
                                                {
                                                    MessageKey = "dialog.loading_lang",
                                                    MessageDefault = "",
                                                    Progress = 0.25
                                                });
                    break;
                case 4:
                    await LoadUpgradeFromCordova(async () => await LoadApp(5),
                                                 new AppLoadStateMessage(AppLoadState.InProgress)
                                                 {
                                                     MessageKey = "dialog.quavivio_loading_appdata",
                                                     MessageDefault = "",
                                                     Progress = 0.3
                                                 });
                    break;
                case 5:
                    await DoPackageUpgrades(async () => await LoadApp(6),
                                             new AppLoadStateMessage(AppLoadState.InProgress)
                                             {
                                                 MessageKey = "dialog.quavivio_loading_appdata",
                                                 MessageDefault = "",
                                                 Progress = .35
                                             });
                    break;
                case 6:
                    await LoadApplicationData(async () => await LoadApp(7),
                                              new AppLoadStateMessage(AppLoadState.InProgress)
                                              {
                                                  MessageKey = "dialog.quavivio_loading_appdata",
                                                  MessageDefault = "",
                                                  Progress = 0.5
                                              });
                    break;
                case 7:
                    await LoadUserData(async () => await LoadApp(8),
                                              new AppLoadStateMessage(AppLoadState.InProgress)
                                              {
                                                  MessageKey = "dialog.quavivio_loading_appdata",
                                                  MessageDefault = "",
                                                  Progress = 0.75
                                              });
                    break;
                case 8:
                    await NotifyLoadComplete(async () => await LoadApp(9),
                                             new AppLoadStateMessage(AppLoadState.InProgress)
                                             {
                                                 MessageKey = "dialog.loading_finished",
                                                 MessageDefault = "",
                                                 Progress = 0.95
                                             });
                    break;
                case 9:
                    // LoadingFinished takes no next step, so the chain stops after this call.
                    await LoadingFinished(new AppLoadStateMessage(AppLoadState.Finished)
                    {
                        MessageKey = "dialog.loading_finished",
                        MessageDefault = "",
                        Progress = 1.0
                    });
                    break;
                default:
                    Log.Critical(string.Format("Unexpected Step {0}", prformStep));
                    break;
            }
        }

        /// <summary>
        /// Registers services with the container and builds it. Registration comes first, packages
        /// and UI load after all registrations, and Build runs last, so the later steps can resolve
        /// from Ioc.
        /// </summary>
        async Task LoadDynamicILoadItemsAsync(Action nextStep, AppLoadStateMessage stepMessage)
        {
            // Because the method is async, this exception faults the returned task instead of
            // throwing at the call site, and LoadApp awaits that task. The same check opens every
            // step method.
            if (nextStep == null)
                throw new ArgumentNullException(nameof(nextStep));

            if (stepMessage != null)
            {
                _messagingService.Send(stepMessage);
                // Every step that sends its message pauses for DELAY_SENDING_MSG_MS right after
                // sending it, before doing any work.
                await Task.Delay(DELAY_SENDING_MSG_MS);
            }

            _quaviVioLoadApp.RegisterLibraries(Ioc); //Always first

            // A null _loadItems is skipped, so only the registrations made by _quaviVioLoadApp
            // apply.
            if (_loadItems != null)
            {
                foreach (ILoad li in _loadItems)
                    li.RegisterLibraries(Ioc);
            }

            _quaviVioLoadApp.LoadPackages(Ioc);
            _quaviVioLoadApp.LoadUi(Ioc);

            Ioc.Build();

            // The next step is started on a pool thread and not awaited, so this method returns
            // before the next step runs. An exception thrown by a later step does not reach this
            // method's task.
            Task.Run(nextStep);
        }

        /// <summary>
        /// Applies stored overrides, initialises media and installs the logger. Every service here
        /// is fetched with TryGet, and a missing one is skipped, so this step does not require any
        /// of them to be registered.
        /// </summary>
        async Task LoadMediaAndLogger(Action nextStep, AppLoadStateMessage stepMessage)
        {
            if (nextStep == null)
                throw new ArgumentNullException(nameof(nextStep));

            if (stepMessage != null)
            {
                _messagingService.Send(stepMessage); //Do Async Not Needed
                await Task.Delay(DELAY_SENDING_MSG_MS);
            }

            var kvsPrefs = Ioc.TryGet(typeof(IKeyValueStorage)) as IKeyValueStorage;
            if (kvsPrefs != null)
            {
                try
                {
                    // Overrides are stored as JSON under the key "AppOverrides". A missing or
                    // empty value leaves the configuration as it is. Any exception inside this
                    // try, including a parse failure, is logged as critical and startup goes on,
                    // keeping whatever was applied before the failure.
                    var overrides = kvsPrefs.GetString("AppOverrides");
                    if (!string.IsNullOrEmpty(overrides))
                    {
                        var appOverrides = JsonSerializer.Deserialize<AppOverrides>(overrides);
                        // The version is set before the logger's app info is built below, so the
                        // logs report the overridden version. UpdateVersionInfoData also sends
                        // AppConfig.Version in step 6.
                        if (appOverrides.AppVersion.HasValue)
                            AppConfig.Version = appOverrides.AppVersion.Value;

                        if (!string.IsNullOrWhiteSpace(appOverrides.Endpoint))
                        {
                            var settingOverride = Ioc.TryGet(typeof(Settings)) as Settings;
                            // The endpoint override is written only when a Settings object is
                            // registered. Otherwise an error is logged and the endpoint is left
                            // unchanged.
                            if (settingOverride != null)
                                settingOverride.ApiEndpoint = appOverrides.Endpoint;
                            else
                                Log.Error("Unable get the Settings object and override the api endpoint");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Critical("Error loading overrides", ex);
                }
            }

            //Init Media
            var media = Ioc.TryGet(typeof(IMediaService)) as IMediaService;
            // Media is initialised, and awaited, before the logger is configured.
            if (media != null)
                await media.Init();

            //Configure logger
            List<ILogger> loggers = new List<ILogger>();

            //NLogger
            LoggerNLog nLogger = Ioc.TryGet(typeof(LoggerNLog)) as LoggerNLog;
            // When LoggerNLog is registered, a SemaTextData is attached to it. It carries the
            // install id, device details and app name and version, each added only when its source
            // service exists, except the app info, which is always added.
            if (nLogger != null)
            {
                //Add Special Log Data
                SemaTextData semaData = new SemaTextData();
                nLogger.LogData = semaData;

                //Get info from database
                AppDatabase db = Ioc.TryGet(typeof(AppDatabase)) as AppDatabase;
                if (db != null)
                {
                    // The install id is read once at this point. The migration in step 4 may call
                    // OverrideInstallId later, and that call does not run this code again.
                    semaData.AddExtraData("InstallId", db.InstallId);
                }

                //Add Device Info to Logger
                IDeviceInfo deviceInfo = Ioc.TryGet(typeof(IDeviceInfo)) as IDeviceInfo;
                if (deviceInfo != null)
                {
                    semaData.Device = new SemaTextDeviceInfo()
                    {
                        OS = deviceInfo.Os,
                        Version = deviceInfo.OsVersion,
                        Manufacturer = deviceInfo.Manufacturer,
                        Model = deviceInfo.Model

                    };
                }

                //Add App Info to Logger
                semaData.App = new SemaTextAppInfo()
                {
                    App = "QuaviVio",
                    Version = AppConfig.Version.ToString()
                };

                loggers.Add(nLogger);
            }

            // Exactly one collected logger is installed directly, and more than one are wrapped in
            // a LoggerMultiLog. With none, for example when LoggerNLog is not registered, Log
            // keeps its current logger.
            if (loggers.Count == 1)
            {
                Log.SetLogger(loggers[0]);
            }
            else if (loggers.Count > 0)
            {
                // Unlike the lookups above, this uses Ioc.Get and not TryGet.
                var ml = Ioc.Get<LoggerMultiLog>();
                foreach (var logger in loggers)
                {
                    ml.Add(logger);
                }
                Log.SetLogger(ml);
            }

            Task.Run(nextStep);
        }

        /// <summary>
        /// Loads the translations and sets the app language from the device language. It also
        /// installs the translator on the static Translate, which step 4's callbacks use.
        /// </summary>
        async Task LoadAppLanguagesAsync(Action nextStep, AppLoadStateMessage stepMessage)
        {
            if (nextStep == null)
                throw new ArgumentNullException(nameof(nextStep));

            if (stepMessage != null)
            {
                _messagingService.Send(stepMessage);
                await Task.Delay(DELAY_SENDING_MSG_MS);
            }

            var settings = Ioc.Get<Settings>();

            var deviceInfo = Ioc.Get<IDeviceInfo>();
            var translator = Ioc.Get<ITranslator>();

            // Embedded translation files are loaded only when the translator is a
            // TranslatorFileSystem. languages.json lists the languages, and each culture's file is
            // named from it. For culture "fr", the resource is
            // "QuaviVio.Core.Resources.Embeded.Languages.resources-fr.json".
            GarmeRia.Package.TranslatorFileSystem.TranslatorFileSystem translatorFileSystem = translator as GarmeRia.Package.TranslatorFileSystem.TranslatorFileSystem;
            if (translatorFileSystem != null)
            {
                string response = System.Text.Encoding.UTF8.GetString(await Ioc.Get<IFileSystemMobile>().ReadEmbededResourceAsync("QuaviVio.Core.Resources.Embeded.Languages.languages.json"));
                List<Language> languages = JsonSerializer.Deserialize<List<Language>>(response);

                foreach (Language lang in languages)
                {
                    string resourceValue = "QuaviVio.Core.Resources.Embeded.Languages.resources-" + lang.Culture + ".json";
                    translatorFileSystem.LoadTranslationEmbededResource(lang.Culture, lang.FullName, lang.FlowDirection, resourceValue);
                }
            }

            //Load Translation for App
            string deviceLang = deviceInfo.Language;
            // The stripped form is the text before the first hyphen. For example, "pt-BR" gives
            // "pt", while "de" has no hyphen and leaves this null.
            string deviceLangStripped = null;
            if (deviceLang.Contains("-"))
            {
                deviceLangStripped = deviceLang.Substring(0, deviceLang.IndexOf("-")).Trim();
            }
            Log.Info("Device Lang: " + deviceLang);
            Log.Info("Device Lang Stripped: " + deviceLangStripped);

            // The language is chosen in this order: the exact device culture, then the stripped
            // one, then "en". With "pt-BR" unsupported and "pt" supported, "pt" is set; with "de"
            // unsupported, "en" is set. string.Equals is ordinal and case-sensitive, so "en-us"
            // does not match "en-US". After this choice, SetTranslator assigns the translator to
            // Translate.
            var langs = translator.GetSupportedLanguages();
            if (langs.Any(l => l.Culture.Equals(deviceLang)))
            {
                await translator.SetLanguageAsync(deviceLang);
            }
            else if (!string.IsNullOrEmpty(deviceLangStripped) &&
                langs.Any(l => l.Culture.Equals(deviceLangStripped)))
            {
                await translator.SetLanguageAsync(deviceLangStripped);
            }
            else
            {
                await translator.SetLanguageAsync("en");
            }

            //Assign Translate to Translator
            Translate.SetTranslator(translator);

            Task.Run(nextStep);
        }

        /// <summary>
        /// Runs the database updates as step 5. Unlike the other steps, it logs before sending its
        /// message.
        /// </summary>
        async Task DoPackageUpgrades(Action nextStep, AppLoadStateMessage stepMessage)
        {
            if (nextStep == null)
                throw new ArgumentNullException(nameof(nextStep));

            Log.Info("Performing Package Upgrades");
            if (stepMessage != null)
            {
                _messagingService.Send(stepMessage);
                await Task.Delay(DELAY_SENDING_MSG_MS);
            }

            // The update is awaited, so step 6 starts only after it has completed.
            await UpdateDatabases.DoUpdateAsync();
            Task.Run(nextStep);
        }

        /// <summary>
        /// Step 4. When no upgrade is detected, the chain moves straight on and this step's message
        /// is never sent. When one is detected, the next step is wrapped in cleanUp, so the old
        /// data is removed before step 5 starts.
        /// </summary>
        async Task LoadUpgradeFromCordova(Action nextStep, AppLoadStateMessage stepMessage)
        {
            if (nextStep == null)
                throw new ArgumentNullException(nameof(nextStep));

            var shouldUpgrade = ShouldDoCordovaUpgrade();
            if (shouldUpgrade)
            {
                Log.Info("Application upgraded from Cordova");

                if (stepMessage != null)
                {
                    _messagingService.Send(stepMessage);
                    await Task.Delay(DELAY_SENDING_MSG_MS);
                }

                // cleanUp calls the page's clean-up script and deletes the old files, pauses 250
                // ms, then starts the next step. It runs once user data retrieval has ended,
                // whether that ended in success or failure.
                Action cleanUp = async () => {
                    CleanUpCordovaData();
                    await Task.Delay(250);
                    Task.Run(nextStep);
                };

                // User data is retrieved only when no one is logged in. Otherwise the clean-up
                // runs at once without retrieval.
                var currentlyLoggedIn = Ioc.Get<Authentication>().IsLoggedIn;
                if (!currentlyLoggedIn)
                {
                    await RetrieveCordovaUserDataAsync(cleanUp); //Cookie info will be sent this way
                }
                else 
                {
                    Log.Error("Detected Cordova Upgrade AND already logged in.  This should not be possible");
                    Task.Run(cleanUp);
                }
            }
            else
            {
                Log.Info("Application NOT upgraded from Cordova");
                Task.Run(nextStep);
            }
        }

        /// <summary>
        /// Returns true only on Android, and only when the app directory holds a file ending in
        /// "_firebase_activate.json", "_firebase_fetch.json" or "_fireperf_activate.json". On every
        /// other platform it returns false. Every file name found is logged. The three branches all
        /// give the same result, so matching any one suffix is enough.
        /// </summary>
        bool ShouldDoCordovaUpgrade()
        { 
            var shouldDo = false;

            if (global::Xamarin.Forms.Device.RuntimePlatform == global::Xamarin.Forms.Device.Android)
            {
                //Search For old Firebase Config Data Files
                var fileSystem = Ioc.Get<IFileSystemMobile>();
                var appDirectory = fileSystem.GetAppDirectory();

                var files = fileSystem.GetFolderFiles(appDirectory).ToList();
                files.ForEach(f => Log.Info(f));

                if (files.Any(f => f.EndsWith("_firebase_activate.json")))
                {
                    shouldDo = true;
                }
                else if (files.Any(f => f.EndsWith("_firebase_fetch.json")))
                {
                    shouldDo = true;
                }
                else if (files.Any(f => f.EndsWith("_fireperf_activate.json")))
                {
                    shouldDo = true;
                }
            }

            return shouldDo;
        }

        /// <summary>
        /// Loads an embedded HTML template into the splash page's hidden web view and wires up a
        /// JavaScript bridge. When the page has loaded, getUserData is called, and its result
        /// arrives in the ReceiveUserData or UserDataFailure callback, each of which then starts
        /// nextStep. The method returns as soon as loading begins, so nextStep normally runs later
        /// from a callback.
        /// </summary>
        async Task RetrieveCordovaUserDataAsync(Action nextStep)
        {
            bool success = false;

            if (nextStep == null)
            {               
                await Task.Delay(0);
                throw new ArgumentNullException(nameof(nextStep));
            }

            try
            {                
                if (MainPage is SplashPage splash)
                {
                    var body = splash.Body;
                    if (body is UI.Subviews.LoadingApplication loadingApplication)
                    {
                        var auth = Ioc.Get<Authentication>();

                        var jsb = new JavaScriptBridge();
                        jsb.AddJavaScriptCallback(new JavaScriptCallback()
                        {
                            JavaScriptMethod = "LogError",
                            CallbackAction = (error) =>
                            {
                                Log.Error($"Cordova: {error}");
                            }
                        });
                        jsb.AddJavaScriptCallback(new JavaScriptCallback()
                        {
                            JavaScriptMethod = "ReceiveUserData",
                            CallbackAction = (userDataString) =>
                            {
                                Log.Info("ReceiveUserData");
                                try
                                {
                                    // The data is expected to be a JSON array, and only its first
                                    // element is used. A null or empty list leaves authentication
                                    // unchanged.
                                    var userDataList = JsonSerializer.Deserialize<List<UserInfoCordova>>(userDataString);

                                    if (userDataList != null && userDataList.Any()) //should only ever be one
                                    {
                                        var userData = userDataList.First();

                                        // The token and user id are set only when AuthKey is
                                        // non-empty, and the language is applied only in that
                                        // case. The language task is not awaited, so the callback
                                        // goes on at once.
                                        if (!string.IsNullOrEmpty(userData.AuthKey))
                                        {
                                            auth.SetToken(userData.AuthKey);
                                            auth.SetUserId(userData.UserId);

                                            if (!string.IsNullOrEmpty(userData.Language))
                                            {
                                                Translate.SetLanguageAsync(userData.Language);
                                            }
                                        }

                                        // A non-string "device-uuid" value leaves the install id
                                        // unchanged. A null Demographics throws here, and the
                                        // catch below logs it after the token has already been
                                        // set.
                                        if (userData.Demographics.ContainsKey("device-uuid"))
                                        {
                                            var installId = userData.Demographics["device-uuid"] as string;
                                            if (installId != null)
                                                Ioc.Get<AppDatabase>().OverrideInstallId(installId);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Error($"Issue getting user info", ex);
                                }

                                // nextStep runs after parsing, whether parsing succeeded or
                                // failed. Each completion path (received, failed, or page load
                                // failed) starts nextStep once.
                                Task.Run(nextStep);
                            }
                        });
                        jsb.AddJavaScriptCallback(new JavaScriptCallback()
                        {
                            JavaScriptMethod = "UserDataFailure",
                            CallbackAction = (error) =>
                            {
                                Log.Error($"Error receiving UserData: {error}");
                                Task.Run(nextStep);
                            }
                        });
                        loadingApplication.HiddenWebView.JavaScriptBridge = jsb;

                        //Waiting for Js is not ready until  WebEventsBridge OnLoadingFinished fires
                        var web = new WebEventsBridge()
                        {
                            OnLoadingFinished = (succes, uri, msg) =>
                            {
                                Log.Info("Web Page Loaded");
                                // If the page fails to load, the chain continues without any user
                                // data.
                                if (!succes)
                                {
                                    Log.Critical("Issue starting the app. Success is false");
                                    Task.Run(nextStep);
                                }
                                else
                                {
                                    Log.Warning("Waiting to call JavaScript");
                                    // getUserData is called off the UI thread after a 250 ms
                                    // pause. The script passes its result as JSON to
                                    // ReceiveUserData, or its error to UserDataFailure, which are
                                    // the two callbacks registered above.
                                    ThreadHelper.RunOffUiThread(async () =>
                                    {
                                        await Task.Delay(250);
                                        Log.Info("Cordova: Call getUserData");
                                        loadingApplication.HiddenWebView.CallJavaScript(
                                            "getUserData(function(data) { ReceiveUserData(JSON.stringify(data)); }, function(error){ UserDataFailure(JSON.stringify(error)); });"
                                        );
                                    });
                                }
                            }
                        };
                        loadingApplication.HiddenWebView.WebEventsBridge = web;

                        // The page's base URI is "www/index.html" resolved through WebOsHelper.
                        // Its body is the embedded cordova-retriever.html template, and its header
                        // declares UTF-8.
                        var dom = new DomHtml()
                        {
                            BaseUri = WebOsHelper.GetOsResourcePath("www/index.html")
                        };
                        dom.Header.Add(new Meta()
                        {
                            Attrs = { { "charset", "UTF-8" } }
                        });
                        dom.Body.Add(new RawFile() { InputSource = FileInputSource.EmbededResource, Path = "QuaviVio.Core.Resources.Embeded.Templates.cordova-retriever.html" });

                        loadingApplication.HiddenWebView.LoadDom(dom);
                        // success becomes true only once LoadDom has been called. A wrong main
                        // page, a wrong body or an exception leaves it false, and then the check
                        // below starts nextStep directly so the chain still continues.
                        success = true;
                    }
                    else
                    {
                        Log.Critical("SplashPage.Body is not LoadingApplication");
                    }
                }
                else
                {
                    Log.Critical("MainPage is NOT SplashPage");
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception happened during RetrieveCordovaUserDataAsync", ex);
            }

            if (!success)
            {
                Task.Run(nextStep);
            }
        }

        /// <summary>
        /// Calls the page's cleanUpCordova script, then deletes the old files. Each part has its
        /// own try, so a failure in the script call does not stop the file deletion.
        /// </summary>
        void CleanUpCordovaData()
        {
            try
            {
                if (MainPage is SplashPage splash)
                {
                    var body = splash.Body;
                    if (body is UI.Subviews.LoadingApplication loadingApplication)
                    {
                        //Javascript Calls
                        loadingApplication?.HiddenWebView?.CallJavaScript("cleanUpCordova()");
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception trying to clean data from inside the html", ex);
            }

            //Delete Files
            try
            {
                var fileSystem = Ioc.Get<IFileSystemMobile>();
                var appDir = fileSystem.GetAppDirectory();
                var files = fileSystem.GetFolderFiles(appDir);

                List<string> filesToDelete = new List<string>();
                filesToDelete.AddRange(files.Where(f => f.EndsWith("_firebase_activate.json")));
                filesToDelete.AddRange(files.Where(f => f.EndsWith("_firebase_fetch.json")));
                // These are the same three suffixes ShouldDoCordovaUpgrade checks, so once the
                // files are deleted, later launches detect no upgrade.
                filesToDelete.AddRange(files.Where(f => f.EndsWith("_fireperf_activate.json")));

                filesToDelete.ForEach(f => fileSystem.FileDelete(appDir, f));
            }
            catch (Exception ex)
            {
                Log.Error("Crash deleting Cordova files from the Xam app", ex);
            }
        }

        /// <summary>
        /// Step 6. UpdateApplicationData catches and logs its own request failures, so the chain
        /// goes on even when the requests fail.
        /// </summary>
        async Task LoadApplicationData(Action nextStep, AppLoadStateMessage stepMessage)
        {
            if (nextStep == null)
                throw new ArgumentNullException(nameof(nextStep));

            if (stepMessage != null)
            {
                _messagingService.Send(stepMessage);
                await Task.Delay(DELAY_SENDING_MSG_MS);
            }

            await UpdateApplicationData();

            Task.Run(nextStep);
        }

        /// <summary>
        /// Being public, this method can also be called outside the startup chain.
        /// </summary>
        public async Task UpdateApplicationData()
        {
            // Both requests start before either is awaited, so they run at the same time. WhenAll
            // waits for both; a failure is logged, and the data it would have updated stays as it was.
            var updateIpTask = UpdateIpData();
            var updateVerionCheckTask = UpdateVersionInfoData();

            try
            {
                // When both requests fail, the await rethrows only the first inner exception, so
                // only one error is logged.
                await Task.WhenAll(updateIpTask, updateVerionCheckTask);
            }
            catch (Exception ex)
            {
                Log.Error("Error updating the application data", ex);
            }
        }

        /// <summary>
        /// Replaces the IpData of the QuaviVioService singleton with the result of a RequestIpData
        /// built from the network settings' AuthProvider.
        /// </summary>
        async Task UpdateIpData()
        {
            //Get Quavivio Service Singleton
            var quavivio = Ioc.Get<QuaviVioService>();

            //Force Update IP Data
            var restService = Ioc.Get<IRestService>();
            var settings = Ioc.Get<INetworkSettings>();
            var requestIpData = new RequestIpData(settings.AuthProvider);
            quavivio.IpData = await requestIpData.DoRequestAsync(restService);
        }

        async Task UpdateVersionInfoData()
        {
            var deviceInfo = Ioc.Get<IDeviceInfo>();
            var translator = Ioc.Get<ITranslator>();

            var quavivio = Ioc.Get<QuaviVioService>();
            var restService = Ioc.Get<IRestService>();
            var settings = Ioc.Get<INetworkSettings>();
            var authSettings = Ioc.Get<GarmeRia.Package.Authentication.IAuthenticationSettings>();

            // Sends the app id "quavivio", AppConfig.Version (which may have been overridden in
            // step 2), the culture loaded in step 3, the device platform and the user id. The user
            // id is null when UserInfo is null.
            var request = new RequestVersionCheck(
                    "quavivio"
                    , AppConfig.Version
                    , translator.GetLoadedCulture()
                    , deviceInfo.Platform
                    , (string)quavivio.UserInfo?.UserId
                );

            // The response replaces VersionCheck on the singleton, and the request uses the
            // network settings' ApiEndpoint and AuthProvider.
            quavivio.VersionCheck = await request.DoRequestAsync(
                restService,
                settings.ApiEndpoint,
                settings.AuthProvider
            );
        }

        /// <summary>
        /// Step 7. Only for a logged-in user does it send its message, refresh the user data and
        /// run OpenQuotaForegroundUpdate. Otherwise it goes straight to step 8 without a message.
        /// </summary>
        async Task LoadUserData(Action nextStep, AppLoadStateMessage stepMessage)
        {
            if (nextStep == null)
                throw new ArgumentNullException(nameof(nextStep));

            var authentication = Ioc.Get<Authentication>();
            if (authentication.IsLoggedIn)
            {
                if (stepMessage != null)
                {
                    _messagingService.Send(stepMessage);
                    await Task.Delay(DELAY_SENDING_MSG_MS);
                }

                await UpdateUserDataAsync(true);

                await OpenQuotaForegroundUpdate();
            }

            Task.Run(nextStep);
        }
    }
}
