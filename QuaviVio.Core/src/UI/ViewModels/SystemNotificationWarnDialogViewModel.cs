/*
 * View model for the warning form of the system notification dialog, holding a title, an HTML
 * message, two button labels and their commands. Each Display property falls back to the shared
 * translated Go or Close text when its label is null or empty, and each label setter notifies that
 * Display property.
 */
using System.Windows.Input;
using QuaviVio.Core.UI.Components;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using GarmeRia.Package.Translator;

namespace QuaviVio.Core.UI.ViewModels
{
	public class SystemNotificationWarnDialogViewModel : ViewModelBase
	{
		public SystemNotificationWarnDialogViewModel()
		{
		}

		private string _title;
		public string Title
		{
			get { return _title; }
			set { SetProperty(ref _title, value); }
		}

		private string _messageHtml;
		public string MessageHtml
		{
			get { return _messageHtml; }
			set { SetProperty(ref _messageHtml, value); }
		}

		private string _acceptText;
		public string AcceptText
		{
			get { return _acceptText; }
			set
			{
				if (SetProperty(ref _acceptText, value))
				{
					NotifyWatchers(nameof(AcceptTextDisplay));
				}
			}
		}

		public string AcceptTextDisplay
		{
			get
			{
				if (string.IsNullOrEmpty(AcceptText))
				{
					return QuickTranslate.DialogGo;
				}

				return AcceptText;
			}
		}

		private ICommand _acceptCommand;
		public ICommand AcceptCommand
		{
			get
			{
				// Falls back to the close command when no accept command is set; setting
				// AcceptCommand back to null restores this fallback.
				if (_acceptCommand != null)
				{
					return _acceptCommand;
				}

				return _closeCommand;
			}
			set { SetProperty(ref _acceptCommand, value); }
		}

		private string _closeText;
		public string CloseText
		{
			get { return _closeText; }
			set
			{
				if (SetProperty(ref _closeText, value))
				{
					NotifyWatchers(nameof(CloseTextDisplay));
				}
			}
		}

		public string CloseTextDisplay
		{
			get
			{
				if (string.IsNullOrEmpty(CloseText))
				{
					return QuickTranslate.DialogClose;
				}

				return CloseText;
			}
		}

		private ICommand _closeCommand;
		public ICommand CloseCommand
		{
			get { return _closeCommand; }
			set { SetProperty(ref _closeCommand, value); }
		}
	}
}
