/*
 * Sends GET requests and JSON or file POST requests through one lazily created HttpClient, and
 * returns each response body as a ResponseBinary with its status code. Every public method copies
 * the caller's headers onto a fresh request, builds the address with GetUri, sends the request,
 * then hands the response to ProcessResultsAsync. ProcessResultsAsync reads the body in chunks
 * through StreamToByteArrayAsync while reporting progress. Exceptions are not thrown to callers;
 * each one becomes a ResponseBinary with HttpCode -1 and the exception attached. The shared client
 * applies a custom server certificate check to every request.
 */
using System;
using System.Net;
using System.Linq;
using System.Web;
using System.Reflection;
using System.Threading.Tasks;
using System.Net.Http;
using System.Collections.Generic;
using GarmeRia.Core;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.NewtonSoft;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace GarmeRia.Network.NetStandard
{
	/// <summary>
	/// Gives the status code as an int, or -1 for a null response, which is the same code the
	/// service uses for failed requests.
	/// </summary>
	public static class HttpResponseMessageExtensions
	{
		public static int GetStatusCodeInt(this HttpResponseMessage response)
		{
			if (response != null)
			{	return (int)response.StatusCode;
            }
			return -1;
		}
	}

    public class HttpServiceNetHttp : IHttpService
    {
        /// <summary>
        /// Created on the first use of HttpClient and then reused by every request of this
        /// instance, so the handler and its certificate check are set up only once.
        /// </summary>
        private HttpClient _httpClient;
        private HttpClient HttpClient
        {
            get
            {
                if (_httpClient is null)
                {
                    var handler = new HttpClientHandler()
                    {
                        ServerCertificateCustomValidationCallback = (message, cert, chain, errors) =>
                        {
                            // A certificate with exactly the one wildcard subject name checked
                            // here that fails only on its chain is logged and rejected. Every
                            // other certificate passes only when there are no policy errors at
                            // all.
                            bool matchesKnownGoodName = cert?.SubjectName?.Name?.Equals("CN=*.service-host.example") ?? false;
                            if (matchesKnownGoodName && errors == SslPolicyErrors.RemoteCertificateChainErrors)
                            {
                                Log.Error("HttpServiceNetHttp: Rejecting certificate with RemoteCertificateChainErrors for 'CN=*.service-host.example'");
                                return false;
                            }

                            return errors == SslPolicyErrors.None;
                        }
                    };

                    _httpClient = new HttpClient(handler);
                }

                return _httpClient;
            }
        }

        public async Task<ResponseBinary> GetAsync(string path, IDictionary<string, string> headers = null, IDictionary<string, string> parameters = null, IProgressUpdate progressChanged = null)
        {
			string uri = null;
			try
            {
				// The User-Agent falls back to "X-Agent-" plus the executing assembly's name when
				// the client has no default agent set.
				var assemblyName = $"X-Agent-{Assembly.GetExecutingAssembly().GetName().Name}";
                var currentUserAgent = HttpClient.DefaultRequestHeaders.UserAgent.ToString();
                var defaultAgent = string.IsNullOrEmpty(currentUserAgent) ? assemblyName : currentUserAgent;

                var request = new HttpRequestMessage();
				request.Headers.UserAgent.ParseAdd(defaultAgent);
				
				if (headers != null)
				{	foreach (var key in headers.Keys)
					{	request.Headers.Add(key, headers[key]);
					}
				}
				
				// Defaults are added only when the caller's dictionary lacks the same key. The
				// content type key is the HttpRequestHeader enum name, and the accept key is the
				// literal "Accept".
				if (headers == null || !headers.ContainsKey(HttpRequestHeader.ContentType.ToString()))
				{	request.Headers.Add(HttpRequestHeader.ContentType.ToString(), "text/http");
				}
				if (headers == null || !headers.ContainsKey("Accept"))
				{	request.Headers.Add(HttpRequestHeader.Accept.ToString(), "*/*");
				}

				uri = GetUri(path, parameters);

				request.RequestUri = new Uri(uri, UriKind.RelativeOrAbsolute);
				var response = await HttpClient.SendAsync(request);
				// Only GET passes the progress callback into reading the response; the POST
				// methods report upload progress through UploadHttpContent instead.
				return await ProcessResultsAsync(response, uri, progressChanged);
			} 
			catch (Exception ex)
			{
                Log.Error($"Error in PostBinaryAsync for {uri}");
				// A null path, an invalid URI or a failed send all end here; uri is still null if
				// the failure came before GetUri.
				return new ResponseBinary(null) { HttpCode = -1, NetworkEx = ex };
			}
        }

        public async Task<ResponseBinary> PostAsync<TData>(TData data, string path, IDictionary<string, string> headers = null, IDictionary<string, string> parameters = null, IProgressUpdate progressChanged = null) where TData : new()
        {
            string uri = null;
            try
            {
                var request = new HttpRequestMessage();
                if (headers != null)
                {
                    foreach (var key in headers.Keys)
                    {
                        request.Headers.Add(key, headers[key]);
                    }
                }

                uri = GetUri(path, parameters);

                // The data is serialized to a JSON string and sent as UTF-8 application/json,
                // wrapped by UploadHttpContent so progressChanged sees the upload.
                var payload = JsonSerializer.SerializeToString(data);
                using (var serverContent = new StringContent(payload, Consts.ENCODING, "application/json"))
                using (var clientContent = await UploadHttpContent.CreateAsync(serverContent, progressChanged))
                {
                    request.Method = HttpMethod.Post;
                    request.RequestUri = new Uri(uri, UriKind.RelativeOrAbsolute);
                    request.Content = clientContent;
                    // The response is read in full inside the using blocks, so the request content
                    // is disposed only after both the send and the body read have finished.
                    var response = await HttpClient.SendAsync(request);
                    return await ProcessResultsAsync(response, uri);
                }
            }
            catch (Exception ex)
            {
                Log.Error($"Error in PostBinaryAsync for {uri}");
                return new ResponseBinary(null) { HttpCode = -1, NetworkEx = ex };
            }
        }

		public async Task<ResponseBinary> PostBinaryAsync(string filePath, string contentType, string path, IDictionary<string, string> headers = null, IDictionary<string, string> parameters = null, IProgressUpdate progressChanged = null)
		{
			string uri = null;
			try
			{
				var request = new HttpRequestMessage();
				if (headers != null)
				{
					foreach (var key in headers.Keys)
					{
						request.Headers.Add(key, headers[key]);
					}
				}
				
				uri = GetUri(path, parameters);
				
				
				// The file is streamed rather than loaded into memory; a missing or unreadable
				// file throws here and is returned as HttpCode -1.
				using (var fileStream = File.OpenRead(filePath))
				using (var serverContent = new StreamContent(fileStream))
				{
					// The caller's contentType must parse as a media type; otherwise this line
					// throws and the call ends in the same -1 result.
					serverContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
					using (var clientContent = await UploadHttpContent.CreateAsync(serverContent, progressChanged))
					{
						request.Method = HttpMethod.Post;
						request.RequestUri = new Uri(uri, UriKind.RelativeOrAbsolute);
						request.Content = clientContent;
						var response = await HttpClient.SendAsync(request);
						return await ProcessResultsAsync(response, uri);
					}
				}
			} 
			catch (Exception ex)
			{
				Log.Error($"Error in PostBinaryAsync for {uri}");
				return new ResponseBinary(null) { HttpCode = -1, NetworkEx = ex };
			}
		}


		/// <summary>
		/// Joins any query already in path with encoded parameters. For example, path
		/// "api/items?a=1" with parameters {b: "x y"} gives "api/items?a=1&amp;b=x+y", and path
		/// "api/items" with no parameters gives "api/items?", which is trimmed to "api/items".
		/// </summary>
		private string GetUri(string path, IDictionary<string, string> parameters)
		{
			var restUrlPath = path.Split('?').FirstOrDefault();

            // Only the text before the first '?' and after the last '?' is used, so anything
            // between two '?' marks is dropped. The existing query is kept as written and is not
            // re-encoded.
            var queryParams = path.Contains("?") ? path.Split('?').LastOrDefault().Trim() : string.Empty;
            if (parameters != null)
            {   
                foreach (var key in parameters.Keys)
                {
                    // Keys and values are URL-encoded one pair at a time, in the dictionary's
                    // enumeration order.
                    var encodedKey = HttpUtility.UrlEncode(key);
                    var encodedValue = HttpUtility.UrlEncode(parameters[key]);
                    queryParams = string.IsNullOrWhiteSpace(queryParams) ? $"{encodedKey}={encodedValue}" : $"{queryParams}&{encodedKey}={encodedValue}";
                }
            }

			// Trim strips a trailing '?' when there is no query, and also any leading '?' or
			// spaces on the path.
			return $"{restUrlPath}?{queryParams}".Trim(new char[] { '?', ' ' }).Trim();
		}

        private async Task<ResponseBinary> ProcessResultsAsync(HttpResponseMessage response, string uri, IProgressUpdate progressChanged = null)
        {
            // The status is -1 when there is no response. ContentLength is -1 when the server
            // sends no length, and that -1 is passed on to the progress reports.
            var httpCode = response?.GetStatusCodeInt() ?? -1;
            Log.Info($"{httpCode} {uri}");
            var contentLength = response?.Content?.Headers?.ContentLength ?? -1;
            var stream = await response?.Content?.ReadAsStreamAsync();
            Log.Info($"{httpCode} {uri}");
			var responseData = new ResponseBinary(await StreamToByteArrayAsync(contentLength, stream, progressChanged))
			{
				HttpCode = httpCode,
				NetworkEx = null
			};
			return responseData;
        }


        /// <summary>
        /// Reads in 4096-byte chunks and keeps each chunk with its actual count, because a read may
        /// return fewer bytes, then copies all chunks into one array. For example, 10000 bytes
        /// arriving as 4096, 4096 and 1808 give a result of size 10000.
        /// </summary>
        private async Task<byte[]> StreamToByteArrayAsync(long contentLength, Stream stream, IProgressUpdate progressChanged)
		{
			progressChanged?.UpdateProgressStatus(ProgressChangedStatus.Start, contentLength, 0, 0);
			long totalRead = 0;
			var dataRead = new List<Tuple<int, byte[]>>();
			while (true)
			{
				// A new buffer is needed for each read because every buffer is kept in dataRead
				// rather than reused.
				var buff = new byte[4096];
				var count = await stream.ReadAsync(buff, 0, buff.Length);
				if (count <= 0)
				{	break;
				}

				dataRead.Add(new Tuple<int, byte[]>(count, buff));
				totalRead += count;

				// This is the fraction of bytes read so far; with 4096 of 10000 bytes read it is
				// 0.4096.
				var percentComplete = ((double)totalRead) / ((double)contentLength);
				progressChanged?.UpdateProgressStatus(ProgressChangedStatus.Update, contentLength, totalRead, percentComplete);
			}
			var size = 0;
			foreach (var t in dataRead)
			{	size += t.Item1;
			}

			var data = new byte[size];
			var position = 0;
			foreach (var t in dataRead)
			{	Buffer.BlockCopy(t.Item2, 0, data, position, t.Item1);
				position += t.Item1;
			}

			// Finish always reports a fraction of 1, whatever the content length was.
			progressChanged?.UpdateProgressStatus(ProgressChangedStatus.Finish, contentLength, totalRead, 1);

			return data;
		}
    }
}
