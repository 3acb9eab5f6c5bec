/*
 * View model for a question that opens a URL, holding the URL, a web events bridge, scan data and
 * a refresh command.
 */
using System.Windows.Input;
using GarmeRia.Mobile.Web.Models;

namespace GarmeRia.Package.Survey.Subviews
{
    public interface IQuestionOpenUrlViewModel
    {
        string Url { get; set; }
        IWebEventsBridge WebEvents { get; set; }
        IScanData ScanData { get; set; }
        ICommand RefreshCommand { get; }

    }
}
