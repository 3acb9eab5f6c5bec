/*
 * View model for a question shown in a hybrid web view, giving its DOM and its web event and
 * JavaScript bridges; only the web view and the events bridge can be set.
 */
using GarmeRia.Mobile.Web.Components;
using GarmeRia.Mobile.Web.Dom;
using GarmeRia.Mobile.Web.Models;

namespace GarmeRia.Package.Survey.Subviews
{
    public interface IWebViewQuestionBrowserViewModel
    {
        WebViewHybrid WebViewHybrid { get; set; }
        IDom WebViewDom { get; }
        IWebEventsBridge WebEvents { get; set; }
        IJavaScriptBridge JsBridge { get; }
    }
}
