/*
 * Forwards reports of page loading start, loading finish and resource errors to optional handler
 * delegates. Each method invokes its delegate if one is set and does nothing otherwise; msg
 * defaults to null.
 */
using GarmeRia.Mobile.Web.Renderers;
using System;

namespace GarmeRia.Mobile.Web.Models
{
    public class WebEventsBridge : IWebEventsBridge
    {
        public Action<string> OnLoadingStart {  get; set; }
        public Action<bool, string, string> OnLoadingFinished { get; set; }
        public Action<string, string> OnResourceError { get; set; }

        public void PageLoadingStarted(string uri)
        {
            OnLoadingStart?.Invoke(uri);
        }

        public void PageLoadingFinished(bool success, string uri, string msg = null)
        {
            OnLoadingFinished?.Invoke(success, uri, msg);
        }

        public void PageResourceError(string uri, string msg = null)
        {
            OnResourceError?.Invoke(uri, msg);
        }
    }
}
