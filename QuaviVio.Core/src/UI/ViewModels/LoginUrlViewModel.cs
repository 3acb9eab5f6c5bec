/*
 * The view model backs the web view on the login page. It records requested URLs in a history list
 * and uses that list to step back inside the web view when back is pressed. URLs without an
 * internal=1 query marker are handed to the device to open externally, and IsBusy is toggled
 * around page loads. It serves as its own web-event bridge and scan-data receiver.
 */
using System;
using System.Collections.Generic;
using QuaviVio.Core.UI.Components;
using QuaviVio.Core.UI.Pages;
using QuaviVio.Core.UI.Subviews;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.Mobile.Web.Models;
using GarmeRia.Package.Translator;
using GarmeRia.UI.PagesWithSubviews.ViewModels;

namespace QuaviVio.Core.UI.ViewModels
{
    public class LoginUrlViewModel : ViewModelBase, ILoginUrlViewModel, IWebEventsBridge, IScanData
    {
        readonly IDeviceService _deviceService;

        string _url;
        /// <summary>
        /// Every non-empty URL passed to UrlRequested is appended here. OnBackButton removes
        /// entries from the end.
        /// </summary>
        List<string> _urlHistory = new List<string>();

        public LoginUrlViewModel(IDeviceService deviceService)
        {
            _deviceService = deviceService ?? throw new ArgumentNullException(nameof(deviceService));
        }

        public Action OnBackAction { get; set; }

        public string Url
        {
            get => _url;
            set
            {
                SetProperty(ref _url, value);
            }
        }

        public IScanData ScanData => this;

        public IWebEventsBridge WebEvents => this;
        
        public override bool OnBackButton()
        {
            if (Page is LoginPage page)
            {
                if (page.Body is LoginUrl body)
                {
                    // With history [A, B, C] the count is 3, so B is loaded and both C and B are
                    // removed, leaving [A]. B is recorded again only if UrlRequested is called for
                    // it.
                    var count = _urlHistory.Count;
                    if (count >= 2)
                    {
                        var url = _urlHistory[count - 2];
                        _urlHistory.RemoveAt(count - 1);
                        _urlHistory.RemoveAt(count - 2);
                        body.WebView.LoadUrl(url);
                        return true;
                    }
                }
            }
            // Reached when the history has fewer than two entries or the page is not a LoginPage
            // showing a LoginUrl body.
            if (OnBackAction != null)
            {
                OnBackAction();
                return true;
            }
            return false;
        }

        public void DataReceived(string data)
        {
        }
        
        public bool OverrideUri(string uri)
        {
            // The Uri constructor throws on a relative or malformed string, and that exception is
            // not caught here.
            var validUri = new Uri(uri);
            var query = validUri.Query;
            // Query starts with "?", so a match can never be at index 0. For "?a=1&Internal=1" the
            // index is 5, and false is returned so the web view loads the URL itself.
            if(!string.IsNullOrEmpty(query) && query.IndexOf("internal=1", StringComparison.InvariantCultureIgnoreCase) > 0)
            {
                return false;
            }
            Log.Info("Overridding " + uri);
            // Returns true at once so the web view does not navigate. The launch result is handled
            // later off the UI thread.
            ThreadHelper.RunOffUiThread(async () =>
            {
                var b = false;
                try
                {
                    b = await _deviceService.LaunchUriAsync(uri);
                }
                catch (Exception ex)
                {
                    b = false;
                    Log.Error("Error launching " + uri, ex);
                }
                // A false result and a thrown exception both lead to the same error dialog.
                if (!b)
                {                    
                    // The URI entry in the dictionary fills the #URI# placeholder in the
                    // translated message.
                    Page.ShowDialogError(QuickTranslate.DialogError, Translate.GetTranslation("dialog.error_no_external_interface", "No application found that can support #URI#", new Dictionary<string, string> { { "URI", uri } }), null);
                    Log.Error("Unable to open " + uri + " externally.");
                }
            });
            return true;
        }

        public void UrlRequested(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                _urlHistory.Add(url);
            }
        }

        public void PageLoadingStarted(string uri)
        {
            IsBusy = true;
        }

        public void PageResourceError(string uri, string msg)
        {
        }

        public void PageLoadingFinished(bool success, string uri, string msg = null)
        {
            IsBusy = false;
            // Only failed loads that come with a message show a dialog. The message is used as
            // both the shown text and the detail.
            if (!success && !string.IsNullOrEmpty(msg))
            {
                Page.ShowDialogSystemError(msg, msg);
            }
        }


    }
}
