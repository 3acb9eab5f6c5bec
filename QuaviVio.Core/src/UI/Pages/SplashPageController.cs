/*
 * Splash screen controller that logs each lifecycle call and holds deep links back until the
 * splash is unloaded. PerformDeepLinkAsync only records the route and parameters and returns
 * false. OnUnload then resends them as a DeepLinkMessage through the messaging service found in
 * the running app's container, so the link is handled after the splash has gone.
 */
using QuaviVio.Core.Services;
using GarmeRia.Core;
using GarmeRia.Core.Models;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.UI.PagesWithSubviews.Controllers;
using GarmeRia.UI.PagesWithSubviews.Pages;
using GarmeRia.UI.PagesWithSubviews.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.Pages
{
    public class SplashPageController : GarmeRia.UI.PagesWithSubviews.Controllers.BodyPageController, IDeepLinkController
    {
        // Store deep link information for when page is closed
        // Unfortunately, we may not have a Messaging Service at the time the deep link is received
        // Store the information ad then redirect when the Page is being unloaded
        private string _deepLinkNav;
        /// <summary>
        /// Holds the same dictionary that was passed in; it is sent unchanged with the route in
        /// OnUnload.
        /// </summary>
        private IDictionary<string, string> _deepLinkInfo;

        public Task<bool> PerformDeepLinkAsync(string navRoute, IDictionary<string, string> info)
        {
            GarmeRia.Core.Log.Info($"SplashPageController.PerformDeepLinkAsync()");
            GarmeRia.Core.Log.Info($"SplashPageController.PerformDeepLinkAsync navRoute : {navRoute}");
            // Each parameter is logged as a key and value, tab-indented under the route line.
            foreach (var key in info.Keys)
            {
                GarmeRia.Core.Log.Info($"\tSplashPageController.PerformDeepLinkAsync {key} : {info[key]}");
            }

            // A later call overwrites an earlier one, so only the last deep link received is
            // forwarded.
            _deepLinkNav = navRoute;
            _deepLinkInfo = info;

            return Task.FromResult(false);
        }

        public override void OnLoad()
        {
            GarmeRia.Core.Log.Info($"SplashPageController.OnLoad()");
            base.OnLoad();
        }

        public override void OnAppearing()
        {
            GarmeRia.Core.Log.Info($"SplashPageController.OnAppearing()");
            base.OnAppearing();
        }

        public override void OnBound(PageBase page)
        {
            GarmeRia.Core.Log.Info($"SplashPageController.OnBound()");

            base.OnBound(page);
        }

        public override bool OnBackButton()
        {
            GarmeRia.Core.Log.Info($"SplashPageController.OnBackButton()");
            return base.OnBackButton();
        }

        public override void OnDisappearing()
        {
            GarmeRia.Core.Log.Info($"SplashPageController.OnDisappearing()");
            base.OnDisappearing();
        }

        public override void OnUnload()
        {
            GarmeRia.Core.Log.Info($"SplashPageController.OnUnload() - {_deepLinkNav ?? "noNav"}");
            base.OnUnload();

            // A route equal to "survey", compared case-sensitively, is never forwarded; any other
            // stored route is.
            if (_deepLinkNav != null && !_deepLinkNav.Equals("survey"))
            {
                GarmeRia.Core.Log.Info($"SplashPageController.OnUnload() - _deepLinkNav != null");

                // If we have a deep link, pass it on
                if (Xamarin.Forms.Application.Current != null)
                {
                    // The messaging service is resolved here rather than injected; if the app
                    // isn't a QuaviVioApp or has no container, the link is skipped silently.
                    var app = Xamarin.Forms.Application.Current as QuaviVioApp;

                    if (app != null && app.Ioc != null)
                    {
                        app.Ioc.Get<IMessagingService>().Send(new QuaviVio.Core.UI.Messages.DeepLinkMessage(_deepLinkNav, _deepLinkInfo));
                    }
                }
            }
        }
    }
}
