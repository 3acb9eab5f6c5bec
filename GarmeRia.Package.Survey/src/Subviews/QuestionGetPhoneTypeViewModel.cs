/*
 * Answers a survey question automatically with the device's identity instead of user input. Each
 * time the view appears or is shown, it reads manufacturer, model and serial from IDeviceInfo on
 * the UI thread. The joined string is then handed to AnswerReceiver on a background thread, and
 * nothing is sent while no receiver is set.
 */
using System;
using Xamarin.Forms;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using GarmeRia.Device.Services;
using GarmeRia.Device.Extensions;
using GarmeRia.Package.Survey.Services;

namespace GarmeRia.Package.Survey.Subviews
{
    public class QuestionGetPhoneTypeViewModel : ViewModelBase, IQuestionGetPhoneTypeViewModel, ISendQuestionAnswer
    {
        readonly IDeviceInfo _deviceInfo;

        string _displayText;
        public string DisplayText
        {
            get { return _displayText; }
            set
            {
                SetProperty (ref _displayText, value);
            }
        }

        public IReceieveQuestionAnswer AnswerReceiver { get; set; }

        public QuestionGetPhoneTypeViewModel (IDeviceInfo deviceInfo)
        {
            _deviceInfo = deviceInfo ?? throw new ArgumentNullException (nameof (deviceInfo));
        }

        public override void OnAppearing ()
        {
            base.OnAppearing ();
            DisplayText = string.Empty;
            ThreadHelper.RunOnUiThread(() => GetPhoneInfo());
        }
        public override void OnShow ()
        {
            base.OnShow ();
            ThreadHelper.RunOnUiThread (() => GetPhoneInfo ());
        }

        void GetPhoneInfo()
        {
            // Fields are joined with a pipe, so MakerA, M1 and S42 become "MakerA|M1|S42".
            var phoneInfo = _deviceInfo.Manufacturer + "|" + _deviceInfo.Model + "|" + _deviceInfo.Serial;

            SendAnswer (phoneInfo);
        }
        void SendAnswer (string answer)
        {
            if (AnswerReceiver != null)
            {
                // The receiver is checked again inside the lambda because it may be cleared before
                // the background work runs; the second argument is always null.
                ThreadHelper.RunOffUiThread (() => AnswerReceiver?.ReceiveAnswer?.Invoke (answer, null));
            }
        }
    }
}
