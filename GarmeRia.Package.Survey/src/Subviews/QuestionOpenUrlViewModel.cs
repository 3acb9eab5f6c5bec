/*
 * Holds the bindable state for the open-URL question: the starting Url, scan data and a web events
 * bridge, each raising change notification through SetProperty. RefreshCommand reloads
 * WebViewHybrid, which must be assigned from outside; while it is null the command does nothing.
 */
using System.Windows.Input;
using Xamarin.Forms;
using GarmeRia.UI.PagesWithSubviews.ViewModels;
using GarmeRia.Mobile.Web.Components;
using GarmeRia.Mobile.Web.Models;

namespace GarmeRia.Package.Survey.Subviews
{
    public class QuestionOpenUrlViewModel : ViewModelBase, IQuestionOpenUrlViewModel
    {
        IScanData _scanData;
        IWebEventsBridge _webEvents;
        string _url;

        public WebViewHybrid WebViewHybrid { get; set; }

        public ICommand RefreshCommand { get; }

        public IScanData ScanData
        {
            get { return _scanData; }
            set
            {
                SetProperty (ref _scanData, value);
            }
        }

        public IWebEventsBridge WebEvents
        {
            get { return _webEvents; }
            set
            {
                SetProperty (ref _webEvents, value);
            }
        }

        public string Url
        {
            get { return _url; }
            set
            {
                SetProperty (ref _url, value);
            }
        }

        public QuestionOpenUrlViewModel(string startingUrl)
        {
            // Assigned through the property, so the starting Url is notified like any later
            // change.
            Url = startingUrl;
            RefreshCommand = new Command (RefreshAction);
        }


        void RefreshAction ()
        {
            WebViewHybrid?.Refresh ();
        }
    }
}
