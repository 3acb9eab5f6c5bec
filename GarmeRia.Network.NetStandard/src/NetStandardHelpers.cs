/*
 * Builds multipart form bodies for uploads. Each contentInformation entry becomes a plain string
 * part named by its key, and each UploadData stream becomes a part named "file" with its file
 * name.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using GarmeRia.Device;
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Network.NetStandard
{
    public static class NetStandardHelpers
    {
        public static MultipartFormDataContent CreateMultipartFormDataFromFile(IList<UploadData> dataSet = null, IDictionary<string, string> contentInformation = null)
        {
            var formData = new MultipartFormDataContent();
            if (contentInformation != null)
            {   foreach (var key in contentInformation.Keys)
                {   var value = contentInformation[key];
                    formData.Add(CreateContentInformation(value), key);
                }
            }

            if (dataSet != null)
            {
                foreach (var data in dataSet)
                {
                    var stream = data.GetStream();
                    var contentType = data.ContentType;
                    var fileName = data.FileName;

                    var file = CreateStreamContent(stream, contentType, fileName);
                    // Every file uses the same form name "file", so several uploads appear as
                    // repeated fields. The streams are not disposed here; disposing the returned
                    // content disposes them.
                    formData.Add(file, "file", fileName);
                }
            }

            return formData;
        }

        public static StringContent CreateContentInformation(string data)
        {
            var info = new StringContent(data);
            // Clearing the content type removes the text/plain header that StringContent sets by
            // default.
            info.Headers.ContentType = null;
            return info;
        }

        public static StreamContent CreateStreamContent(Stream stream, string contentType, string fileName)
        {
            var content = new StreamContent(stream);
            content.Headers.ContentType = new MediaTypeHeaderValue(contentType);
            // Besides the standard Content-Type, "name" and "filename" are added to the part as
            // separate custom headers.
            content.Headers.Add("name", "file");
            content.Headers.Add("filename", fileName);
            return content;
        }
    }
}
