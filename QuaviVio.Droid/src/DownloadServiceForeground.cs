/*
 * Ties DownloadService to the shared alarm-manager receiver base class and gives it its own
 * service code.
 */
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
    [BroadcastReceiver]
    public class DownloadServiceForeground : ForegroundServiceAlarmManagerImpl<DownloadService>
    {
        /// <summary>
        /// Must differ from the upload receiver's code so the two can be told apart.
        /// </summary>
        public const int SERVICE_ID = 15281;

        public override int ServiceCode
        {
            get => SERVICE_ID;
        }
    }

}
