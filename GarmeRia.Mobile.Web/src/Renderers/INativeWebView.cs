/*
 * Operations a platform web view exposes: running JavaScript; loading HTML, optionally with a base
 * URL; loading an OS resource or a URL; and refreshing.
 */
namespace GarmeRia.Mobile.Web.Renderers
{
  public interface INativeWebView
  {
    void ExecuteJavaScript(string javaScript);
    void LoadHtml(string html);
    void LoadHtmlWithBaseUrl(string html, string basePath);
    void LoadOsResource(string relativePath);
    void LoadUrl(string url);
    void Refresh();
  }
}
