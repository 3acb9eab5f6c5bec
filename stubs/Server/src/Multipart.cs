// Stands in for the app's backend: reads the app's multipart uploads, whose file part carries its name in
// raw part headers ("name: file", "filename: X") that a stock form parser does not see.
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Net.Http.Headers;

namespace Server
{
    public static class Multipart
    {
        public static async Task<(string FileName, string ContentType, byte[] Bytes)> ReadFile(HttpRequest request)
        {
            var boundary = MediaTypeHeaderValue.TryParse(request.ContentType, out var type) ? HeaderUtilities.RemoveQuotes(type.Boundary).Value : null;
            if (string.IsNullOrEmpty(boundary)) return (null, null, null);
            var reader = new MultipartReader(boundary, request.Body);
            for (var section = await reader.ReadNextSectionAsync(); section != null; section = await reader.ReadNextSectionAsync())
            {
                string Header(string name) => section.Headers.TryGetValue(name, out var value) ? value.ToString().Trim() : null;
                ContentDispositionHeaderValue.TryParse(section.ContentDisposition, out var disposition);
                var fileName = Header("filename") ?? HeaderUtilities.RemoveQuotes(disposition?.FileName ?? default).Value;
                // The app's upload from its file cache sends one unnamed part (the file, its name in the query).
                if (fileName != null || Header("name") == "file" || disposition?.Name.HasValue != true)
                {
                    using var bytes = new MemoryStream();
                    await section.Body.CopyToAsync(bytes);
                    return (fileName, section.ContentType, bytes.ToArray());
                }
            }
            return (null, null, null);
        }
    }
}
