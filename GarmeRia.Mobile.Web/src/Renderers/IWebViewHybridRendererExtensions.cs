/*
 * Shared logic for platform web view renderers: deciding when a property change needs a reload,
 * and loading the view's content into the native control. ElementPropertyChanges reacts to a
 * change of InputSource, or of the property the current source reads, by running Refresh on the UI
 * thread. Refresh switches on InputSource, calls the matching native load method, and returns
 * whether content was loaded.
 */
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Mobile.Web.Components;
using GarmeRia.Mobile.Web.Models;
using System;
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Mobile.Web.Renderers
{
    public static class IWebViewHybridRendererExtensions
    {
        public static void ElementPropertyChanges(this IWebViewHybridRenderer renderer, string property, WebViewHybrid view, INativeWebView native)
        {
            // Changing the source kind always reloads, whatever the other properties hold.
            if (property == nameof(WebViewHybrid.InputSource))
            {
                ThreadHelper.RunOnUiThread(async () =>
                {
                    await renderer.Refresh(view, native);
                });
            }
            else if ((property == nameof(WebViewHybrid.Dom)
                && view.InputSource == WebInputSource.Dom)
                || (property == nameof(WebViewHybrid.Html)
                && view.InputSource == WebInputSource.Html)
                || (property == nameof(WebViewHybrid.OsResourcePath)
                && view.InputSource == WebInputSource.OsResource)
                || (property == nameof(WebViewHybrid.Url)
                && view.InputSource == WebInputSource.Url))
            {
                // The bool that Refresh returns is discarded here.
                ThreadHelper.RunOnUiThread(async () =>
                {
                    await renderer.Refresh(view, native);
                });
            }
        }

        public static async Task<bool> Refresh(this IWebViewHybridRenderer renderer, WebViewHybrid view, INativeWebView native)
        {
            if (view == null)
            {
                Log.Warning("Can not refresh the webview yet, it is null!!!");
                return false;
            }

            switch (view.InputSource)
            {
                case WebInputSource.Dom:
                    if (view.Dom != null)
                    {
                        // The DOM is rendered again on each refresh, so dynamic nodes are
                        // re-evaluated.
                        string content = await view.Dom.GetString();
                        string baseUri = view.Dom.BaseUri;
                        if (string.IsNullOrWhiteSpace(baseUri))
                        {
                            Log.Info("baseUri is not set, using the OS root path.");
                            // Falls back to the platform path of index.html, so relative links
                            // resolve next to it.
                            baseUri = GarmeRiaWeb.WebOsHelper.GetOsResourcePath("index.html");
                        }

                        native.LoadHtmlWithBaseUrl(content, baseUri);
                        return true;
                    }
                    // A null Dom loads nothing and reports false, so the native view is not
                    // called.
                    return false;
                case WebInputSource.OsResource:
                    if (!string.IsNullOrWhiteSpace(view.OsResourcePath))
                    {
                        native.LoadOsResource(view.OsResourcePath);
                        return true;
                    }
                    return false;
                case WebInputSource.Html:
                    if (!string.IsNullOrWhiteSpace(view.Html))
                    {
                        native.LoadHtml(view.Html);
                        return true;
                    }
                    return false;
                case WebInputSource.Url:
                    if (!string.IsNullOrWhiteSpace(view.Url))
                    {
                        native.LoadUrl(view.Url);
                        return true;
                    }
                    return false;
                // Unset clears the view with empty HTML and counts as a successful load.
                case WebInputSource.Unset:
                    native.LoadHtml("");
                    return true;
            }
            // Reached only for enum values not listed above.
            return false;
        }
    }
}
