/*
 * Backs the footer on login screens, whose back, change-language and settings buttons post
 * messages through the messaging service instead of navigating themselves. Label texts and flow
 * direction are read from Translate on load and refreshed by LanguageChangeMessage, which is only
 * received between OnAppearing and OnDisappearing. The language and settings buttons first check
 * the service's update type. At Critical or above, they send an update dialog message built from
 * the version check in place of the view change.
 */
using System;
using System.Windows.Input;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
	public class QuaviVioFooterLoginViewModel : ViewModelBase, IQuaviVioFooterLoginViewModel
	{
		readonly IMessagingService _messagingService;
		readonly QuaviVioService _quaviVioService;

		FlowDirection _flowDirection;

		string _changeLanguageText;
		string _settingsText;

		/// <summary>
		/// Navigation starts out shown and the back button starts out hidden.
		/// </summary>
		bool _showNavigation = true;
		bool _backButtonAvailable;

		public ICommand BackCommand { get; }
		public ICommand ChangeLanguageCommand { get; }
		public ICommand SettingsCommand { get; }

		public FlowDirection FlowDirection
		{
			get => _flowDirection;
			set => SetProperty(ref _flowDirection, value);
		}
		public string ChangeLanguageText
		{
			get => _changeLanguageText;
			set => SetProperty(ref _changeLanguageText, value);
		}
		public string SettingsText
		{
			get => _settingsText;
			set => SetProperty(ref _settingsText, value);
		}

		public bool ShowNavigation
		{
			get => _showNavigation;
			set
			{
				// Acts only when SetProperty reports a change. Turning navigation on hides the
				// back button, but turning it off does not show it again.
				if (SetProperty(ref _showNavigation, value))
				{
					if (value)
					{
						if (BackButtonAvailable)
							BackButtonAvailable = false;
					}
				}
			}
		}

		public bool BackButtonAvailable
		{
			get => _backButtonAvailable;
			set => SetProperty(ref _backButtonAvailable, value);
		}

		public QuaviVioFooterLoginViewModel(IMessagingService messagingService, QuaviVioService quaviVioService)
		{
			_messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
			_quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));

			BackCommand = new Command(() => BackAction());
			ChangeLanguageCommand = new Command(() => ChangeLanguageAction());
			SettingsCommand = new Command(() => SettingsAction());
		}

		public override void OnLoad(PageBase page)
		{
			base.OnLoad(page);
			// These lookups are repeated in HandleLanguageChangeMessage. Keep the keys and
			// fallback texts identical in both places.
			FlowDirection = Translate.FlowDirection;
			ChangeLanguageText = Translate.GetTranslation("login.change_language", "Change Language");
			SettingsText = Translate.GetTranslation("settings.settings", "Settings");
		}

		public override void OnAppearing()
		{
			base.OnAppearing();
			FlowDirection = Translate.FlowDirection;
			// FlowDirection is re-read first because a language change made while the footer was
			// hidden would not have been received.
			_messagingService.Subscribe<LanguageChangeMessage>(this, HandleLanguageChangeMessage);
		}

		public override void OnDisappearing()
		{
			base.OnDisappearing();
			_messagingService.Unsubscribe<LanguageChangeMessage>(this);
		}

		void BackAction()
		{
			// Back is broadcast as an app action, and the handler of AppActionMessage decides what
			// it means.
			_messagingService.Send(new AppActionMessage(AppAction.BackButton));
		}

		void HandleLanguageChangeMessage(IMessagingService service, LanguageChangeMessage msg)
		{
			FlowDirection = Translate.FlowDirection;
			// Same keys and fallbacks as OnLoad, so a language switch produces the same labels a
			// fresh load would.
			ChangeLanguageText = Translate.GetTranslation("login.change_language", "Change Language");
			SettingsText = Translate.GetTranslation("settings.settings", "Settings");
		}

		void ChangeLanguageAction()
		{
			// Only a Critical update shows the update dialog here; an Optional update
			// still opens the view.
			if (_quaviVioService.UpdateType >= GarmeRia.Network.Common.Network.UpdateType.Critical)
			{
				var msg = LoadDialogMessageEasyConvert.CreateLoadDialogMessage(_quaviVioService.VersionCheck);
				_messagingService.Send(msg);
			}
			else
			{
				var msg = new ChangeLoginViewMessage(ViewKey.ChangeLanguage, null)
				{
					ShowBack = true
				};
				_messagingService.Send(msg);
			}
		}

		void SettingsAction()
		{
			// Same gate as ChangeLanguageAction: settings are replaced by the update dialog only
			// at Critical or above.
			if (_quaviVioService.UpdateType >= GarmeRia.Network.Common.Network.UpdateType.Critical)
			{
				var msg = LoadDialogMessageEasyConvert.CreateLoadDialogMessage(_quaviVioService.VersionCheck);
				_messagingService.Send(msg);
			}
			else
			{
				var msg = new ChangeLoginViewMessage(ViewKey.Settings, null)
				{
					ShowBack = true
				};
				_messagingService.Send(msg);
			}
		}
	}
}
