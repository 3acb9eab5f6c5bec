/*
 * Serves the native needs of a survey page running in a hybrid web view. The constructor registers
 * named JavaScript callbacks on JsBridge that log, publish messages, delete files, pass answers or
 * back-navigation to AnswerReceiver, or start a media request. GetData flows from GetDataProcess
 * through GetMediaDataAsync to SaveBinaryAsync, which stores the bytes in SurveyCacher's user
 * media directory, and the result returns through the page's GetDataResponse function.
 * WebViewHybrid must be set before that reply; QuestionWebViewQuestion assigns it when this object
 * is its binding context. The _isBusy flag allows one media request at a time.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using GarmeRia.FileSystem.Common;
using GarmeRia.Mobile.Web.Models;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Device.Services;
using GarmeRia.Mobile.Web.Components;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.Mobile.Web.Dom;
using GarmeRia.Device.Extensions;
using GarmeRia.Core.Extensions;
using GarmeRia.Package.Survey.Messaging;
using GarmeRia.Core;
using GarmeRia.Package.Survey.Services;

namespace GarmeRia.Package.Survey.Subviews
{
    public class QuestionWebViewQuestionViewModel : ViewModelBase, IWebViewQuestionBrowserViewModel, ISendQuestionAnswer
    {
        /* This viewmodel is to be told about the web view hybrid
         * and answers on it--like from a native Activity.
         * This viewmodel isn't intended to control the  
         * web view hybrid at all, but rather handle things
         * native that the web app needs.
         */
        
        readonly IFileSystemMobile _fileSystem;
        readonly IMediaService _mediaService;
        readonly IMessagingService _messagingService;
        readonly SurveyCacher _surveyCacher;

        /// <summary>
        /// Set while a media request is in progress; GetDataProcess drops any GetData call that
        /// arrives while it is true.
        /// </summary>
        bool _isBusy;
        IWebEventsBridge _webEvents;
        IDom _webViewDom;

        public IReceieveQuestionAnswer AnswerReceiver { get; set; }

        /// <summary>
        /// Used here only to send GetData results back to the page; it stays null until the view's
        /// binding-context change assigns it.
        /// </summary>
        public WebViewHybrid WebViewHybrid { get; set; }

        public OutboundQuaviVioMessage Question { get; }
       
        public IJavaScriptBridge JsBridge { get; }

        public IWebEventsBridge WebEvents
        {
            get { return _webEvents; }
            set
            {
                SetProperty (ref _webEvents, value);
            }
        }

        public IDom WebViewDom
        {
            get { return _webViewDom; }
            set
            {
                SetProperty (ref _webViewDom, value);
            }
        }

        public QuestionWebViewQuestionViewModel(
            OutboundQuaviVioMessage question, 
            IInversionOfControl ioc,
            IFileSystemMobile fileSystem,
            IMessagingService messagingService,
            IMediaService mediaService,
            SurveyCacher surveyCacher)
        {
            Question = question ?? throw new ArgumentNullException (nameof (question));
            _fileSystem = fileSystem ?? throw new ArgumentNullException (nameof (fileSystem));
            _messagingService = messagingService ?? throw new ArgumentNullException (nameof (messagingService));
            _mediaService = mediaService ?? throw new ArgumentNullException (nameof (mediaService));
            _surveyCacher = surveyCacher ?? throw new ArgumentNullException (nameof (surveyCacher));

            // Each callback below is registered under the method name given in JavaScriptMethod,
            // and its lambda takes one string value.
            JsBridge = new JavaScriptBridge ();

            // The data value is ignored; the call only signals a request for the previous
            // question.
            JsBridge.AddJavaScriptCallback(new JavaScriptCallback
            {
                JavaScriptMethod = "PreviousQuestion",
                CallbackAction = (data) => PreviousQuestion()
            });

            JsBridge.AddJavaScriptCallback (new JavaScriptCallback
            {
                JavaScriptMethod = "SendAnswer",
                CallbackAction = (answer) => SendAnswer (answer)
            });

            // Wraps the page's text in a SurveyQuestionErrorMessage and publishes it through the
            // messaging service instead of logging it.
            JsBridge.AddJavaScriptCallback(new JavaScriptCallback
            {
                JavaScriptMethod = "SendQuestionMessage",
                CallbackAction = message => _messagingService.Send<SurveyQuestionErrorMessage>(new SurveyQuestionErrorMessage (message))
            });

            JsBridge.AddJavaScriptCallback (new JavaScriptCallback
            {
                JavaScriptMethod = "JavaScriptError",
                CallbackAction = (error) => Log.Error ("JavaScript Error: " + error)
            });

            JsBridge.AddJavaScriptCallback (new JavaScriptCallback
            {
                JavaScriptMethod = "LogSurveyError",
                CallbackAction = (error) => Log.Error ("Survey Error: " + error)
            });

            JsBridge.AddJavaScriptCallback (new JavaScriptCallback
            {
                JavaScriptMethod = "LogSurveyInfo",
                CallbackAction = (info) => Log.Info ("Survey Info: " + info)
            });

            // A null or empty type is logged and ignored; otherwise the value is parsed as
            // Type:Method, for example Photo:Take.
            JsBridge.AddJavaScriptCallback (new JavaScriptCallback
            {
                JavaScriptMethod = "GetData",
                CallbackAction = (dataType) =>
                {
                    if (string.IsNullOrEmpty (dataType))
                    {
                        Log.Error ("No dataType sent to GetData()");
                        return;
                    }
                    GetDataProcess (dataType);
                }
            });

            // The path is split into directory and file name because FileDelete takes them
            // separately; an empty path deletes nothing.
            JsBridge.AddJavaScriptCallback (new JavaScriptCallback
            {
                JavaScriptMethod = "RemoveData",
                CallbackAction = (filePath) =>
                {
                    if (!string.IsNullOrEmpty (filePath))
                    {
                        var filePathParts = filePath.SplitPathAndFile();

                        _fileSystem.FileDelete (filePathParts.Item1, filePathParts.Item2);
                    }
                }
            });
        }

        void GetDataProcess(string getDataInfo)
        {
            //GetData:Photo:[method]
            //GetData:Video:[method]

            if (_isBusy) return;

            // With "Video:Take" the type is Video and the method Take; with just "Photo" the
            // method is empty, which GetMediaDataAsync treats as Select after logging an error.
            var getDataInfoParts = getDataInfo.Split (':');
            var type = getDataInfoParts[0];
            var method = getDataInfoParts.Length >= 2 ? getDataInfoParts[1] : string.Empty;

            // The flag check above runs on the calling thread, so it is repeated here on the UI
            // thread before the flag is claimed; this keeps two queued requests from both running.
            ThreadHelper.RunOnUiThread (async() =>
            {
                if (_isBusy) return;

                _isBusy = true;

                try
                {
                    var dir = _surveyCacher.GetUserMediaDir ();

                    var saveResult = await GetMediaDataAsync (type, method, dir);
                    var result = saveResult.Item1;
                    var name = saveResult.Item2;

                    if (result == MediaRequestResponse.Success)
                    {
                        var filePath = Path.Combine (dir, name);
                        var filePathWithSchema = "file://" + filePath;

                        // Clearing the flag before the callback means a GetData arriving during or
                        // after it is accepted.
                        _isBusy = false;
                        WebViewHybrid.CallJavaScript ("GetDataResponse('" + filePath + "', '" + filePathWithSchema + "', '')");
                    }
                    else
                    {
                        // The enum member name is sent as the status, for example NoData when the
                        // media service returned no bytes.
                        var status = result.ToString ();

                        _isBusy = false;
                        WebViewHybrid.CallJavaScript ("GetDataResponse('','', '" + status + "')");
                    }
                }
                finally
                {
                    // Also clears the flag when saving or the JavaScript call throws, so later
                    // GetData requests are not blocked for good.
                    _isBusy = false;
                }
            });
        }

        /// <summary>
        /// Returns the outcome and the saved file name. The name is a new GUID plus .jpg or .mp4,
        /// so each request writes a distinct file.
        /// </summary>
        async Task<Tuple<MediaRequestResponse, string>> GetMediaDataAsync (string type, string method, string dir)
        {
            var name = Guid.NewGuid ().ToString ();
            MediaRequestResponse result;

            switch (type)
            {
                case "Photo":
                    name += ".jpg";
                    // Take calls the service's take method; any other method, including an empty
                    // one, falls through to select, with an error logged unless it was exactly
                    // Select.
                    switch (method)
                    {
                        case "Take":
                        {
                            var selected = await _mediaService.PictureTake ();
                            result = await SaveBinaryAsync (selected, dir, name);
                        }
                        break;
                        case "Select":
                        default:
                        {
                            if (method != "Select")
                            {
                                Log.Error ("Unexpected method '" + method + "'.  Using Picture:Select.");
                            }

                            var selected = await _mediaService.PictureSelect ();
                            result = await SaveBinaryAsync (selected, dir, name);
                        }
                        break;
                    }
                    break;
                case "Video":
                    name += ".mp4";
                    switch (method)
                    {
                        case "Take":
                        {
                            var selected = await _mediaService.VideoTake ();
                            result = await SaveBinaryAsync (selected, dir, name);
                        }
                        break;
                        case "Select":
                        default:
                        {
                            if (method != "Select")
                            {
                                Log.Error ("Unexpected method '" + method + "'.  Using Video:Select.");
                            }

                            var selected = await _mediaService.VideoSelect ();
                            result = await SaveBinaryAsync (selected, dir, name);
                        }
                        break;
                    }
                    break;
                // An unknown type calls no media service and reports UnknownError.
                default:
                    Log.Error ("Unknown type requested to GetData: " + type + " with method " + method);
                    result = MediaRequestResponse.UnknownError;
                    break;
            }

            // On any failure the name is blanked, so the caller never reports a file that was not
            // written.
            if (result != MediaRequestResponse.Success)
            {
                name = string.Empty;
            }

            return new Tuple<MediaRequestResponse, string> (result, name);
        }

        /// <summary>
        /// Maps a media result to a save outcome. A non-success status from the media service
        /// passes through unchanged, and null or zero-length bytes give NoData. Otherwise the bytes
        /// are written through SurveyCacher, giving UnknownError if that write reports failure.
        /// </summary>
        async Task<MediaRequestResponse> SaveBinaryAsync (Tuple<MediaRequestResponse, byte[]> selected, string dir, string name)
        {
            if (selected.Item1 != MediaRequestResponse.Success) return selected.Item1;

            if (selected.Item2 == null || selected.Item2.Length == 0) return MediaRequestResponse.NoData;

            var saved = await _surveyCacher.SaveSurveyFileAsync(dir, name, selected.Item2);

            return saved ?
                MediaRequestResponse.Success :
                MediaRequestResponse.UnknownError;
        } 

        /// <summary>
        /// Forwards an answer from the page to AnswerReceiver on a background thread, with null as
        /// the second argument; without a receiver the answer is logged as critical and dropped.
        /// </summary>
        void SendAnswer (string answer)
        {
            if (AnswerReceiver != null)
            {
                Log.Info ("Answer from html:'" + answer + "'.");

                ThreadHelper.RunOffUiThread (() => AnswerReceiver?.ReceiveAnswer?.Invoke (answer, null));
            }
            else
            {
                Log.Critical ("No AnswerReceiver set. Unable to invoke ReceiveAnswer");
            }
        }

        /// <summary>
        /// Asks AnswerReceiver to go back a question, off the UI thread; with no receiver the
        /// request is only logged.
        /// </summary>
        void PreviousQuestion ()
        {
            if (AnswerReceiver != null)
            {
                ThreadHelper.RunOffUiThread (() => AnswerReceiver?.ReceivePreviousRequest?.Invoke ());
            }
            else
            {
                Log.Critical ("No AnswerReceiver set.  Unable to invoke PreviousQuestion");
            }
        }
    }
}
