/*
 * Contract for starting and stopping a repeating job of serviceType, identified by jobId.
 */
using System;
using Android.App;
using Android.Content;

namespace GarmeRia.DataTransfer.Android.Services
{
    interface IBackgroundServiceImpl
    {
        void Start(Context context, Type serviceType, int jobId, long retryEveryMs);
        void Stop(Context context, int jobId);
    }
}
