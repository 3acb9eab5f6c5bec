// Stands in for the Android side of GarmeRia.Mobile.Web's WebViewHybrid (its renderer and INativeWebView) and for
// GarmeRiaWebAndroid's OsHelperAndroid (IWebOsHelper): prints what is loaded and each script run,
// and lets the console call the page's JavaScript bridge callbacks (`js NAME [JSON]`).
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarmeRia.Mobile.Web.Components;
using GarmeRia.Mobile.Web.Renderers;
using GarmeRia.Mobile.Web.Services;
using Xamarin.Forms;

namespace Host.App
{
	public class NativeWebViewHost : INativeWebView, IWebViewHybridRenderer
	{
		const int MaxShown = 4000;
		readonly WebViewHybrid _view;
		string _loaded;

		NativeWebViewHost(WebViewHybrid view) => _view = view;

		public static NativeWebViewHost Current { get; private set; }

		/// <summary>The screen line of a hybrid web view; attaches the native side the first time it is shown.</summary>
		public static string Show(View view)
		{
			if (!(view is WebViewHybrid web))
				return null;
			if (!(web.NativeWebView is NativeWebViewHost native)) {
				web.NativeWebView = native = new NativeWebViewHost(web);
				web.PropertyChanged += (s, e) => native.ElementPropertyChanges(e.PropertyName, web, native);
				native.Reload();
			}
			Current = native;
			var callbacks = web.JavaScriptBridge?.GetJavaScriptCallbacks().Select(c => c.JavaScriptMethod) ?? Enumerable.Empty<string>();
			return "web view: " + native._loaded + " | js: " + string.Join(", ", callbacks);
		}

		/// <summary>`js NAME [JSON]`: what the page's script does when it calls the bridge.</summary>
		public static string CallBridge(string rest)
		{
			var parts = rest.Split(' ', 2);
			var callback = Current?._view.JavaScriptBridge?.GetJavaScriptCallback(parts[0]);
			if (callback == null)
				return "no web view with a JavaScript callback " + parts[0];
			// Android calls the bridge on its JavaBridge thread, not the UI thread.
			Task.Run(() => {
				try {
					callback.CallbackAction(parts.Length > 1 ? parts[1] : "");
				} catch (Exception e) {
					GarmeRia.Core.Log.Critical("JavaScript callback " + parts[0] + " failed", e);
				}
			});
			return null;
		}

		async void Reload() => await this.Refresh(_view, this);

		static string Cut(string text) => text.Length <= MaxShown ? text : text.Substring(0, MaxShown) + "... (" + text.Length + " chars)";

		public void ExecuteJavaScript(string javaScript) => HostActivity.Print("(web view runs script) " + Cut(javaScript));

		public void LoadHtml(string html) => LoadHtmlWithBaseUrl(html, null);

		public void LoadHtmlWithBaseUrl(string html, string basePath)
		{
			_loaded = "html (" + html.Length + " chars" + (basePath == null ? "" : ", base " + basePath) + ")";
			HostActivity.Print("(web view loads " + _loaded + ")\n" + Cut(html));
		}

		public void LoadOsResource(string relativePath)
		{
			_loaded = "resource " + relativePath;
			HostActivity.Print("(web view loads " + _loaded + ")");
		}

		public void LoadUrl(string url)
		{
			_loaded = "url " + url;
			HostActivity.Print("(web view loads " + _loaded + ")");
		}

		public void Refresh()
		{
			HostActivity.Print("(web view reloads)");
			Reload();
		}
	}

	public class WebOsHelperHost : WebOsHelperBase
	{
		public override string AppDirectory => HostActivity.DataDirectory;

		public override string GetOsResourcePath(string relativePath) => "file://" + Path.Combine(FileSystemMobileHost.Assets, relativePath);

		public override Task<string> ReadOsResource(string relativePath) => File.ReadAllTextAsync(Path.Combine(FileSystemMobileHost.Assets, relativePath));
	}
}
