// Stands in for Xamarin.Essentials Share and Clipboard: a share is printed on the console and the
// clipboard is kept in memory for this process.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath, string contentType)
        {
            FullPath = fullPath ?? throw new ArgumentNullException(nameof(fullPath));
            ContentType = contentType;
        }

        public string FullPath { get; }
        public string ContentType { get; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }
        public ShareFile File { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            if (string.IsNullOrEmpty(request.Text) && string.IsNullOrEmpty(request.Uri))
                throw new ArgumentException("Both the Text and Uri are invalid. Make sure to include at least one of them in the request.");
            Console.WriteLine($"[share] {request.Title} | {request.Subject} | {request.Text}" + (request.Uri != null ? " | " + request.Uri : ""));
            return Task.CompletedTask;
        }

        public static Task RequestAsync(ShareFileRequest request)
        {
            if (request.File == null)
                throw new ArgumentException("File path was not specified.");
            Console.WriteLine($"[share] {request.Title} | file {request.File.FullPath} ({request.File.ContentType})");
            return Task.CompletedTask;
        }
    }

    public static class Clipboard
    {
        private static string _text;

        public static Task SetTextAsync(string text)
        {
            _text = text;
            Console.WriteLine("[clipboard] " + text);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Gives null until SetTextAsync has run in this process, since nothing outside the process
        /// ever fills this clipboard.
        /// </summary>
        public static Task<string> GetTextAsync() => Task.FromResult(_text);
    }
}
