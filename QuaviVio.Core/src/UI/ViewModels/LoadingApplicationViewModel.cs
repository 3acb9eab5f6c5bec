/*
 * Drives a loading screen from load-state messages. While the page is loaded, each
 * AppLoadStateMessage's progress is clamped to 0..1, shown as a whole-number percent, and paired
 * with info text that is translated when a key is given. The subscription opens in OnLoad and
 * closes in OnUnload, so messages sent outside that window leave the properties unchanged.
 */
using System;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.ViewModels;

namespace QuaviVio.Core.UI.ViewModels
{
	public class LoadingApplicationViewModel : ViewModelBase, ILoadingApplicationViewModel
	{
		IMessagingService _messagingService;

		string _loadingMessage;
		string _infoMessage;
		double _progress;

		public string LoadingMessage
		{
			get => _loadingMessage;
			set => SetProperty(ref _loadingMessage, value);
		}

		public string InfoMessage
		{
			get => _infoMessage;
			set => SetProperty(ref _infoMessage, value);
		}

		public double Progress
		{
			get => _progress;
			set => SetProperty(ref _progress, value);
		}

		public LoadingApplicationViewModel(IMessagingService messagingService)
		{
			_messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
		}

		public override void OnLoad(PageBase pageBase)
		{
			base.OnLoad(pageBase);

			_messagingService.Subscribe<AppLoadStateMessage>(this, LoadStateMessageHandler);
		}

		public override void OnUnload()
		{
			base.OnUnload();

			_messagingService.Unsubscribe<AppLoadStateMessage>(this);
		}

		void LoadStateMessageHandler(object subscriber, AppLoadStateMessage msg)
		{
			// Clamping keeps Progress within 0..1. For example, 1.3 becomes 1 and shows "100%",
			// and -0.2 becomes 0.
			var p = msg.Progress;
			if (p < 0)
				p = 0;

			if (p > 1)
				p = 1;

			Progress = p;

			// The cast truncates rather than rounds, so a progress of 0.456 shows "45%".
			LoadingMessage = $"{(int)(100 * p)}%";

			// A null default becomes empty text. When a key is present, it is looked up with that
			// default as the fallback.
			var info = msg.MessageDefault ?? string.Empty;
			if (!string.IsNullOrEmpty(msg.MessageKey))
				info = Translate.GetTranslation(msg.MessageKey, info);

			InfoMessage = info;
		}
	}
}
