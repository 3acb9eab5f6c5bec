/*
 * Drives a dialog that uploads pending survey data for one UserPollStateId, moving through the
 * Intro, Sending and Error states. OnLoad fills in the Intro text, or goes straight to Error when
 * there is no internet. The main button starts the upload in Intro, cancels and closes in Sending,
 * and closes in Error. The close button closes the dialog in every state, cancelling a running
 * upload first. The upload runs on a background task through SurveySyncController, then uses the
 * pending-transfer count to decide between closing the dialog and showing an error.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Package.Survey.Messaging;
using GarmeRia.Package.Survey.Services;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
	public class TasksDialogUploadingViewModel : ViewModelBase
	{
		private readonly IMessagingService _messagingService;
		private readonly NetworkService _networkService;
		private readonly SurveySyncController _surveySyncController;

		/// <summary>
		/// These fields belong to the current upload; StartUpload creates a new token source for
		/// each attempt.
		/// </summary>
		private Task _uploadTask;
		private CancellationTokenSource _cancelUploadToken;

		public ICommand ButtonCommand { get; }
		public ICommand CloseCommand { get; }

		public string UserPollStateId { get; set; }

		public TasksDialogUploadingViewModel(
			IMessagingService messagingService,
			NetworkService networkService,
			SurveySyncController surveySyncController)
		{
			_messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
			_networkService = networkService ?? throw new ArgumentNullException(nameof(networkService));
			_surveySyncController = surveySyncController ?? throw new ArgumentNullException(nameof(surveySyncController));

			ButtonCommand = new Command(ButtonAction);
			CloseCommand = new Command(CloseAction);

			State = TaskDialogUploadingState.Intro;
		}

		private TaskDialogUploadingState _state;
		public TaskDialogUploadingState State
		{
			get { return _state; }
			private set
			{
				if (SetProperty(ref _state, value))
				{
					NotifyWatchers(nameof(StateInt));
				}
			}
		}

		/// <summary>
		/// Numeric value of State; the State setter notifies watchers of this property whenever
		/// State changes.
		/// </summary>
		public int StateInt => (int)State;

		private string _buttonText;
		public string ButtonText
		{
			get { return _buttonText; }
			private set { SetProperty(ref _buttonText, value); }
		}

		private string _messageHtml;
		public string MessageHtml
		{
			get { return _messageHtml; }
			private set  { SetProperty(ref _messageHtml, value); }
		}

		private TextAlignment _messageAlignment;
		public TextAlignment MessageAlignment
		{
            get { return _messageAlignment; }
            set { SetProperty(ref _messageAlignment, value); }
        }

		private string _title;
		public string Title
		{
			get { return _title; }
			private set { SetProperty(ref _title, value); }
		}

		public override void OnLoad(PageBase page)
		{
			base.OnLoad(page);

			if (!_networkService.HasInternet)
			{
				// ShowError sets State to Error, so the main button only closes the dialog; the
				// next line replaces the error title that ShowError set.
				ShowError($"No internet connection detected, unable to upload. Please try again later.");
				Title = Translate.GetTranslation("survey.upload_pending_title", "Survey Data Upload Pending");
            }
			else
			{
                MessageAlignment = TextAlignment.Start;

                Title = Translate.GetTranslation("survey.upload_pending_title", "Survey Data Upload Pending");
                MessageHtml = Translate.GetTranslation("survey.upload_pending_msg", "Survey data has still not been uploaded. Please press the Upload button below (make sure you are connected to the internet first).", null, false);
                ButtonText = Translate.GetTranslation("survey.upload_pending_btn", "Upload Now");
            }
		}

		private void ButtonAction()
		{
			switch (State)
			{
				case TaskDialogUploadingState.Intro:
					StartUpload();
					break;

				// Cancelling before hiding sets the token, so the background task's catch block
				// shows no error for this exit.
				case TaskDialogUploadingState.Sending:
					CancelUpload();
					Page.HideAlert();
					break;

				case TaskDialogUploadingState.Error:
					Page.HideAlert();
					break;
			}
		}

		private void StartUpload()
        {
            // Connectivity is checked again here because it may have dropped since OnLoad.
            if (!_networkService.HasInternet)
            {
                ShowError("Not connected to the internet.  Please connect to a stable internet connection and try again later.");
                return;
            }

			Title = "Uploading";
			ButtonText = "Cancel";
			MessageHtml = "Uploading";
			MessageAlignment = TextAlignment.Center;
			State = TaskDialogUploadingState.Sending;

            _cancelUploadToken = new CancellationTokenSource();
			// The task captures this local copy, so it keeps checking its own token even after a
			// later StartUpload replaces the field.
			var cancelToken = _cancelUploadToken;
			// Passing the token to Task.Run also keeps the task from starting if cancellation
			// comes first.
			_uploadTask = Task.Run(async () =>
			{
				try
				{
					await _surveySyncController.TransferDataAsync(UserPollStateId, null, cancelToken.Token);

					// The sync-complete message is sent before the cancel check, so it also goes
					// out when a cancelled transfer returns without throwing.
					_messagingService.Send(new SurveyDataMessage(SurveyDataMessageType.SurveyDataSyncComplete));
					if (!cancelToken.IsCancellationRequested)
					{
						//Success
						var pendingCount = await _surveySyncController.GetPendingTransfersCountAsync(UserPollStateId);
						// Zero pending transfers means every record went up, so the dialog closes.
						// HideAlert is run on the UI thread because this code runs inside
						// Task.Run.
						if (pendingCount == 0)
						{
							ThreadHelper.RunOnUiThread(() =>
							{
								Page.HideAlert();
							});
						}
						else
						{
							//Failed
							ShowError("Not all records were uploaded.  Please ensure you have a good internet connection and try again later.");
						}
					}
				}
				catch (Exception)
				{
					// An exception after cancellation is taken as the user's cancel, and no error
					// is shown.
					if (!cancelToken.IsCancellationRequested)
					{
						ShowError("Unable to upload.  Please ensure you have a good internet connection and try again later.");
					}
				}
			}, cancelToken.Token);
		}

		private void CancelUpload()
		{
			// Returns early when no upload was started, the upload already finished, or
			// cancellation was already requested. Clearing _uploadTask makes any later call return
			// at the first check.
			if (_uploadTask == null || _uploadTask.IsCompleted == true || _cancelUploadToken.IsCancellationRequested)
			{
				return;
			}

			_uploadTask = null;
			_cancelUploadToken.Cancel();
		}

		/// <summary>
		/// Switches the dialog to Error; ButtonAction then treats the OK button purely as close.
		/// </summary>
		private void ShowError(string message)
		{
			Title = QuickTranslate.DialogError;
			MessageHtml = message;
			MessageAlignment = TextAlignment.Start;
			ButtonText = QuickTranslate.DialogOk;
			State = TaskDialogUploadingState.Error;
		}

		private void CloseAction()
		{
			switch (State)
			{
				case TaskDialogUploadingState.Sending:
					CancelUpload();
					Page.HideAlert();
					break;

				case TaskDialogUploadingState.Intro:
				case TaskDialogUploadingState.Error:
					Page.HideAlert();
					break;
			}
		}
	}
}
