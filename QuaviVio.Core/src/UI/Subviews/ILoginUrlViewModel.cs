/*
 * Read-only contract exposing a URL string, an IScanData value and an IWebEventsBridge.
 */
using System.Security.Principal;
using GarmeRia.Mobile.Web.Models;

namespace QuaviVio.Core.UI.Subviews
{
    public interface ILoginUrlViewModel
    {
        string Url { get; }
        IScanData ScanData { get; }
        IWebEventsBridge WebEvents { get; }
    }
}
