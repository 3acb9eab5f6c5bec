using QuaviVio.Core.Services;
using QuaviVio.Core.UI.Messages;
using QuaviVio.Core.UI.Pages;
using GarmeRia.Core;
using GarmeRia.Device.Services;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Package.Authentication;
using GarmeRia.UI.PagesWithSubviews;
using GarmeRia.UI.PagesWithSubviews.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuaviVio.Core
{
    /// <summary>
    /// Quavivio application. Tracks whether the app is in the foreground and clears user data on exit.
    /// </summary>
    public partial class QuaviVioApp : ApplicationPaged
    {
        private static readonly Dictionary<string, string> LEGACY_MAP = new Dictionary<string, string> {
            { "home", "survey" },
            { "welcome", "survey" },
            { "survey_status", "survey" },
            { "surveyList", "survey" },
            { "earnings", "earnings" },
            { "communitysurveys", "communitysurveys" },
            { "invite_friend", "invite_friend" },
            { "settings", "settings" },
            { "update_profile", "settings" },
            { "change_language", "settings" },
            { "change_number", "settings" },
            { "contact", "settings" },
            { "help", "settings" },
        };

        /// <summary>
        /// Is the app in the foreground
        /// </summary>
        public static bool InForeground { get; private set; } = false;

        /// <summary>
        /// Exit the application
        /// </summary>
        private async void ExitApplication()
        {
            // Both tasks only ever set this to true, and it is read only after WhenAll has
            // finished, so it holds true if either clear failed.
            var failure = false;

            // Run DB clearing on background threads to avoid blocking the UI thread,
            // and wait for the deletes to complete before continuing.
            await System.Threading.Tasks.Task.WhenAll(
                System.Threading.Tasks.Task.Run(async () =>
                {
                    // Exceptions are caught inside each task so WhenAll never throws here; in an
                    // async void method an escaping exception has no caller to catch it.
                    try
                    {
                        // Survey package: clear cached survey data so the next login
                        // does not inherit stale survey state.
                        await this.Ioc.Get<GarmeRia.Package.Survey.Services.SurveyCacher>().ClearAllDataAsync();
                    }
                    catch (Exception ex)
                    {
                        Log.Critical("Exception in async clearing of Survey data", ex);
                        failure = true;
                    }
                }),
                System.Threading.Tasks.Task.Run(async () =>
                {
                    try
                    {
                        await this.Ioc.Get<QuaviVio.Core.Services.QuaviVioService>().ClearUserData();
                    }
                    catch (Exception ex)
                    {
                        Log.Critical("Exception in async clearing of QuaviVioService data", ex);
                        failure = true;
                    }
                })
            );

            // TryGet can return null, so a missing Authentication registration takes the else
            // branch.
            Authentication auth = (Authentication)this.Ioc.TryGet(typeof(Authentication));

            // Authentication data is cleared only when both stores were cleared, so a failed wipe
            // leaves the user signed in.
            if (auth != null && !failure)
            {
                auth.ClearAllData();

                // Clear busy indicator before navigating away (EnterApplication → LoginPage).
                if (this._pageController?.IsBusy != null)
                {
                    this._pageController.IsBusy = false;
                }

                this.EnterApplication();
            }
            else
            {
                // Not logged in or clearing failed — still clear busy so the user isn't stuck
                // on a busy indicator.
                if (this._pageController?.IsBusy != null)
                {
                    this._pageController.IsBusy = false;
                }
                // Either part may be empty, but at least one is always present on this branch.
                Log.Critical("Unable to exit the application. " +
                    (auth == null ? "Auth is null. " : "") +
                    (failure ? "A failure happened during clearing out data." : ""));
            }
        }
    }
}
