/*
 * Job-scheduler version of the upload service. After the shared upload steps, it runs the app's
 * static background upload with a new Android file system.
 */
using System;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Content.Res;
using GarmeRia.Core;
using GarmeRia.DataTransfer.Android.Services;
using QuaviVio.Core;
using GarmeRia.FileSystem.NetStandardAndroid;
using GarmeRia.FileSystem.Common;
using System.Threading.Tasks;

namespace QuaviVio.Driod
{
    /// <summary>
    /// Android requires the BIND_JOB_SERVICE permission on job services, so that only the system
    /// can bind to them.
    /// </summary>
    [Service(Name = "quavivio.droid.UploadServiceBackground", Label = "QuaviVio Upload", Permission = "android.permission.BIND_JOB_SERVICE")]
    public class UploadServiceBackground : UploadJobService
    {
        public const int SERVICE_ID = 4235;

        public override async Task PreUpload()
        {
            await base.PreUpload();
        }

        public override async Task PostUpload()
        {
            await base.PostUpload();

            IFileSystemMobile fileSystem = new FileSystemMobileAndroid(); 
            await QuaviVioApp.UploadBackground(fileSystem);
        }

    }
}
