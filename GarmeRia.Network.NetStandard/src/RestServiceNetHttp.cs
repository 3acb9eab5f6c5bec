/*
 * Sends HTTP GET and POST requests through HttpClient instances kept in a static cache keyed by
 * auth token and accept header, and turns each reply into an IResponse result or a ResponseString.
 * The request methods share one path: they warn when called on the UI thread, fetch the shared
 * client through GetHttpClient, and build a body from JSON, a raw string, a multipart form or a
 * file stream, wrapped by UploadHttpContent. After sending, they pass the reply to
 * ProcessResultObjectAsync or ProcessResultStringAsync, which read the body through
 * StreamToStringAsync while reporting progress. An exception raised inside a request method's try
 * block is not rethrown; it comes back as a result whose NetworkEx holds it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.Core.Extensions;
using GarmeRia.Device.Extensions;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Network.NetStandard.Extensions;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Network.NetStandard
{
	public class RestServiceNetHttp : IRestService, IDisposable
	{
		public const string APP_JSON_HEADER = "application/json";
		public const string MULTIPART_FORM_HEADER = "multipart/form-data";

		/// <summary>
		/// Static, so every instance shares the same clients; the key is the token text plus the
		/// accept header, so each distinct login and accept type gets one reused client.
		/// </summary>
		static readonly IDictionary<string, HttpClient> _httpClients = new ConcurrentDictionary<string, HttpClient>();

		public RestServiceNetHttp()
		{
		}

		public async Task<TResult> GetAsync<TResult>(string uri, bool writeToFile, IAuthenticationProvider authProvider, bool skipValidation = false, IProgressUpdate progressChanged = null, CancellationToken? cancelToken = null, bool hideResponse = false)
			where TResult : IResponse, new()
		{
			if (ThreadHelper.OnUiThread)
			{
				// Only logs; the request still runs on the calling thread.
				Log.PerformanceError("GetAsync for " + uri + " is running on the UI Thread!");
			}

			try
			{
				var httpClient = GetHttpClient(authProvider, RestServiceNetHttp.APP_JSON_HEADER);
				httpClient.AddHeaders(authProvider);

				Log.Info("GetAsync " + uri);
				ClassCheck<TResult>(uri, nameof(GetAsync));
				HttpResponseMessage response = null;
				if (cancelToken.HasValue)
				{
					// ResponseHeadersRead returns as soon as the headers arrive, so the body is
					// streamed later by StreamToStringAsync, which is what lets download progress
					// be reported.
					response = await httpClient.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, cancelToken.Value);
				}
				else
				{
					response = await httpClient.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead);
				}

				// A failed self-parse throws inside this call and lands in the catch blocks below,
				// so the caller gets a result with NetworkEx set instead of an exception.
				return await ProcessResultObjectAsync<TResult>(response, uri, writeToFile, skipValidation, progressChanged, hideResponse);
			}
			catch (TaskCanceledException ex)
			{
				// Cancellation and HttpClient timeouts surface as TaskCanceledException; they are
				// logged at Info level rather than Error, but are still returned through
				// NetworkEx.
				Log.Info("TaskCanceledException while running GetAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultObjectException<TResult>(ex);
			}
			catch (SocketException ex)
			{
				Log.Info("SocketException while running GetAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultObjectException<TResult>(ex);
			}
			catch (Exception ex)
			{
				Log.Error("Error while running GetAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultObjectException<TResult>(ex);
			}
		}

		/// <summary>
		/// Same flow as GetAsync, but the body is returned as raw text with no status filtering or
		/// JSON parsing.
		/// </summary>
		public async Task<ResponseString> GetWithStringResponseAsync(
			string uri, IAuthenticationProvider authProvider, bool skipValidation = false,
			IProgressUpdate progressChanged = null, CancellationToken? cancellationToken = null,
			bool hideResponse = false)
		{
			if (ThreadHelper.OnUiThread)
			{
				Log.PerformanceError("GetWithStringResponseAsync for " + uri + " is running on the UI Thread!");
			}
			try
			{
				var httpClient = GetHttpClient(authProvider, RestServiceNetHttp.APP_JSON_HEADER);
				httpClient.AddHeaders(authProvider);

				Log.Info("GetWithStringResponseAsync " + uri);
				ClassCheck<ResponseString>(uri, nameof(GetWithStringResponseAsync));
				HttpResponseMessage response;
				if (cancellationToken.HasValue)
				{
					response = await httpClient.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, cancellationToken.Value);
				}
				else
				{
					response = await httpClient.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead);
				}

				// The string path keeps the body for every status code, so callers must check
				// HttpCode themselves.
				return await ProcessResultStringAsync(response, uri, progressChanged, hideResponse);
			}
			catch (SocketException ex)
			{
				Log.Info("SocketException while running GetWithStringResponseAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultStringException(ex);
			}
			catch (Exception ex)
			{
				Log.Warning("Error while running GetWithStringResponseAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultStringException(ex);
			}
		}
		
		public async Task<TResult> PostMultiPartFormAsync<TResult>(string uri,
			IDictionary<string, string> formData, IList<UploadData> uploads, IAuthenticationProvider authProvider,
			bool skipValidation = false, IProgressUpdate progressChanged = null,
			CancellationToken? cancellationToken = null)
			where TResult : IResponse, new()
		{
			if (ThreadHelper.OnUiThread)
			{
				Log.PerformanceError("PostMultiPartFormAsync for " + uri + " is running on the UI Thread!");
			}
			try
			{
				var httpClient = GetHttpClient(authProvider, RestServiceNetHttp.APP_JSON_HEADER);
				httpClient.AddHeaders(authProvider);
				// The form fields and files become one multipart body before UploadHttpContent
				// wraps it together with progressChanged.
				var content = await UploadHttpContent.CreateAsync(NetStandardHelpers.CreateMultipartFormDataFromFile(uploads, formData), progressChanged);
				
				HttpResponseMessage response;
				if (cancellationToken.HasValue)
				{
					response = await httpClient.PostAsync(uri, content, cancellationToken.Value);
				}
				else
				{
					response = await httpClient.PostAsync(uri, content);
				}

				// writeToFile is fixed to false for uploads, and progressChanged is passed on so
				// the same object also receives the download phase.
				return await ProcessResultObjectAsync<TResult>(response, uri, false, skipValidation, progressChanged);
			}
			catch (SocketException ex)
			{
				Log.Info(
					"SocketException while running PostJsonObjectAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultObjectException<TResult>(ex);
			}
			catch (Exception ex)
			{
				Log.Warning("Error while running PostJsonObjectAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultObjectException<TResult>(ex);
			}
		}
		
		/// <summary>
		/// Has no try block of its own; a missing file, a bad content type or a send error
		/// propagates to its two callers, which turn it into NetworkEx.
		/// </summary>
		async Task<HttpResponseMessage> PostFileCacheRequestAsync(string uri, string filePath, string contentType,
			IAuthenticationProvider authProvider, IProgressUpdate progressChanged = null,
			CancellationToken? cancellationToken = null)
		{
			if (ThreadHelper.OnUiThread)
			{
				Log.PerformanceError("PostFileCacheRequestAsync for " + uri + " is running on the UI Thread!");
			}
			var httpClient = GetHttpClient(authProvider, RestServiceNetHttp.APP_JSON_HEADER);
			httpClient.AddHeaders(authProvider);
			// The stream is handed to StreamContent below, so it is read while the request is
			// sent.
			var fileStream = File.OpenRead(filePath);
				
			HttpContent httpContent = null;
			// A multipart content type is sent as a multipart body holding the file as its only
			// part; any other type sends the raw file with that type as its Content-Type header.
			if (contentType.StartsWith(MULTIPART_FORM_HEADER, StringComparison.InvariantCultureIgnoreCase))
			{
				var boundary = string.Empty;
				{
					const string boundaryLabel = "boundary=\"";
					// Only a quoted boundary is found: for 'multipart/form-data; boundary="abc"'
					// the index moves past the label and the substring up to the next quote gives
					// abc.
					var boundaryIdx = contentType.IndexOf(boundaryLabel, StringComparison.InvariantCultureIgnoreCase);
					if (boundaryIdx >= 0)
					{
						boundaryIdx += boundaryLabel.Length;
						var endBoundaryIdx = contentType.IndexOf("\"", boundaryIdx, StringComparison.InvariantCultureIgnoreCase);
						boundary = contentType.Substring(boundaryIdx, endBoundaryIdx - boundaryIdx);
					}
				}
				// With no quoted boundary found, MultipartFormDataContent generates its own
				// boundary.
				var multipartContent = String.IsNullOrEmpty(boundary)
					? new MultipartFormDataContent()
					: new MultipartFormDataContent(boundary);
				multipartContent.Add(new StreamContent(fileStream));
				httpContent = multipartContent;
			}
			else
			{
				httpContent = new StreamContent(fileStream)
				{
					Headers = { ContentType = new MediaTypeHeaderValue(contentType) }
				};
			}
			
			Log.Info("PostFromFileCacheWithStringResponseAsync " + uri + "\n" + contentType + "\n" + filePath);
			ClassCheck<ResponseString>(uri, nameof(PostFromFileCacheWithStringResponseAsync));
			if (httpContent == null)
			{
				throw new Exception("httpContent can't be null here and shouldn't be null unless someone broke it.");
			}

			var content = await UploadHttpContent.CreateAsync(httpContent, progressChanged);

			HttpResponseMessage response;
			if (cancellationToken.HasValue)
			{
				response = await httpClient.PostAsync(uri, content, cancellationToken.Value);
			}
			else
			{
				response = await httpClient.PostAsync(uri, content);
			}

			return response;
		}

		public async Task<TResult> PostFromFileCacheAsync<TResult>(string uri, string filePath, string contentType,
			IAuthenticationProvider authProvider, bool skipValidation = false, IProgressUpdate progressChanged = null,
			CancellationToken? cancellationToken = null, bool hideResponse = false)
			where TResult : IResponse, new()
		{
			if (ThreadHelper.OnUiThread)
			{
				Log.PerformanceError("PostFromFileCacheAsync for " + uri + " is running on the UI Thread!");
			}
			try
			{
				// The returned response is parsed with no progress object, since progress was
				// already used for the upload.
				var response = await this.PostFileCacheRequestAsync(uri, filePath, contentType, authProvider,
					progressChanged, cancellationToken);

				return await ProcessResultObjectAsync<TResult>(response, uri, false, skipValidation, null, hideResponse);
			}
			catch (SocketException ex)
			{
				Log.Info(
					"SocketException while running PostJsonObjectAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultObjectException<TResult>(ex);
			}
			catch (Exception ex)
			{
				Log.Warning("Error while running PostJsonObjectAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultObjectException<TResult>(ex);
			}
		}

		public async Task<ResponseString> PostFromFileCacheWithStringResponseAsync(
			string uri, string filePath, string contentType, IAuthenticationProvider authProvider,
			bool skipValidation = false, IProgressUpdate progressChanged = null,
			CancellationToken? cancellationToken = null, bool hideResponse = false)
		{
			if (ThreadHelper.OnUiThread)
			{
				Log.PerformanceError("PostFromFileCacheWithStringResponseAsync for " + uri + " is running on the UI Thread!");
			}
			try
			{
				var response = await this.PostFileCacheRequestAsync(uri, filePath, contentType, authProvider,
					progressChanged, cancellationToken);

				// The body is returned as text with the status code, whatever that status is.
				return await ProcessResultStringAsync(response, uri, null, hideResponse);
			}
			catch (SocketException ex)
			{
				Log.Info("SocketException while running PostFromFileCacheWithStringResponseAsync<ResultString> on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultStringException(ex);
			}
			catch (Exception ex)
			{
				Log.Warning("Error while running PostFromFileCacheWithStringResponseAsync<ResultString> on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultStringException(ex);
			}
		}
		
		public async Task<TResult> PostJsonObjectAsync<TResult>(string uri, object data, IAuthenticationProvider authProvider,
			bool skipValidation = false, IProgressUpdate progressChanged = null,
			CancellationToken? cancellationToken = null, bool hideData = false, bool hideResponse = false)
			where TResult : IResponse, new()
		{
			if (ThreadHelper.OnUiThread)
			{
				Log.PerformanceError("PostJsonObjectAsync for " + uri + " is running on the UI Thread!");
			}
			try
			{
				var httpClient = GetHttpClient(authProvider, APP_JSON_HEADER);
				httpClient.AddHeaders(authProvider);
				// Serialization runs on a pool thread so large objects don't block the caller.
				string dataJson = await Task.Run(() =>
				{
					return JsonSerializer.SerializeToString(data);
				});
				// hideData keeps request bodies out of the log, for example payloads with
				// credentials.
				if (!hideData)
				{
					Log.Info("PostJsonObjectAsync " + uri + "\n" + dataJson);
				}
				else
				{
					Log.Info("PostJsonObjectAsync " + uri);
				}
				ClassCheck<TResult>(uri, nameof(PostJsonObjectAsync));
				// Consts.ENCODING sets the text encoding, and the media type is always
				// application/json on this overload.
				var content = await UploadHttpContent.CreateAsync(new StringContent(dataJson, Consts.ENCODING, APP_JSON_HEADER), progressChanged);

				HttpResponseMessage response;
				if (cancellationToken.HasValue)
				{
					response = await httpClient.PostAsync(uri, content, cancellationToken.Value);
				}
				else
				{
					response = await httpClient.PostAsync(uri, content);
				}

				return await ProcessResultObjectAsync<TResult>(response, uri, false, skipValidation, null, hideResponse);
			}
			catch (SocketException ex)
			{
				Log.Info(
					"SocketException while running PostJsonObjectAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultObjectException<TResult>(ex);
			}
			catch (Exception ex)
			{
				Log.Warning("Error while running PostJsonObjectAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultObjectException<TResult>(ex);
			}
		}
		
		public async Task<TResult> PostJsonObjectAsync<TRequest, TResult>(string uri, TRequest data, IAuthenticationProvider authProvider,
			bool skipValidation = false, IProgressUpdate progressChanged = null,
			CancellationToken? cancellationToken = null, bool hideData = false, bool hideResponse = false)
			where TResult : IResponse, new()
		{
			if (ThreadHelper.OnUiThread)
			{
				Log.PerformanceError("PostJsonObjectAsync for " + uri + " is running on the UI Thread!");
			}
			try
			{
				string dataJson = await Task.Run(() =>
				{
					return JsonSerializer.SerializeToString(
						data);
				});
				// PostStringAsync catches its own failures, so the catch blocks here only see
				// serialization errors from the Task.Run above.
				return await PostStringAsync<TResult>(uri, dataJson, APP_JSON_HEADER, authProvider, skipValidation, progressChanged, cancellationToken, hideData, hideResponse);
			}
			catch (SocketException ex)
			{
				Log.Info(
					"SocketException while running PostJsonObjectAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultObjectException<TResult>(ex);
			}
			catch (Exception ex)
			{
				Log.Warning("Error while running PostJsonObjectAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultObjectException<TResult>(ex);
			}
		}


		/// <summary>
		/// Posts an arbitrary text body with the caller's content type and returns the reply text
		/// and status code without parsing.
		/// </summary>
		public async Task<ResponseString> PostStringWithStringResponseAsync(string uri, string data, string typeHeader,
			IAuthenticationProvider authProvider, bool skipValidation = false, IProgressUpdate progressChanged = null,
			CancellationToken? cancellationToken = null, bool hideData = false, bool hideResponse = false)
		{
			if (ThreadHelper.OnUiThread)
			{
				Log.PerformanceError("PostStringWithStringResponseAsync for " + uri + " is running on the UI Thread!");
			}
			try
			{
				var httpClient = GetHttpClient(authProvider, APP_JSON_HEADER);
				httpClient.AddHeaders(authProvider);
				if (!hideData)
				{
					Log.Info("PostStringWithStringResponseAsync " + uri + "\n" + data);
				}
				else
				{
					Log.Info("PostStringWithStringResponseAsync " + uri);
				}
				ClassCheck<ResponseString>(uri, nameof(PostStringWithStringResponseAsync));
				// typeHeader becomes the request Content-Type, while the Accept header stays
				// application/json because the client was fetched with APP_JSON_HEADER.
				var content = await UploadHttpContent.CreateAsync(new StringContent(data, Consts.ENCODING, typeHeader), progressChanged);

				HttpResponseMessage response;
				if (cancellationToken.HasValue)
				{
					response = await httpClient.PostAsync(uri, content, cancellationToken.Value);
				}
				else
				{
					response = await httpClient.PostAsync(uri, content);
				}

				return await ProcessResultStringAsync(response, uri, null, hideResponse);
			}
			catch (SocketException ex)
			{
				Log.Info("SocketException while running PostStringWithStringResponseAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultStringException(ex);
			}
			catch (Exception ex)
			{
				Log.Warning("Error while running PostStringWithStringResponseAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultStringException(ex);
			}
		}

		/// <summary>
		/// Shared end point for posting text bodies that are parsed into TResult; the generic
		/// PostJsonObjectAsync overload relies on it.
		/// </summary>
		public async Task<TResult> PostStringAsync<TResult>(
			string uri, string data, string typeHeader, IAuthenticationProvider authProvider,
			bool skipValidation = false, IProgressUpdate progressChanged = null,
			CancellationToken? cancellationToken = null, bool hideData = false, bool hideResponse = false)
			where TResult : IResponse, new()
		{
			if (ThreadHelper.OnUiThread)
			{
				Log.PerformanceError("PostStringAsync for " + uri + " is running on the UI Thread!");
			}
			try
			{
				if (!hideData)
				{
					Log.Info("PostStringAsync " + uri + "\n" + data);
				}
				else
				{
					Log.Info("PostStringAsync " + uri);
				}
				var httpClient = GetHttpClient(authProvider, APP_JSON_HEADER);
				httpClient.AddHeaders(authProvider);
				ClassCheck<TResult>(uri, nameof(PostStringAsync));
				// The body is built per call, while the client and its default headers come from
				// the shared cache.
				var content = await UploadHttpContent.CreateAsync(new StringContent(data, Consts.ENCODING, typeHeader), progressChanged);

				HttpResponseMessage response;
				if (cancellationToken.HasValue)
				{
					response = await httpClient.PostAsync(uri, content, cancellationToken.Value);
				}
				else
				{
					response = await httpClient.PostAsync(uri, content);
				}

				return await ProcessResultObjectAsync<TResult>(response, uri, false, skipValidation, null, hideResponse);
			}
			catch (SocketException ex)
			{
				Log.Info(
					"SocketException while running PostStringAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultObjectException<TResult>(ex);
			}
			catch (Exception ex)
			{
				Log.Warning(
					"Error while running PostStringAsync on '" + GetType().Name + "', Url:" + uri, ex);
				return ProcessResultObjectException<TResult>(ex);
			}
		}

		// ReSharper disable once SuggestBaseTypeForParameter
		public HttpClient GetHttpClient(IAuthenticationProvider authProvider, string acceptContentType = "application/json")
		{
			// The key uses the literal text null when there is no token: token abc with
			// application/json gives abc_application/json, and no token gives
			// null_application/json.
			var authToken = authProvider?.Token;
			var token = authToken == null ? "null" : authToken;
			var headerType = acceptContentType == null ? null : acceptContentType;
			
			var key = token + "_" + headerType;
			// ContainsKey and the store are separate steps, so two threads missing the same key can
			// both build a client; the later one replaces the earlier in the cache.
			if (_httpClients.ContainsKey(key))
			{
				return (_httpClients[key]);
			}
			Log.Highlight("Create new HttpClient for " + headerType);
			HttpClientHandler handler = null;
			if (handler == null)
			{
				handler = new HttpClientHandler();
			}

			var httpClient = new HttpClient(handler);
			// The accept type is fixed on the cached client, which is why the accept header is
			// part of the cache key.
			httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(acceptContentType));
			if (!string.IsNullOrEmpty(authToken)) {
				// A token containing a space is split into scheme and value: Bearer xyz gives
				// scheme Bearer and value xyz; with several spaces, a b c gives scheme a and value
				// c.
				if (authToken.Contains(" "))
				{
					var tokenParts = authToken.Split(' ');
					httpClient.DefaultRequestHeaders.Authorization =
						new AuthenticationHeaderValue(tokenParts.FirstOrDefault(), tokenParts.LastOrDefault());
				}
				else if (authToken.IsEmail())
				{
					// A token that looks like an e-mail address is sent under the Email scheme;
					// any other token without spaces is sent as Bearer.
					httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Email", authToken);
				}
				else
				{
					httpClient.DefaultRequestHeaders.Authorization =
						new AuthenticationHeaderValue("Bearer", authToken);
				}
			} else
			{
				// A null or empty token still yields a cached client, just with no Authorization
				// header.
				Log.Error("Creating httpClient without Authorization! Key: "+key);
			}
			Log.Highlight("Adding new HttpClient for " + headerType);
			// The indexer overwrites rather than adds, so a second client built for the same key
			// replaces the first without throwing.
			_httpClients[key] = httpClient;
			return httpClient;
		}

		/// <summary>
		/// Logs an error when a fresh TResult is not an IResponse; the request proceeds regardless.
		/// </summary>
		void ClassCheck<TResult>(string uri, string method) where TResult : new()
		{
			if (!(new TResult() is IResponse))
			{
				Log.Error("Request " + uri + " from " + method + " has a response that does not fit in the IResponse interface!!!");
			}
		}

		async Task<ResponseString> ProcessResultStringAsync(HttpResponseMessage response, string uri, IProgressUpdate progressChanged = null, bool hideResponse = false) {
			// A null response maps to code -1, and a missing Content-Length maps to -1, which
			// StreamToStringAsync treats as the total.
			var httpCode = response?.GetStatusCodeInt() ?? -1;
			var contentLength = response?.Content?.Headers?.ContentLength ?? -1;
			var stream = await response?.Content?.ReadAsStreamAsync();
			var resultStr = await StreamToStringAsync(contentLength, stream, progressChanged);
			if (!hideResponse) {
				Log.Info($"{httpCode} {uri} {resultStr}");
			}
			else {
				Log.Info($"{httpCode} {uri}");
			}
			return new ResponseString
			{
				HttpCode = httpCode,
				Data = resultStr
			};
		}
		
		async Task<TResult> ProcessResultObjectAsync<TResult>(HttpResponseMessage response, string uri, bool writeFile, bool skipValidation, IProgressUpdate progressChanged = null, bool hideResponse = false)
			where TResult : IResponse, new()
		{
			var httpCode = response?.GetStatusCodeInt() ?? -1;
			var contentLength = response?.Content?.Headers?.ContentLength ?? -1;
			var stream = await response?.Content?.ReadAsStreamAsync();

			if (httpCode < 200 || 299 < httpCode)
			{
				// Any status outside 200 to 299 returns a fresh TResult carrying only the status
				// code; the body is neither read nor logged, and no exception is raised.
				TResult emptyResult = new TResult { HttpCode = httpCode};
				return emptyResult;
			}

			if (writeFile)
			{
				Log.NotImplemented(
					"The writeFile flag of RestServiceNetHttp isn't doing anything right now, you'll need to implement this.");
			}

			var respData = await StreamToStringAsync(contentLength, stream, progressChanged);
			if (!hideResponse)
			{
				Log.Info($"{httpCode} {uri}\n{respData}");
			} else
			{
				Log.Info($"{httpCode} {uri}");
			}

			var jsonData = new TResult();
			var toBeParsed = jsonData as IResponseSelfParse;
			if (toBeParsed != null)
			{
				// Types that implement IResponseSelfParse get the status and raw text and do their
				// own parsing; returning false raises an exception that the calling method turns
				// into NetworkEx.
				bool parseSuccess = toBeParsed.ParseResponse(httpCode, respData);
				if (parseSuccess)
				{
					return jsonData;
				}
				throw new SelfParseExceptionFailedToParse("Failed to parse " + jsonData.GetType().Name);
			}
			if (jsonData != null)
			{
				// An empty or whitespace body keeps the default TResult, so a 204 reply still
				// yields a usable object.
				if (response.IsSuccessStatusCode && !string.IsNullOrWhiteSpace(respData))
				{
					jsonData = await Task.Run(() =>
					{
						return JsonSerializer.Deserialize<TResult>(respData);
					});
				}

				// Set after deserialization, so the real status code replaces any HttpCode value
				// that came from the JSON.
				jsonData.HttpCode = httpCode;
				return jsonData;
			}

			throw new ArgumentException(jsonData.GetType().Name + " does not extend IResponse");
		}

		/// <summary>
		/// Returns a ResponseString with only NetworkEx set, leaving HttpCode and Data at their
		/// defaults.
		/// </summary>
		ResponseString ProcessResultStringException(Exception ex) {
			return new ResponseString
			{
				NetworkEx = ex
			};
		}

		/// <summary>
		/// Builds the failure result for the object path; the IResponse test keeps the method
		/// usable with any type that has a parameterless constructor.
		/// </summary>
		TResult ProcessResultObjectException<TResult>(Exception ex)
			where TResult : new()
		{
			TResult result = new TResult();
			var iResponse = result as IResponse;
			if (iResponse != null)
			{
				// Callers tell a network or parse failure apart from an HTTP error by NetworkEx
				// being set rather than by HttpCode.
				iResponse.NetworkEx = ex;
			}

			return result;
		}
		
		/// <summary>
		/// Reads the whole stream as text in 4096-char blocks, reporting Start, then Update after
		/// each block, then Finish at 1.0.
		/// </summary>
		async Task<string> StreamToStringAsync(long contentLength, Stream stream, IProgressUpdate progressChanged) {
			// Text is collected in a StringBuilder so the whole body is returned as one string
			// once the stream ends.
			StringBuilder sb = new StringBuilder();

			long totalRead = 0;
			const int BUFFER_SIZE = 4096;
			char[] buff = new char[BUFFER_SIZE];

			progressChanged?.UpdateProgressStatus(ProgressChangedStatus.Start, contentLength, 0, 0);
			var sr = new StreamReader(stream);
			while (true) {
				// ReadBlockAsync fills the buffer unless the stream ends, and a zero count marks
				// the end of the body.
				int amountRead = await sr.ReadBlockAsync(buff, 0, buff.Length);
				if (amountRead <= 0) {
					break;
				}
				sb.Append(buff, 0, amountRead);
				totalRead += amountRead;
				// Divides characters read by the header byte length: 2048 of 4096 gives 0.5, while
				// an unknown length of -1 makes the value negative, so 4096 read gives -4096.
				var percent = totalRead / (double) contentLength;
				progressChanged?.UpdateProgressStatus(ProgressChangedStatus.Update, contentLength, totalRead, percent);
			}
			// Finish always reports 1.0, even when the percentages before it were negative or did
			// not reach 1.
			progressChanged?.UpdateProgressStatus(ProgressChangedStatus.Finish, contentLength, totalRead, 1d);
			return sb.ToString();
		}

		/// <summary>
		/// Disposes every client in the static cache, including clients other instances still use,
		/// and empties it, so later lookups build new clients.
		/// </summary>
		public void Dispose() {
			// Each cached client is disposed before the dictionary is cleared, so no disposed
			// client remains in the cache.
			foreach (var httpClient in _httpClients.Values)
			{
				httpClient.Dispose();
			}
			_httpClients.Clear();
		}
	}
}
