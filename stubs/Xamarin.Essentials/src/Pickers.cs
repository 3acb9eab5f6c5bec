// Stands in for Xamarin.Essentials FilePicker and MediaPicker. This machine has no camera, so
// capture is not supported; picking a file returns the file named in the environment variable
// QUAVIVIO_PICK_FILE, or nothing (as when the user cancels) when it is not set.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }

        public string FileName { get; }

        public string ContentType
        {
            get
            {
                switch (Path.GetExtension(FullPath).ToLowerInvariant())
                {
                    case ".jpg":
                    case ".jpeg": return "image/jpeg";
                    case ".png": return "image/png";
                    case ".mp4": return "video/mp4";
                    case ".pdf": return "application/pdf";
                    case ".txt": return "text/plain";
                    default: return "application/octet-stream";
                }
            }
        }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public static class FilePicker
    {
        public static Task<FileResult> PickAsync()
        {
            var path = Environment.GetEnvironmentVariable("QUAVIVIO_PICK_FILE");
            return Task.FromResult(string.IsNullOrEmpty(path) ? null : new FileResult(path));
        }
    }

    public static class MediaPicker
    {
        public static bool IsCaptureSupported => false;

        public static Task<FileResult> PickPhotoAsync() => FilePicker.PickAsync();

        public static Task<FileResult> PickVideoAsync() => FilePicker.PickAsync();

        public static Task<FileResult> CapturePhotoAsync() => throw new FeatureNotSupportedException("This machine has no camera.");

        public static Task<FileResult> CaptureVideoAsync() => throw new FeatureNotSupportedException("This machine has no camera.");
    }
}
