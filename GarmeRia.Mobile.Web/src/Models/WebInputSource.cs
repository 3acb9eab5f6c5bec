/*
 * Kinds of web content. Lower values win in WebViewHybrid.UpdateInputSource, and Unset is
 * int.MaxValue so every real kind beats it.
 */
namespace GarmeRia.Mobile.Web.Models
{
  public enum WebInputSource
  {
    Dom,
    OsResource,
    Html,
    Url,
    Unset = int.MaxValue
  }
}
