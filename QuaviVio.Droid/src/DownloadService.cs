/*
 * Runs one foreground data download of the live QuaviVioApp as a started Android service, then
 * stops the service when the download ends. OnStartCommand starts RefreshAppData on a pool thread
 * and keeps the task in _task. Both methods share _task: while it is set, later start commands do
 * nothing, and RefreshAppData clears it before calling StopSelf.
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
    public class DownloadService : Service
    {
        /// <summary>
        /// Non-null only while a download is running; cleared when starting fails and in
        /// RefreshAppData's finally block.
        /// </summary>
        Task _task;

        public override IBinder OnBind(Intent intent)
        {
            // Returning null means clients cannot bind to this service; it can only be started.
            return null;
        }

        public override void OnCreate()
        {

        }

        [return: GeneratedEnum]
        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            if (_task == null)
            {
                try
                {
                    Xamarin.Forms.Application app = Xamarin.Forms.Application.Current;
                    if (app is QuaviVioApp quaviVioApp)
                    {
                        _task = Task.Run(async () => await RefreshAppData(quaviVioApp));
                    }
                    else
                    {
                        // Without a live QuaviVioApp nothing runs and the service keeps running,
                        // because StopSelf is only called from RefreshAppData.
                        Log.Error("Current App is not live, cannot update");
                    }

                }
                catch (Exception e)
                {
                    _task = null;
                    Log.Error("Error starting task", e);
                }

            }

            // Sticky lets Android recreate the service after it is killed, which calls
            // OnStartCommand again.
            return StartCommandResult.Sticky;
        }

        private async Task RefreshAppData(QuaviVioApp quaviVioApp)
        {
            try
            {
                Log.Info("DownloadService.RefreshAppData()");
                await quaviVioApp.DownloadForeground();
            }
            catch (Exception e)
            {
                Log.Error("Error while processing RefreshAppData()", e);
            }
            finally
            {
                _task = null;
                StopSelf();
            }
        }
    }
}
