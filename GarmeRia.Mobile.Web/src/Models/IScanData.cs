/*
 * Receives data strings and URL requests, and decides per URL whether to override it.
 */
namespace GarmeRia.Mobile.Web.Models
{

  public interface IScanData
  {
    void DataReceived(string data);
    bool OverrideUri(string url);
    void UrlRequested(string url);
  }
}
