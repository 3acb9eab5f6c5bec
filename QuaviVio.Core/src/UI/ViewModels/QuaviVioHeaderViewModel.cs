/*
 * Backs the header bar. It offers a back command that broadcasts a back-button app action, plus a
 * close command and visibility flags that are set from outside. FlowDirection is read on load and
 * on appearing. It is updated by LanguageChangeMessage, which is subscribed only between
 * OnAppearing and OnDisappearing.
 */
using System;
using System.Windows.Input;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
	public class QuaviVioHeaderViewModel : ViewModelBase, IQuaviVioHeaderViewModel
	{
		readonly IMessagingService _messagingService;

		FlowDirection _flowDirection;
		/// <summary>
		/// The header shows its back button by default, while both footers start with theirs
		/// hidden.
		/// </summary>
		bool _backButtonAvailable = true;
		/// <summary>
		/// No close command is created here, so it stays null until the owner assigns one.
		/// </summary>
		ICommand _closeCommand;
		bool _showClose;

		public FlowDirection FlowDirection
		{
			get => _flowDirection;
			set => SetProperty(ref _flowDirection, value);
		}

		public ICommand BackCommand { get; }

		public bool BackButtonAvailable
		{
			get => _backButtonAvailable;
			set => SetProperty(ref _backButtonAvailable, value);
		}

		public ICommand CloseCommand
		{
			get => _closeCommand;
			set => SetProperty(ref _closeCommand, value);
		}

		public bool ShowClose
		{
			get => _showClose;
			set => SetProperty(ref _showClose, value);
		}

		public QuaviVioHeaderViewModel(IMessagingService messagingService)
		{
			_messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));

			BackCommand = new Command(() => BackAction());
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
			// FlowDirection is read again just before subscribing, because changes made while the
			// header was hidden are not received.
			_messagingService.Subscribe<LanguageChangeMessage>(this, HandleLanguageChangeMessage);
		}

		public override void OnDisappearing()
		{
			base.OnDisappearing();
			_messagingService.Unsubscribe<LanguageChangeMessage>(this);
		}

		void BackAction()
		{
			// Same broadcast as the footers' back buttons, so every back button behaves alike.
			_messagingService.Send(new AppActionMessage(AppAction.BackButton));
		}

		void HandleLanguageChangeMessage(IMessagingService msgService, LanguageChangeMessage msg)
		{
			FlowDirection = Translate.FlowDirection;
		}
	}
}
