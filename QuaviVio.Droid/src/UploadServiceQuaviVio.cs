/*
 * Started upload service that logs each phase. After the shared post-upload step, it runs the
 * foreground upload of the live app.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Content.Res;
using GarmeRia.Core;
using GarmeRia.DataTransfer.Android.Services;
using Xamarin.Forms;
using QuaviVio.Core;
using System.Threading.Tasks;

namespace QuaviVio.Driod
{
    [Service]
    public class UploadServiceQuaviVio : UploadService
    {
        public override async Task PreUpload()
        {
            await base.PreUpload();
            Log.Info("UploadServiceQuaviVio.PreUpload()");
        }

        public override async Task PostUpload()
        {
            await base.PostUpload();
            Log.Info("UploadServiceQuaviVio.PostUpload()");

            // If there is no current application, or it is not a QuaviVioApp, the post-upload step
            // ends after logging.
            if (Xamarin.Forms.Application.Current != null)
            {
                QuaviVioApp quaviVioApp = Xamarin.Forms.Application.Current as QuaviVioApp;
                if (quaviVioApp != null)
                {
                    await quaviVioApp.UploadForeground();
                }
            }
        }

    }
}
