using System;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.Util;
using AndroidX.Core.App;
using QuaviVio.Core;
using GarmeRia.Core;
using GarmeRia.DataTransfer.Android.Services;
using GarmeRia.FileSystem.NetStandardAndroid;
using GarmeRia.Messaging.Common;
using GarmeRia.Messaging.Common.Services;
using Environment = System.Environment;

namespace QuaviVio.Driod
{
    /// <summary>
    /// Schedules UploadServiceQuaviVio through the alarm manager. SERVICE_ID sets this alarm apart
    /// from the download alarm, so the two values must differ.
    /// </summary>
    [BroadcastReceiver]
    public class UploadServiceForeground : ForegroundServiceAlarmManagerImpl<UploadServiceQuaviVio>
    {
        /// <summary>
        /// Must stay distinct from DownloadServiceForeground.SERVICE_ID (15281) and
        /// UploadServiceBackground.SERVICE_ID.
        /// </summary>
        public const int SERVICE_ID = 15280;

        public override int ServiceCode
        {
            get => SERVICE_ID;
        }
    }

}
