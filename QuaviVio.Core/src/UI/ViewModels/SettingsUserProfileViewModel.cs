/*
 * Backs the user-profile settings screen. It fills the phone number, email, email change date,
 * mobile-update limits and language from the shared QuaviVioService user info and one REST call,
 * then routes to the update-mobile, update-email or change-language screens. OnLoad starts
 * LoadData off the UI thread and does not wait for it, so a command can run before
 * UpdateMobileNumberInfo or EmailModifiedDate is set; in that case no limit applies and navigation
 * goes ahead. Each route builds its view through IViewFactory, copies Source, AccessLevel and
 * LoginData into it, and sends a NavActionMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using QuaviVio.Core.Models;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.Services;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
	public class SettingsUserProfileViewModel : SettingsViewModelBase
	{
		private readonly IRestService _restService;
		private readonly INetworkSettings _networkSettings;
		private readonly IMessagingService _messagingService;
		private readonly IViewFactory _viewFactory;
		private readonly QuaviVioService _quaviVioService;
		private readonly ITranslator _translator;

		public ICommand UpdateMobile { get; }
		public ICommand UpdateEmail { get; }
		public ICommand ChangeLanguage { get; }

		/// <summary>
		/// Filled by LoadData from the server. When the request returns null it stays null, and
		/// RouteToUpdateMobile then applies no restriction.
		/// </summary>
		public UpdateMobileNumberInfo UpdateMobileNumberInfo { get; set; }

		private string _phoneNumber;
		public string PhoneNumber
		{
			get { return _phoneNumber; }
			set { SetProperty(ref _phoneNumber, value); }
		}

		private bool _canDoMobileUpdate;
		public bool CanDoMobileUpdate
		{
			get { return _canDoMobileUpdate; }
			set { SetProperty(ref _canDoMobileUpdate, value); }
		}

		private string _language;
		public string Language
		{
			get { return _language; }
			set { SetProperty(ref _language, value); }
		}

		private string _email;
		public string Email
		{
			get { return _email; }
			set { SetProperty(ref _email, value); }
		}

		private bool _hasEmail;
		public bool HasEmail
		{
			get { return _hasEmail; }
			set { SetProperty(ref _hasEmail, value); }
		}

		/// <summary>
		/// Parsed from the Email_ModifiedDate demographic entry. It stays null when that entry is
		/// missing or does not parse, which lets RouteToUpdateEmail skip the 72-hour check.
		/// </summary>
		public DateTime? EmailModifiedDate { get; set; }

		public SettingsUserProfileViewModel(
			IRestService restService,
			QuaviVioService quaviVioService,
			INetworkSettings networkSettings,
			IMessagingService messagingService,
			IViewFactory viewFactory,
			AppDatabase appDatabase,
			ITranslator translator)
		{
			_restService = restService ?? throw new ArgumentNullException(nameof(restService));
			_networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
			_messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
			_viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
			_quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));
			_translator = translator ?? throw new ArgumentNullException(nameof(translator));

			UpdateMobile = new Command(() =>
			{
				RouteToUpdateMobile();
			});
			UpdateEmail = new Command(() =>
			{
				RouteToUpdateEmail();
			});
			ChangeLanguage = new Command(() =>
			{
				RouteToChangeLanguage();
			});
		}

		private void RouteToUpdateMobile()
		{
			// A dialog replaces navigation only when CanUpdate is false; a null info object or
			// CanUpdate true goes straight to the update screen.
			if (UpdateMobileNumberInfo != null)
			{
				if (UpdateMobileNumberInfo.CanUpdate == false)
				{
					if (UpdateMobileNumberInfo.LastUpdate != null)
					{
						// MinValue counts as no real date. Example: a last update 2.4 days ago
						// gives 7 - 2.4 = 4.6 days, which N0 formats as "5".
						if (UpdateMobileNumberInfo.LastUpdate != DateTime.MinValue && UpdateMobileNumberInfo.LastUpdate > DateTime.UtcNow.AddDays(-7))
						{
							double DaysInterval = 7;
							double days = DaysInterval - (DateTime.UtcNow - UpdateMobileNumberInfo.LastUpdate.Value).TotalDays;

							string title = Translate.GetTranslation("settings.update_mobile_number", "Update Mobile Number");
							string message = Translate.GetTranslation("settings.update_mobile_number_message", "You cannot update your number again for #DAYS# days", new Dictionary<string, string>
							{
								{ "DAYS", $"{days:N0}" },
							});

							Page.ShowDialogAccept(title, message, QuickTranslate.DialogClose);
							return;
						}
					}

					// Reached when updates are blocked but no real last-update date exists or the
					// seven-day wait has passed, so the block is reported as the retry limit rather than a wait.
					string title1 = Translate.GetTranslation("settings.update_mobile_number", "Update Mobile Number");
					string message1 = Translate.GetTranslation("settings.update_mobile_number_exceed", "You have exceeded the number of times that you can change your mobile number. <br/>You were allowed to do this #TRIES# times",
						new Dictionary<string, string>
						{
							{ "TRIES", "3" },
						});

					Page.ShowDialogAccept(title1, message1, QuickTranslate.DialogClose);
					return;
				}
			}

			// The fetched limits are handed on, so the update screen does not need to request them
			// again.
			var view = _viewFactory.GetView<SettingsUpdateMobileViewModel>(vm =>
			{
				vm.Source = Source;
				vm.AccessLevel = AccessLevel;
				vm.LoginData = LoginData;
				vm.UpdateMobileNumberInfo = UpdateMobileNumberInfo;
			});
			_messagingService.Send(new NavActionMessage(view, true, true));
		}

		private void RouteToUpdateEmail()
		{
			if (EmailModifiedDate != null)
			{
				// Example: an email changed 10.5 hours ago gives 72 - 10.5 = 61.5, which N0
				// formats as "62" hours.
				if (EmailModifiedDate > DateTime.Now.AddHours(-72))
				{
					double DaysInterval = 72;
					double days = DaysInterval - (DateTime.Now - EmailModifiedDate.Value).TotalHours;

					string TitleTextFormatted = Translate.GetTranslation("settings.update_email_title", "Update Email");
					string MessageTextFormatted = Translate.GetTranslation("settings.update_email_message", "You cannot update your email again for #HOURS# hours", new Dictionary<string, string>
					{
						{ "HOURS", $"{days:N0}" },
					});

					Page.ShowDialogAccept(TitleTextFormatted, MessageTextFormatted, QuickTranslate.DialogClose);
					return;
				}
			}

			var view = _viewFactory.GetView<SettingsUpdateEmailViewModel>(vm =>
			{
				vm.Source = Source;
				vm.AccessLevel = AccessLevel;
				vm.LoginData = LoginData;
				// When no email is on file, Email holds the translated "(not provided)" text that
				// LoadData wrote, not an address.
				vm.Email = Email;
			});
			_messagingService.Send(new NavActionMessage(view, true, true));
		}

		private void RouteToChangeLanguage()
		{
			var view = _viewFactory.GetView<SettingsChangeLanguageViewModel>(vm =>
			{
				vm.Source = Source;
				vm.AccessLevel = AccessLevel;
				vm.LoginData = LoginData;
			});
			_messagingService.Send(new NavActionMessage(view, true, true));
		}

		public async Task LoadData()
		{
			try
			{
				// IsBusy is cleared in the finally block, so a failed load still ends the busy
				// state.
				IsBusy = true;
				if (_quaviVioService.UserInfo != null)
				{
					PhoneNumber = _quaviVioService.UserInfo.MobileNumber;

					// This placeholder is shown in place of a missing address; HasEmail lets the
					// view tell the placeholder apart from a real email.
					string email = Translate.GetTranslation("common.not_provided", "(not provided)");
					if (_quaviVioService.UserInfo.Demographics != null && _quaviVioService.UserInfo.Demographics.ContainsKey("Email"))
					{
						email = _quaviVioService.UserInfo.Demographics["Email"];
						HasEmail = true;
					}
					else
					{
						HasEmail = false;
					}
					Email = email;

					if (_quaviVioService.UserInfo.Demographics != null && _quaviVioService.UserInfo.Demographics.ContainsKey("Email_ModifiedDate"))
					{
						var outval = DateTime.UtcNow;
						// The stored value has a "UTCDATE:" prefix, which is removed before
						// parsing. A failed parse leaves EmailModifiedDate unchanged.
						if (DateTime.TryParse(_quaviVioService.UserInfo.Demographics["Email_ModifiedDate"].Replace("UTCDATE:", ""), out outval))
						{
							EmailModifiedDate = outval;
						}
					}

					var result = await GetUserUpdateInfo();
					UpdateMobileNumberInfo = result;
					// When the request yields null, CanDoMobileUpdate keeps its previous value.
					if (result != null)
					{
						CanDoMobileUpdate = result.CanUpdate;
					}

					// Language is set to the FullName of the supported language whose Culture
					// equals the currently loaded culture.
					var languages = _translator.GetSupportedLanguages();
					string userLanguage = _translator.GetLoadedCulture();
					if (languages != null)
					{
						var selectedLanguage = languages.FirstOrDefault(x => x.Culture == userLanguage);
						Language = selectedLanguage.FullName;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Critical("Error while loading user profile data", ex);
			}
			finally
			{
				IsBusy = false;
			}
		}

		/// <summary>
		/// Performs a GET on /api/users/updatemobilenumberinfo against the configured endpoint and
		/// auth provider, and returns the response object, or null when the request yields null.
		/// </summary>
		private async Task<UpdateMobileNumberInfo> GetUserUpdateInfo()
		{
			var request = new Request<UpdateMobileNumberInfo>(RequestType.Get, "/api/users/updatemobilenumberinfo");
			var result = await request.DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);

			if (result != null)
			{
				return result;
			}

			return null;
		}

		public override bool OnBackButton()
		{
			var view = _viewFactory.GetView<SettingsHomeViewModel>(vm =>
			{
				vm.Source = Source;
				vm.AccessLevel = AccessLevel;
				vm.LoginData = LoginData;
			});

			// The settings home screen offers a visible back action only under Limited access;
			// under Full access it opens with back neither available nor shown.
			bool isBackAvailable = AccessLevel == SettingsAccessLevel.Limited;
			bool isBackVisible = AccessLevel == SettingsAccessLevel.Limited;

			_messagingService.Send(new NavActionMessage(view, isBackAvailable, isBackVisible));
			return true;
		}

		public override void OnAppearing()
		{
			base.OnAppearing();
			IsBackAvailable = true;
		}

		public override void OnLoad(GarmeRia.UI.PagesWithSubviews.Pages.PageBase page)
		{
			base.OnLoad(page);
			// OnLoad returns without waiting for LoadData to finish.
			ThreadHelper.RunOffUiThread(async () =>
			{
				await LoadData();
			});
		}
	}
}
