// Stands in for the app's backend: reads the app's multipart uploads, whose file part carries its name in
// raw part headers ("name: file", "filename: X") that a stock form parser does not see.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Server
{
    public static class Multipart
    {
        public static async Task<(string FileName, string ContentType, byte[] Bytes)> ReadFile(HttpRequest request)
        {
            var boundary = (request.ContentType ?? "").Split(';').Select(p => p.Trim())
                .FirstOrDefault(p => p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase))?.Substring(9).Trim('"');
            if (string.IsNullOrEmpty(boundary)) return (null, null, null);
            using var buffer = new MemoryStream();
            await request.Body.CopyToAsync(buffer);
            var body = buffer.ToArray();
            var marker = Encoding.ASCII.GetBytes("--" + boundary);
            var start = IndexOf(body, marker, 0);
            while (start >= 0)
            {
                var headersStart = start + marker.Length + 2;
                var next = IndexOf(body, marker, headersStart);
                if (next < 0 || headersStart >= body.Length) break;
                var headersEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), headersStart);
                if (headersEnd < 0 || headersEnd > next) break;
                var headers = Encoding.UTF8.GetString(body, headersStart, headersEnd - headersStart).Split("\r\n");
                string Header(string name) => headers.Select(h => h.Split(':', 2)).Where(h => h.Length == 2 && h[0].Trim().Equals(name, StringComparison.OrdinalIgnoreCase)).Select(h => h[1].Trim()).FirstOrDefault();
                var fileName = Header("filename")
                    ?? Header("Content-Disposition")?.Split(';').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("filename="))?.Substring(9).Trim('"');
                // The app's upload from its file cache sends one unnamed part (the file, its name in the query).
                if (fileName != null || Header("name") == "file" || Header("Content-Disposition")?.Contains("name=") != true)
                {
                    var contentStart = headersEnd + 4;
                    var bytes = body.AsSpan(contentStart, next - 2 - contentStart).ToArray();
                    return (fileName, Header("Content-Type"), bytes);
                }
                start = next;
            }
            return (null, null, null);
        }

        static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (var i = from; i <= data.Length - pattern.Length; i++)
            {
                if (data.AsSpan(i, pattern.Length).SequenceEqual(pattern)) return i;
            }
            return -1;
        }
    }
}
