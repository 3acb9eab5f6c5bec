/*
 * Runs a subclass's Run method repeatedly on a thread-pool timer. Start stores the application
 * context and either creates the timer or re-times the existing one. Each tick calls Run unless
 * Stop has set the stop flag. Stop disables the timer and disposes it off the UI thread.
 */
using System;
using System.Threading;
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using Android.App;
using Android.Content;
using Android.OS;

namespace GarmeRia.DataTransfer.Android.Services
{
    public interface IForegroundServiceImpl
    {
        void Start(Context context, long retryEveryMs, long delayStartMs);
        void Stop(Context context);
    }

    public abstract class ForegroundServiceRepeatedTimerImpl<TService> : IForegroundServiceImpl where TService : Service
    {
        private Context           _appContext;
        /// <summary>
        /// Stop writes this flag and timer threads read it, so any tick already queued when Stop
        /// runs skips Run.
        /// </summary>
        private volatile bool  _requestStop;
        private Timer          _timer;

        abstract public void Run(Context context);   // Define in a child.  No implementation

        public ForegroundServiceRepeatedTimerImpl()
        {

        }

        public void Start(Context context, long retryEveryMs, long delayStartMs)
        {
            _appContext = context.ApplicationContext;
            _requestStop = false;

            if (_timer != null)
            {
                // Re-timing uses retryEveryMs as the first due time, so delayStartMs only applies
                // when the timer is created.
                _timer.Change(retryEveryMs, retryEveryMs);

            }
            else
            {
                _timer = new Timer(TimerCallbackMethod, null, delayStartMs, retryEveryMs);
            }
        }

        private void TimerCallbackMethod(object state)
        {
            if (_requestStop == false)
            {
                Log.Info($"abstract {nameof(ForegroundServiceRepeatedTimerImpl<TService>)} method {nameof(TimerCallbackMethod)}()");
                Run(_appContext);
            }
        }

        public void Stop(Context context)
        {
            _requestStop = true;
            if (_timer != null)
            {
                Timer cancel = _timer;
                _timer = null;
                // The value -1 is Timeout.Infinite, so no further ticks are scheduled before
                // disposal.
                cancel.Change(-1, -1);
                ThreadHelper.RunOffUiThread(async () =>
                {
                    await cancel.DisposeAsync();
                });
            }
        }
    }
}
