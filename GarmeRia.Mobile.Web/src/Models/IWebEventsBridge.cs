/*
 * Callbacks for page load start, resource errors and load completion. Each gets the URI, and
 * errors and completion also take an optional message.
 */
namespace GarmeRia.Mobile.Web.Models
{
  public interface IWebEventsBridge
  {
    void PageLoadingStarted(string uri);
    void PageResourceError(string uri, string msg = null);
    void PageLoadingFinished(bool success, string uri, string msg = null);
  }
}
