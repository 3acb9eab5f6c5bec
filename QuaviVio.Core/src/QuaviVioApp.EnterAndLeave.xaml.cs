/*
 * Handles the end of app startup, syncing user data, switching between the task and login pages,
 * and the update prompt. When loading completes, NotifyLoadComplete runs the load-complete hooks
 * and starts the next step on a pool thread. LoadingFinished marks loading done and sends the
 * Enter action, and EnterApplication then picks TasksPage or LoginPage by login state.
 * LogoutOfApplication does the reverse. UpdateUserDataAsync refreshes the user record, merges
 * token, version and device keys into its demographics, and sends it back only when something
 * changed. It also sets the logger context and the UI language.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.InversionOfControl.AutoFac;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Network;
using GarmeRia.NLog;
using GarmeRia.NLog.SemaText;
using GarmeRia.Package.Authentication;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews;
using GarmeRia.UI.PagesWithSubviews.Controllers;
using GarmeRia.UI.PagesWithSubviews.Pages;
using AppActionMessage = QuaviVio.Core.UI.Messages.AppActionMessage;
using AppLoadStateMessage = QuaviVio.Core.UI.Messages.AppLoadStateMessage;

namespace QuaviVio.Core
{
	public partial class QuaviVioApp : ApplicationPaged
	{
		/// <summary>
		/// Container owned by this app instance; every Get and TryGet in this class resolves from
		/// it.
		/// </summary>
		public IInversionOfControl Ioc { get; } = new InversionOfControlAutoFac();
		/// <summary>
		/// Taken from QuaviVioLoadApp when the field is initialized, so it exists before the
		/// constructor body runs.
		/// </summary>
		private IMessagingService _messagingService = QuaviVioLoadApp.GetMessagingService();

		public QuaviVioApp(ILoad[] loadItems)
		{
			InitializeComponent();

			// The XAML markup is loaded before the load items are passed on for initialization.
			InitializeApplication(loadItems);
		}

		/// <summary>
		/// A failed refresh is only logged, and the method goes on with whatever UserInfo the
		/// service holds. It stops there if that is null. updateLanguage forces the language to be
		/// reapplied; otherwise the language is applied only when the translator is not ready.
		/// </summary>
		public async Task UpdateUserDataAsync(bool updateLanguage)
		{
			var quaviVioService = Ioc.Get<QuaviVioService>();

			var response = await quaviVioService.UpdateUserDataAsync();
			if (!response.IsSuccess())
				Log.Error($"{nameof(UpdateUserDataAsync)} failure. HttpCode: {response.HttpCode}", response.NetworkEx);

			var userInfo = quaviVioService.UserInfo;
			if (userInfo != null)
			{
				var sendServerUserInfoUpdate = false;

				// The message token is merged only when one has been stored under this key.
				var tokenId = Ioc.Get<AppDatabase>().GetString("FCMTokenId");
				var deviceInfo = Ioc.Get<IDeviceInfo>();
				if (!string.IsNullOrEmpty(tokenId))
				{
					if (UpdateUserFirebaseMessageToken(tokenId, userInfo, deviceInfo))
						sendServerUserInfoUpdate = true;
				}

				var packageInfo = Ioc.Get<IPackageInfo>();
				// UpdateKey's result is treated as "value changed", so any true sets the flag for
				// the push below.
				if (DemographicKeys.UpdateKey(userInfo, "GPAppVersion", AppConfig.Version.ToString()))
					sendServerUserInfoUpdate = true;

				// The flag is passed in and returned, so a true set by earlier steps survives.
				sendServerUserInfoUpdate = UpdateDeviceDemograhicData(userInfo, sendServerUserInfoUpdate, deviceInfo);

				// The user info is sent to the server only when at least one key changed, so
				// unchanged data is not resent.
				if (sendServerUserInfoUpdate)
					quaviVioService.SetUserInfo(userInfo, true);

				// TryGet lets this step be skipped when no NLog logger is registered.
				var logger = Ioc.TryGet(typeof(LoggerNLog)) as LoggerNLog;
				if (logger != null)
				{
					logger.LogData = new SemaTextData
					{
						App = new SemaTextAppInfo
						{
							App = "QuaviVio",
							Debug = AppConfig.Debug,
							Version = AppConfig.Version.ToString()
						},
						Device = new SemaTextDeviceInfo
						{
							Manufacturer = deviceInfo.Manufacturer,
							Model = deviceInfo.Model,
							OS = deviceInfo.Os,
							Version = deviceInfo.OsVersion
						},
						User = new SemaTextUserInfo()
						{
							UserId = userInfo.UserId
						}
					};
				}

				var translator = Ioc.Get<ITranslator>();
				if (updateLanguage || !translator.IsReady())
				{
					// The stored preferred language wins. If that key exists but its culture is
					// not supported, nothing is set and the device language is not tried.
					if(userInfo.Demographics != null && userInfo.Demographics.ContainsKey("AppPreferredLanguage"))
					{
						var userLanguage = userInfo.Demographics["AppPreferredLanguage"];
						var language = translator.GetSupportedLanguages().FirstOrDefault(x => x.Culture == userLanguage);

						if (language != null)
						{
							await translator.SetLanguageAsync(language.Culture);
						}
					}
					else
					{
						var deviceLanguage = deviceInfo.Language;
						if (!string.IsNullOrEmpty(deviceLanguage))
						{
							 // An exact match or the part before the first hyphen is accepted: for
							 // device "pt-BR", a culture "pt-BR" or "pt" matches.
							 var language = translator.GetSupportedLanguages().FirstOrDefault(x => x.Culture == deviceLanguage || x.Culture == deviceLanguage.Split('-')[0].Trim() );
							 if (language != null)
							 {
								 await translator.SetLanguageAsync(language.Culture);
							 }
						}
					}
				}
			}
		}

		/// <summary>
		/// Each non-empty device value is written under its own key; empty values are skipped, so
		/// existing keys are never cleared. If only the time zone differs, the method returns true
		/// even when false was passed in.
		/// </summary>
		private static bool UpdateDeviceDemograhicData(UserInfo userInfo, bool sendServerUserInfoUpdate, IDeviceInfo deviceInfo)
		{
			var deviceId = deviceInfo.Uuid;
			if (!string.IsNullOrEmpty(deviceId))
			{
				if (DemographicKeys.UpdateKey(userInfo, "device-uuid", deviceId))
					sendServerUserInfoUpdate = true;
			}

			var deviceType = deviceInfo.Platform;
			if (!string.IsNullOrEmpty(deviceType))
			{
				if (DemographicKeys.UpdateKey(userInfo, "device-platform", deviceType))
					sendServerUserInfoUpdate = true;
			}

			var model = deviceInfo.Model;
			if (!string.IsNullOrEmpty(model))
			{
				if (DemographicKeys.UpdateKey(userInfo, "device-model", model))
					sendServerUserInfoUpdate = true;
			}

			var timeZone = deviceInfo.TimeZoneId;
			if (!string.IsNullOrEmpty(timeZone))
			{
				if (DemographicKeys.UpdateKey(userInfo, "device-timezone", timeZone))
					sendServerUserInfoUpdate = true;
			}

			var serial = deviceInfo.Serial;
			if (!string.IsNullOrEmpty(serial))
			{
				if (DemographicKeys.UpdateKey(userInfo, "device-serial", serial))
					sendServerUserInfoUpdate = true;
			}

			var manufacturer = deviceInfo.Manufacturer;
			if (!string.IsNullOrEmpty(manufacturer))
			{
				if (DemographicKeys.UpdateKey(userInfo, "device-manufacturer", manufacturer))
					sendServerUserInfoUpdate = true;
			}

			var osVersion = deviceInfo.OsVersion;
			if (!string.IsNullOrEmpty(osVersion))
			{
				if (DemographicKeys.UpdateKey(userInfo, "device-version", osVersion))
					sendServerUserInfoUpdate = true;
			}

			return sendServerUserInfoUpdate;
		}

		/// <summary>
		/// nextStep is required. The optional step message is sent and followed by a delay, so
		/// receivers get it before the load-complete hooks run: first the main loader's hook, then
		/// each load item in order.
		/// </summary>
		private async Task NotifyLoadComplete(Action nextStep, AppLoadStateMessage stepMessage)
		{
			if (nextStep == null)
				throw new ArgumentNullException(nameof(nextStep));

			if (stepMessage != null)
			{
				_messagingService.Send(stepMessage);
				await Task.Delay(DELAY_SENDING_MSG_MS);
			}

			// Task.Run below is not awaited, so the returned task can finish before nextStep does.
			_quaviVioLoadApp.LoadComplete(Ioc);

			if (_loadItems != null)
			{
				foreach (var item in _loadItems)
				{
					item.LoadComplete(Ioc);
				}
			}

			// The next step runs on a pool thread, so it must marshal its own UI work.
			Task.Run(nextStep);
		}

		private async Task LoadingFinished(AppLoadStateMessage stepMessage)
		{
			// Loading is marked done and the loading task and cancellation source are released
			// before any message goes out, so receivers of Enter already see a finished load.
			_loaded = true;
			_loadingTask = null;
			_cancellationSource = null;

			if (stepMessage != null)
			{
				_messagingService.Send(stepMessage);
				await Task.Delay(DELAY_SENDING_MSG_MS);
			}

			_messagingService.Send(new AppActionMessage(AppAction.Enter));
		}

		private void EnterApplication()
		{
			Tracker.TrackEvent("SessionBegin_Success", null);

			var auth = Ioc.Get<Authentication>();

			// IsLoggedIn is read inside the UI-thread callback, so the state at that moment
			// decides the page.
			ThreadHelper.RunOnUiThread(() =>
				{
					if (auth.IsLoggedIn)
					{
						var taskPageController = Ioc.Get<TaskPageController>();
						// Set before LoadPage so the flag is in place when the controller's OnLoad
						// runs.
						taskPageController.ShouldShowUpdatePrompt = true;

						MainPage = LoadPage(new TasksPage { BindingContext = taskPageController });

						// The current controller is kept so logout can check and set its IsBusy
						// flag.
						_pageController = taskPageController;
					}
					else
					{
						var loginController = Ioc.Get<LoginPageController>();
						loginController.CheckUpdatePrompt = true;

						MainPage = LoadPage(new LoginPage { BindingContext = loginController });

						_pageController = loginController;
					}
				});
		}

		private void LogoutOfApplication()
		{
			// A second logout request is ignored while the current controller is busy.
			if (_pageController?.IsBusy == true)
				return;

			try
			{
				if (_pageController != null)
					_pageController.IsBusy = true;

				ThreadHelper.RunOffUiThread(async () =>
					{										
						var quaviVioService = Ioc.Get<QuaviVioService>();
						var dataQueue = Ioc.Get<DataQueue>();

						// The queue worker stops only after the server logout has completed.
						await quaviVioService.LogoutOfUserAsync();

						dataQueue.StopQueueWorker();

						ThreadHelper.RunOnUiThread(() =>
							{
								// The old page's controller gets OnUnload before the page is
								// replaced.
								if (MainPage is PageBase pageBase)
									UnloadPage(pageBase);

								var loginController = Ioc.Get<LoginPageController>();
								loginController.CheckUpdatePrompt = true;

								MainPage = LoadPage(new LoginPage { BindingContext = loginController });

								_pageController = loginController;
							});

						// Task data is cleared so the next user does not see the previous user's
						// tasks.
						Ioc.Get<TaskPageController>().ClearData();

						if (_pageController != null)
							_pageController.IsBusy = false;
					});
			}
			catch (Exception ex)
			{
				if (_pageController != null)
					_pageController.IsBusy = true;

				Log.Critical("Exception during exiting the application.", ex);
			}
		}

		private Page LoadPage(PageBase page)
		{
			// OnLoad is called only when the binding context is a PageBaseController; the same
			// page object is returned.
			if (page.BindingContext is PageBaseController pageBaseController)
				pageBaseController.OnLoad();

			return page;
		}

		private void UnloadPage(PageBase page)
		{
			// Mirrors LoadPage: only a PageBaseController binding context gets OnUnload.
			if (page.BindingContext is PageBaseController pageBaseController)
				pageBaseController.OnUnload();
		}

		/// <summary>
		/// Does nothing when no version check result is stored or its type is None. Optional lets
		/// the user decline; Forced and Critical offer only the update button and differ only in
		/// dialog style.
		/// </summary>
		public static void ShowAppUpgrade(PageBase pageBase, QuaviVioService quaviVioService, Action closeAction = null)
		{
			var versionCheck = quaviVioService.VersionCheck;
			if (versionCheck == null)
				return;
			
			switch (versionCheck.UpdateType)
			{
				case UpdateType.None:
					break;
				case UpdateType.Optional:
					// The server's message is shown when present; otherwise the translated text is
					// shown, with the English fallback. The last argument names the dialog style.
					pageBase.ShowDialogChoose(Translate.GetTranslation("common.update_available", "New Update Available"), versionCheck?.Message ?? Translate.GetTranslation("common.update_optional_msg", "Please update to the new version to continue receiving surveys. Thanks for being part of the QuaviVio community!"), Translate.GetTranslation("dialog.no_thanks", "No, Thanks"), 
						() =>
						{
							closeAction?.Invoke();
						}, Translate.GetTranslation("common.update", "Update"), async () =>
						{
							await GoToStoreAction(pageBase, quaviVioService);
						}, null, "GeoDialogInfoChoose");
					break;
				case UpdateType.Forced:
					pageBase.ShowDialogAccept(Translate.GetTranslation("common.update_available", "New Update Available"), versionCheck?.Message ?? Translate.GetTranslation("common.update_forced_msg", "Please update to the new version to continue receiving surveys. Thanks for being part of the QuaviVio community!"), Translate.GetTranslation("common.update", "Update"), 
						() =>
						{
							// closeAction runs when the dialog is dismissed, if one was given.
							closeAction?.Invoke();
						}, async () =>
						{
							await GoToStoreAction(pageBase, quaviVioService);
						}, "GeoDialogInfoAccept");
					break;
				case UpdateType.Critical:
					pageBase.ShowDialogAccept(Translate.GetTranslation("common.update_available", "New Update Available"), versionCheck?.Message ?? Translate.GetTranslation("common.update_forced_msg", "Please update to the new version to continue receiving surveys. Thanks for being part of the QuaviVio community!"), Translate.GetTranslation("common.update", "Update"), 
						() =>
						{
							closeAction?.Invoke();
						}, async () =>
						{
							await GoToStoreAction(pageBase, quaviVioService);
						}, "GeoDialogErrorAccept");
					break;
			}
		}

		private static async Task GoToStoreAction(PageBase pageBase, QuaviVioService quaviVioService)
		{
			// An error dialog appears only when opening the store reports false.
			var response = await quaviVioService.GoToAppStoreAsync();
			if (response == false)
				pageBase.ShowDialogError("Error", "Unable to open app store.");
		}
	}
}
