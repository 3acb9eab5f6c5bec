namespace GarmeRia.Mobile.Web.Renderers
{
  /// <summary>
  /// Marks a platform renderer of WebViewHybrid. The renderer hands its element's property
  /// changes to ElementPropertyChanges and loads content through Refresh, the shared extensions in
  /// IWebViewHybridRendererExtensions.
  /// </summary>
  public interface IWebViewHybridRenderer
  {
  }
}
