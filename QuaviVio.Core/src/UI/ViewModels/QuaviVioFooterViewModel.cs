/*
 * Backs the main footer bar, which holds page navigation commands plus back and refresh buttons.
 * The property setters keep ShowNavigation exclusive of BackButtonAvailable and ShowRefresh. Most
 * buttons go through SendLoadPageMessage, which sends an update dialog instead of the page once
 * the service's UpdateType reaches the command's threshold. The community button also checks
 * whether the user accepted its terms; if not, it shows an accept dialog whose proceed command
 * records acceptance in the user's demographics before opening the page. FlowDirection follows
 * language changes only while the footer is appearing.
 */
using System;
using System.Windows.Input;
using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Pages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Network;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
	public class QuaviVioFooterViewModel : ViewModelBase, IQuaviVioFooterViewModel
	{
		readonly QuaviVioService _quaviVioService;
		readonly IViewFactory _viewFactory;
		readonly IMessagingService _messagingService;

		FlowDirection _flowDirection;
		bool _backButtonAvailable;
		bool _showRefresh;
		bool _showNavigation = true;

		public FlowDirection FlowDirection
		{
			get => _flowDirection;
			set => SetProperty(ref _flowDirection, value);
		}

		public bool ShowNavigation
		{
			get => _showNavigation;
			set
			{
				// Turning navigation on hides back and refresh; turning it off leaves them
				// untouched. The cross-setters don't loop. For example, setting
				// BackButtonAvailable true while navigation is shown sets ShowNavigation false,
				// and that setter then does nothing more because its value is false.
				if (SetProperty(ref _showNavigation, value))
				{
					if (value)
					{
						if (BackButtonAvailable)
							BackButtonAvailable = false;

						if (ShowRefresh)
							ShowRefresh = false;
					}
				}
			}
		}

		public bool BackButtonAvailable
		{
			get => _backButtonAvailable;
			set
			{
				if (SetProperty(ref _backButtonAvailable, value))
				{
					if (value)
					{
						if (ShowNavigation)
							ShowNavigation = false;
					}
				}
			}
		}

		public bool ShowRefresh
		{
			get => _showRefresh;
			set
			{
				if (SetProperty(ref _showRefresh, value))
				{
					if (value)
					{
						if (ShowNavigation)
							ShowNavigation = false;
					}
				}
			}
		}

		public ICommand BackCommand { get; }
		public ICommand RefreshCommand { get; }
		public ICommand MenuCommand { get; }
		public ICommand CashCommand { get; }
		public ICommand PollsCommand { get; }
		public ICommand UserCommand { get; }
		public ICommand SettingsCommand { get; }

		public QuaviVioFooterViewModel(QuaviVioService quaviVioService, IViewFactory viewFactory, IMessagingService messagingService)
		{
			_quaviVioService = quaviVioService ?? throw new ArgumentNullException(nameof(quaviVioService));
			_viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
			_messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));

			BackCommand = new Command(() => BackAction());
			RefreshCommand = new Command(() => RefreshAction());
			MenuCommand = new Command(() => SendLoadPageMessage(PageView.Tasks));
			CashCommand = new Command(() => SendLoadPageMessage(PageView.Redeem));
			// Polls and user pass Optional instead of the default Critical, so any UpdateType from
			// Optional upward diverts them to the update dialog.
			PollsCommand = new Command(() => AcceptPollsTermsOfUse(blockAt: UpdateType.Optional));
			UserCommand = new Command(() => SendLoadPageMessage(PageView.Refer, blockAt: UpdateType.Optional));
			SettingsCommand = new Command(() => SendLoadPageMessage(PageView.Settings));
		}

		public override void OnLoad(PageBase page)
		{
			base.OnLoad(page);
			FlowDirection = Translate.FlowDirection;
		}

		public override void OnAppearing()
		{
			base.OnAppearing();
			FlowDirection = Translate.FlowDirection;
			_messagingService.Subscribe<LanguageChangeMessage>(this, LanguageChangeMessageHandler);
		}

		public override void OnDisappearing()
		{
			base.OnDisappearing();
			_messagingService.Unsubscribe<LanguageChangeMessage>(this);
		}

		void LanguageChangeMessageHandler(IMessagingService msgService, LanguageChangeMessage msg)
		{
			FlowDirection = Translate.FlowDirection;
		}

		void AcceptPollsTermsOfUse(UpdateType blockAt)
		{
			// Already on the community controller, the terms check is skipped and only the update
			// gate applies.
			if (PageController is CommunityPageController)
			{
				SendLoadPageMessage(PageView.Community, blockAt);
				return;
			}

			// A missing service, user info or demographics counts as not accepted. Only the key's
			// presence matters, not its value.
			var acceptedTerms = _quaviVioService?.UserInfo?.Demographics?.ContainsKey("ACCEPTED_COMMUNITY_TC_KEY") == true;
			if (acceptedTerms)
			{
				SendLoadPageMessage(PageView.Community, blockAt);
				return;
			}

			// The update gate runs before the terms dialog, so a blocked user sees the update
			// dialog instead.
			if (_quaviVioService.UpdateType >= blockAt)
			{
				var msg = LoadDialogMessageEasyConvert.CreateLoadDialogMessage(_quaviVioService.VersionCheck);
				_messagingService.Send(msg);
				return;
			}

			// The dialog's proceed action is wired here. Nothing is recorded or opened until the
			// user runs ProceedCommand.
			var view = _viewFactory.GetView<CommunityDialogAcceptTermsViewModel>(vm =>
			{
				vm.ProceedCommand = new Command(() =>
				{
					var ui = _quaviVioService?.UserInfo;
					if (ui?.Demographics != null)
					{
						// The stored value is a prefix plus the UTC time in round-trip "o" format.
						// Overwriting an existing key keeps a single entry however often terms are
						// accepted.
						var key = "COMMUNITY_TC_ACCPETED_" + DateTime.UtcNow.ToString("o");
						if (ui.Demographics.ContainsKey("ACCEPTED_COMMUNITY_TC_KEY"))
							ui.Demographics["ACCEPTED_COMMUNITY_TC_KEY"] = key;
						else
							ui.Demographics.Add("ACCEPTED_COMMUNITY_TC_KEY", key);
						// The modified user info is handed back to the service before navigating.
						_quaviVioService.SetUserInfo(ui, true);
					}

					// This runs even when demographics is null. In that case nothing is recorded,
					// and the dialog appears again on the next press. It uses the default Critical
					// threshold rather than blockAt.
					SendLoadPageMessage(PageView.Community);
				});
			});
			Page.ShowAlert(view);
		}

		void BackAction()
		{
			_messagingService.Send(new AppActionMessage(AppAction.BackButton));
		}

		void RefreshAction()
		{
			// Refresh is broadcast as a survey UI control message rather than handled here.
			_messagingService.Send(new QuaviVioSurveyUiControlMessage(QuaviVioSurveyUiControl.Refresh));
		}

		/// <summary>
		/// This is the shared update gate. For example, with a Critical update and the default
		/// blockAt, pressing Menu sends the update dialog instead of loading Tasks.
		/// </summary>
		void SendLoadPageMessage(PageView page, UpdateType blockAt = UpdateType.Critical)
		{
			if (_quaviVioService.UpdateType >= blockAt)
			{
				var msg = LoadDialogMessageEasyConvert.CreateLoadDialogMessage(_quaviVioService.VersionCheck);
				_messagingService.Send(msg);
			}
			else
			{
				_messagingService.Send(new LoadPageMessage(page));
			}
		}
	}
}
