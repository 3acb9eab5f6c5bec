/*
 * A Xamarin.Forms view that holds what a platform web view should show, plus bridge objects, and
 * passes JavaScript calls to the native view. Content comes from one of four bindable sources: a
 * DOM, an OS resource path, an HTML string or a URL. Each source's property-changed callback
 * records its kind in InputSource through UpdateInputSource. The Load methods clear every source
 * before setting one, so InputSource ends as that source's kind. The native side is reached
 * through NativeWebView, which must be assigned before CallJavaScript or Refresh can do their
 * work.
 */
using GarmeRia.Device.Extensions;
using GarmeRia.Mobile.Web.Dom;
using GarmeRia.Mobile.Web.Models;
using GarmeRia.Mobile.Web.Renderers;
using Xamarin.Forms;
using GarmeRia.Core;

namespace GarmeRia.Mobile.Web.Components
{
  public class WebViewHybrid : View
  {
    #region API
    // Binding Properties
    public readonly static BindableProperty JavaScriptBridgeProperty = BindableProperty.Create(
        nameof(JavaScriptBridge), typeof(IJavaScriptBridge), typeof(WebViewHybrid), null, BindingMode.OneWay);

    public readonly static BindableProperty ScanDataProperty = BindableProperty.Create(
        nameof(ScanData), typeof(IScanData), typeof(WebViewHybrid), null, BindingMode.OneWay);

    public readonly static BindableProperty WebEventsBridgeProperty = BindableProperty.Create(
        nameof(WebEventsBridge), typeof(IWebEventsBridge), typeof(WebViewHybrid), null, BindingMode.OneWay);

    // Input Source
    private readonly static WebInputSource DefaultInputSource = WebInputSource.Unset;
    /// <summary>
    /// Starts as Unset, the largest enum value, so the first non-empty source set on a fresh view
    /// always wins the comparison in UpdateInputSource.
    /// </summary>
    public readonly static BindableProperty InputSourceProperty = BindableProperty.Create(
        nameof(InputSource), typeof(WebInputSource), typeof(WebViewHybrid), DefaultInputSource, BindingMode.OneWay);

    // DOM Input Source
    public readonly static BindableProperty DomProperty = BindableProperty.Create(
        nameof(Dom), typeof(IDom), typeof(WebViewHybrid), null, BindingMode.OneWay, propertyChanged: DomChanged);

    // OS Resource Input Source
    public readonly static BindableProperty OsResourcePathProperty = BindableProperty.Create(
        nameof(OsResourcePath), typeof(string), typeof(WebViewHybrid), null, BindingMode.OneWay, propertyChanged: OsResourceChanged);

    // Html Input Source
    public readonly static BindableProperty HtmlProperty = BindableProperty.Create(
        nameof(Html), typeof(string), typeof(WebViewHybrid), null, BindingMode.OneWay, propertyChanged: HtmlChanged);

    // Url Input Source
    public readonly static BindableProperty UrlProperty = BindableProperty.Create(
        nameof(Url), typeof(string), typeof(WebViewHybrid), null, BindingMode.OneWay, propertyChanged: UrlChanged);
    #endregion

    #region Public Properties
    /// <summary>
    /// Assigned from outside the view. CallJavaScript only logs and returns while this is null.
    /// </summary>
    public INativeWebView NativeWebView { get; set; }

    public void CallJavaScript(string javaScript)
    {
      if (NativeWebView == null)
      {
        Log.Critical("Trying to call javascript when the renderer has not been created yet");
        return;
      }
      // Copies the reference before queueing, so the queued action uses the view present at call
      // time even if NativeWebView is reassigned before it runs.
      var nv = NativeWebView;
      ThreadHelper.RunOnUiThread(() =>
      {
        nv.ExecuteJavaScript(javaScript);
      });
    }

    public void ClearData()
    {
      ClearInputSources();
    }

    public void LoadDom(IDom dom)
    {
      // Clearing first resets InputSource to Unset, so the source set next is recorded even if it
      // ranks after the previous one. It also makes reloading an identical value count as a
      // property change. LoadOsResource, LoadHtml and LoadUrl rely on the same step.
      ClearInputSources();
      Dom = dom;
    }

    public void LoadOsResource(string osResourcePath)
    {
      ClearInputSources();
      OsResourcePath = osResourcePath;
    }

    public void LoadHtml(string html)
    {
      ClearInputSources();
      Html = html;
    }

    public void LoadUrl(string url)
    {
      ClearInputSources();
      Url = url;
    }

    public void Refresh()
    {
      NativeWebView.Refresh();
    }

    private void ClearInputSources()
    {
      // InputSource is reset before the nulls are written. The change callbacks ignore null and
      // empty values, so these assignments leave it at Unset.
      InputSource = WebInputSource.Unset;
      Dom = null;
      OsResourcePath = null;
      Html = null;
      Url = null;
    }

    public IJavaScriptBridge JavaScriptBridge
    {
      get { return (IJavaScriptBridge)GetValue(JavaScriptBridgeProperty); }
      set { SetValue(JavaScriptBridgeProperty, value); }
    }

    public IScanData ScanData
    {
      get { return (IScanData)GetValue(ScanDataProperty); }
      set { SetValue(ScanDataProperty, value); }
    }

    public IWebEventsBridge WebEventsBridge
    {
      get { return (IWebEventsBridge)GetValue(WebEventsBridgeProperty); }
      set { SetValue(WebEventsBridgeProperty, value); }
    }

    public WebInputSource InputSource
    {
      get { return (WebInputSource)GetValue(InputSourceProperty); }
      // The setter is private. Within this class, only ClearInputSources and UpdateInputSource
      // assign it.
      private set { SetValue(InputSourceProperty, value); }
    }

    /// <summary>
    /// Records inputSource only when its enum value is lower than the current one, giving the order
    /// Dom &lt; OsResource &lt; Html &lt; Url &lt; Unset. For example, with InputSource at Html
    /// (2), setting Dom (0) switches it to Dom, while setting Url (3) leaves it at Html. The return
    /// value tells whether the switch happened, and the callbacks here ignore it.
    /// </summary>
    private static bool UpdateInputSource(WebViewHybrid view, WebInputSource inputSource)
    {
      var result = inputSource < view.InputSource;
      if (result)
      {
        view.InputSource = inputSource;
      }
      return result;
    }

    public IDom Dom
    {
      get { return (IDom)GetValue(DomProperty); }
      set { SetValue(DomProperty, value); }
    }

    private static void DomChanged(BindableObject bindable, object oldValue, object newValue)
    {
      // Only a non-null DOM counts, so setting null never changes InputSource.
      if (newValue != null)
      {
        var w = (WebViewHybrid)bindable;
        UpdateInputSource(w, WebInputSource.Dom);
      }
    }

    public string OsResourcePath
    {
      get { return (string)GetValue(OsResourcePathProperty); }
      set { SetValue(OsResourcePathProperty, value); }
    }

    private static void OsResourceChanged(BindableObject bindable, object oldValue, object newValue)
    {
      var newString = (string)newValue;
      // Null or empty paths are ignored, so clearing this property leaves InputSource as it was.
      // HtmlChanged and UrlChanged apply the same rule.
      if (!string.IsNullOrEmpty(newString))
      {
        var w = (WebViewHybrid)bindable;
        UpdateInputSource(w, WebInputSource.OsResource);
      }
    }

    public string Html
    {
      get { return (string)GetValue(HtmlProperty); }
      set { SetValue(HtmlProperty, value); }
    }

    private static void HtmlChanged(BindableObject bindable, object oldValue, object newValue)
    {
      var newString = (string)newValue;
      if (!string.IsNullOrEmpty(newString))
      {
        var w = (WebViewHybrid)bindable;
        UpdateInputSource(w, WebInputSource.Html);
      }
    }

    public string Url
    {
      get { return (string)GetValue(UrlProperty); }
      set { SetValue(UrlProperty, value); }
    }

    private static void UrlChanged(BindableObject bindable, object oldValue, object newValue)
    {
      var newString = (string)newValue;
      if (!string.IsNullOrEmpty(newString))
      {
        var w = (WebViewHybrid)bindable;
        UpdateInputSource(w, WebInputSource.Url);
      }
    }
    #endregion
  }
}
