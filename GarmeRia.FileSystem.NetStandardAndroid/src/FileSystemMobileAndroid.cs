/*
 * Supplies Android-specific storage locations and bundled-asset reading for the shared mobile
 * file-system base class. The public directory is the Downloads folder on external storage,
 * bundled resources come from the app's packaged assets through the application context, and each
 * asset is returned as a single byte array.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Content.Res;
using System.Collections.Generic;
using GarmeRia.FileSystem.NetStandard;

namespace GarmeRia.FileSystem.NetStandardAndroid
{
    public class FileSystemMobileAndroid: FileSystemMobileNetStandardBase
    {
        public override string GetAppDirectory()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        }

        public override string GetPublicDirectory()
        {
            var state = Android.OS.Environment.ExternalStorageState;
            // Callers must handle a null result, which is returned whenever external storage is
            // not mounted.
            if (state == Android.OS.Environment.MediaMounted)
            {
                var path = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath;
                return path;
            }

            return null;
        }

        public override string GetBundledResourceUri()
        {
            // The URI points at the app's packaged asset folder rather than at a real file path.
            var path = "file:///android_asset";
            return path;
        }

        public override byte[] ReadBundledResource(string file)
        {
            var assetManager = Android.App.Application.Context.Assets;
            using (var stream = assetManager.Open(file))
            using (var memStream = new MemoryStream())
            {
                // Reads the whole asset into memory, so large assets cost their full size; both
                // streams are disposed when the using blocks exit.
                stream.CopyTo(memStream);

                return memStream.ToArray();
            }
        }
    }
}
