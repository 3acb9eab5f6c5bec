/*
 * Connects Request objects to the transport layer. One set of extension methods forwards a request
 * to a gRPC service; another builds the URL with GetUri and picks the rest call that fits the
 * request type and payload, throwing for types an overload does not carry. Alongside them sit a
 * check on the auth token prefix and a helper that measures server clock offset with one timed
 * GET. A progress adapter also merges several sequential transfers into one running figure for a
 * single IProgressUpdate; it relies on the caller setting CallCount up front and moving At between
 * calls.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Network;

namespace GarmeRia.Network.Common.Services
{
    /// <summary>
    /// The goal of these methods is to call the request format used in this SDK from the level of the <see cref="Request{TResult}"/>.
    ///
    /// These extension methods should return successful response in the same genral senario as the rest aspect of this SDK.
    /// </summary>
    public static class gRPCRequestExtensions
    {
        static bool forceAllLogging = false;

        /// <summary>
        /// Performs the requested get listed by the url provided the specified the path. 
        /// </summary>
        /// <returns></returns>
        public static async Task<TResult> GetPollAsync<TResult>(this Request<TResult> request, IGrpcService gRpcService, string endpoint, IAuthenticationProvider authProvider, IProgressUpdate progressChanged = null, CancellationToken? cancelToken = null) where TResult : IResponse, new()
        {
            // Each gRPC extension here logs its start at info level; unlike the REST extensions,
            // no URL is built with GetUri, and the service receives the endpoint and the request
            // object as they are.
            Log.Info("Starting GRPC GetPollAsync");
            return await gRpcService.GetPollAsync<TResult>(endpoint, request, authProvider, progressChanged, cancelToken);
        }

        public static async Task<TResult> GetQuotaResults<TResult>(this Request<TResult> request, IGrpcService gRpcService, string endpoint, IAuthenticationProvider authProvider, CancellationToken? cancelToken = null) where TResult : IResponse, new()
        {
            Log.Info("Starting GRPC GetQuotaResults");
            return await gRpcService.GetQuotaResults<TResult>(endpoint,request,authProvider,cancelToken);
        }
        
        public static async Task<TResult> LookupMobileNumberAsync<TResult>(this Request<TResult> request, IGrpcService gRpcService, string endpoint, IAuthenticationProvider authProvider, CancellationToken? cancelToken = null) where TResult : IResponse, new()
        {
            Log.Info("Starting GRPC LookupMobileNumberAsync");
            return await gRpcService.LookupMobileNumberAsync<TResult>(endpoint, request, authProvider, cancelToken);
        }
        
        public static async Task<TResult> IsEligibleForInterviewAsync<TResult>(this Request<TResult> request, IGrpcService gRpcService, string endpoint, IAuthenticationProvider authProvider, CancellationToken? cancelToken = null) where TResult : IResponse, new()
        {
            Log.Info("Starting GRPC IsEligibleForInterviewAsync");
            return await gRpcService.IsEligibleForInterviewAsync<TResult>(endpoint, request, authProvider, cancelToken);
        }
        
        public static async Task<TResult> GetEnumeratorSurveysAsync<TResult>(this Request<TResult> request, IGrpcService gRpcService, string endpoint, IAuthenticationProvider authProvider, CancellationToken? cancelToken = null) where TResult : IResponse, new()
        {
            Log.Info("Starting GRPC GetEnumeratorSurveysAsync");
            return await gRpcService.GetEnumeratorSurveysAsync<TResult>(endpoint, request, authProvider, cancelToken);
        }
        
        public static async Task<TResult> FetchSampleAsync<TResult>(this Request<TResult> request, IGrpcService gRpcService, string endpoint, IAuthenticationProvider authProvider, CancellationToken? cancelToken = null) where TResult : IResponse, new()
        {
            Log.Info("Starting GRPC FetchSampleAsync");
            return await gRpcService.FetchSampleAsync<TResult>(endpoint, request, authProvider, cancelToken);
        }
        
        public static async Task<TResult> GetProjectsAsync<TResult>(this Request<TResult> request, IGrpcService gRpcService, string endpoint, IAuthenticationProvider authProvider, CancellationToken? cancelToken = null) where TResult : IResponse, new()
        {
            Log.Info("Starting GRPC GetProjectsAsync");
            return await gRpcService.GetProjectsAsync<TResult>(endpoint, request, authProvider, cancelToken);
        }
        
        public static async Task<TResult> GetCaseLogsAsync<TResult>(this Request<TResult> request, IGrpcService gRpcService, string endpoint, IAuthenticationProvider authProvider, CancellationToken? cancelToken = null) where TResult : IResponse, new()
        {
            Log.Info("Starting GRPC GetCaseLogsAsync");
            return await gRpcService.GetCaseLogsAsync<TResult>(endpoint, request, authProvider, cancelToken);
        }
        
        public static async Task<TResult> GetFamilyLocalizationsAsync<TResult>(this Request<TResult> request, IGrpcService gRpcService, string endpoint, IAuthenticationProvider authProvider, CancellationToken? cancelToken = null) where TResult : IResponse, new()
        {
            Log.Info("Starting GRPC GetFamilyLocalizationsAsync");
            return await gRpcService.GetFamilyLocalizationsAsync<TResult>(endpoint, request, authProvider, cancelToken);
        }
        
        public static async Task<TResult> StoreCouchDbDocument<TResult>(this Request<TResult> request, IGrpcService gRpcService, string endpoint, IAuthenticationProvider authProvider, CancellationToken? cancelToken = null) where TResult : IResponse, new()
        {
            // The only gRPC forwarder in this class that writes no start log line.
            return await gRpcService.StoreCouchDbDocument<TResult>(endpoint, request, authProvider, cancelToken);
        }
    }
   
    public static class GarmeRiaAuthHeaderValidator
    {
        /// <summary>
        /// Prefixes are matched against the start of the Token value exactly as spelled here,
        /// because the comparison is case-sensitive.
        /// </summary>
        public const string TOKEN = "Token";
        public const string AUTH_TOKEN_BASIC = "BASIC";
        public const string AUTH_TOKEN_MOBILE = "MOBILE";
        public const string AUTH_TOKEN_EMAIL = "Email";
        public const string AUTH_TOKEN_BEARER = "Bearer";
        
        /// <summary>
        /// Any non-empty token returns true: the four known prefixes pass quietly, an unknown one
        /// passes after a critical log, and only a null or empty value returns false. The
        /// dictionary must hold the Token key, since its indexer throws KeyNotFoundException when
        /// the key is absent.
        /// </summary>
        public static bool IsValid(System.Collections.Generic.IDictionary<string, string> authHeaders)
        {
            var token = authHeaders[TOKEN];
            
            if (!string.IsNullOrEmpty(token) && token.StartsWith(AUTH_TOKEN_MOBILE)) return true;
                
            // Example: "Basic abc" misses this uppercase prefix and every other known one, so it
            // reaches the unknown-type branch below, which still returns true.
            if (!string.IsNullOrEmpty(token) && token.StartsWith(AUTH_TOKEN_BASIC)) return true;

            if (!string.IsNullOrEmpty(token) && token.StartsWith(AUTH_TOKEN_EMAIL)) return true;
                
            if (!string.IsNullOrEmpty(token) && token.StartsWith(AUTH_TOKEN_BEARER)) return true;

            if (!string.IsNullOrEmpty(token))
            {
                Log.Critical("GarmeRiaAuthHeaderValidator.IsValid failed. Unknown Token Type. The client is going to try to use it but fix this error.");
                return true;
            }

            Log.Critical("GarmeRiaAuthHeaderValidator.IsValid failed. There is no token");
            return false;
        }
    }

    /// <summary>
    /// When a user uploaded a large file we need to make multiple calls against the Backend and all of these calls need to go towards
    /// seeming like one file upload.  This class allows us to make the Views layer something of a guarenteed future in future calls for UI
    /// completeion.  
    /// </summary>
    public class MultiCallProgressUpdater : IProgressUpdate
    {
        /// <summary>
        /// Receives the combined figures; every update from any individual call is forwarded here
        /// after rescaling.
        /// </summary>
        private readonly IProgressUpdate _baseUpdate;
        private int _at = 0;
        /// <summary>
        /// Starts true so the first update registers the first call's size, and is set again
        /// whenever At changes, marking the next update as the start of a new call.
        /// </summary>
        private bool _updateAtSpecificValues = true;

        private ProgressChangedStatus _myStatus;
        /// <summary>
        /// _myTransfered is the byte count summed across all calls; _lastTransfered is the last
        /// cumulative count seen within the current call, used to turn each report into a delta.
        /// </summary>
        private long _myTransfered;
        private long _lastTransfered;
        /// <summary>
        /// Sum of each call's totalSize, added once per call on its first update.
        /// </summary>
        private long _myTotalSize;

        /// <summary>
        /// The adjusted calling count, maybe plus one for the last update call if necessary. 
        /// </summary>
        public int At
        {
            get { return _at; }
            set
            {
                // Assigning the same value again does not flag a new call, so the current call's
                // size is not counted twice.
                if (_at != value)
                {
                    _at = value;
                    _updateAtSpecificValues = true;
                }
            }
        }

        /// <summary>
        /// Tell me how many multiple calls there will be to get my current status completed.
        /// </summary>
        public int CallCount { get; set; }

        public MultiCallProgressUpdater(IProgressUpdate baseUpdate)
        {
            _baseUpdate = baseUpdate ?? throw new ArgumentNullException(nameof(baseUpdate));
        }

        /// <summary>
        /// Converts one call's report into overall figures and forwards them: the status is
        /// promoted, sizes and byte counts are accumulated, and the percent is rescaled into this
        /// call's slice of the whole.
        /// </summary>
        public void UpdateProgressStatus(ProgressChangedStatus status, long totalSize, long transfered, double progressPercent)
        {
            // Update the state to who we really are
            if (_myStatus == ProgressChangedStatus.None && status == ProgressChangedStatus.Update)
            {
                _myStatus = ProgressChangedStatus.Update;
            }
            else if (status == ProgressChangedStatus.Finish && At == CallCount)
            {
                // A Finish reported while At is below CallCount is held back and the previous
                // combined status is forwarded instead, so the base sees Finish only for the last
                // call.
                _myStatus = ProgressChangedStatus.Finish;
            }
            
            if (_updateAtSpecificValues)
            {
                // Runs once per call because the flag is cleared below; resetting _lastTransfered
                // to 0 lets the new call's first cumulative count be taken in full.
                _myTotalSize += totalSize;
                _lastTransfered = 0;

                _updateAtSpecificValues = false;
            }

            // this is the amount that got transfered since the last progress event.
            var progressedSince = transfered - _lastTransfered;
            // Example: a call reporting 100 then 250 adds 100 and then 150; a following call whose
            // first report is 80 adds 80 after the reset above.
            _lastTransfered = transfered;
            _myTransfered += progressedSince;

            // Do the math to get a number in its current place.  Because of floating point lets not get this super complex.  
            int divideBy = CallCount > 0 ? CallCount : 1;
            // Clamps At to the last slice, so At equal to CallCount still maps inside it:
            // CallCount 4, At 4, progressPercent 1 gives 0.25*3 + 0.25*1 = 1.0.
            int atAdjust = At < divideBy ? At : divideBy - 1;

            double avg = 1d / divideBy;
            // Each call owns an equal slice of width 1/CallCount: CallCount 4, At 2,
            // progressPercent 0.5 gives 0.25*2 + 0.25*0.5 = 0.625.
            var adjustedPercent = avg * atAdjust + avg * progressPercent;

            // The base receives the combined status, the summed total size and the summed bytes,
            // not the figures of the single call.
            _baseUpdate.UpdateProgressStatus(_myStatus, _myTotalSize, _myTransfered, adjustedPercent);
        }
    }
    
    public static class RequestExtensions
    {
        /// <summary>
        /// When true, each overload below that takes hide flags clears them, so request data and
        /// responses are not hidden whatever the caller passed.
        /// </summary>
        static bool forceAllLogging = false;
        
        /// <summary>
        /// Performs the requested get listed by the url provided the specified the path. 
        /// </summary>
        /// <returns></returns>
        public static async Task<TResult> DoRequestAsync<TResult>(this Request<TResult> request, IRestService restService, string endpoint, IAuthenticationProvider authProvider, bool writeToFile = false, bool skipValidation = false, IProgressUpdate progressChanged = null, 
            CancellationToken? cancelToken = null, bool hideResponse = false) where TResult : IResponse, new()
        {
            // Parameters added to the request are encoded into the query string here.
            var uri = request.GetUri(endpoint);

            if (forceAllLogging)
            {
                hideResponse = false;
            }
            
            CancellationToken? linkedToken = cancelToken;
            // A positive TimeoutMilliseconds adds a timer token; when the caller also gave a token
            // the two are linked, so whichever fires first cancels the call. Zero, the default,
            // passes the caller's token through. Of the overloads here, only this one applies the
            // request timeout.
            if (request.TimeoutMilliseconds > 0)
            {
                CancellationToken timeoutToken = new CancellationTokenSource(TimeSpan.FromMilliseconds(request.TimeoutMilliseconds)).Token;
                if (cancelToken.HasValue)
                {
                    CancellationTokenSource tokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancelToken.Value, timeoutToken);
                    linkedToken = tokenSource.Token;
                }
                else
                {
                    linkedToken = timeoutToken;
                }
            }

            // Only GET is sent here; Post, Put and PostRaw throw ArgumentException because they
            // need a body and belong to the overloads below, and any other type throws
            // NotSupportedException.
            switch (request.Type)
            {
                case RequestType.Get:
                    return await restService.GetAsync<TResult>(uri, writeToFile, authProvider, skipValidation, progressChanged, linkedToken, hideResponse);

                case RequestType.Post:
                    throw new ArgumentException($"Type {RequestType.Post} not supported, request should include data.");

                case RequestType.Put:
                    throw new ArgumentException($"Type {RequestType.Put} not supported, request should include data.");

                case RequestType.PostRaw:
                    throw new ArgumentException($"Type {RequestType.PostRaw} not supported, request should include data.");

                default:
                    throw new NotSupportedException($"Type {request.Type} not implemented.");
            }
        }

        /// <summary>
        /// Performs the request specified by the url provided in the endpoint with the specified path and packages the data inspecfied as a json object.  
        /// If the Type is a post or a post-raw.  The data is encoded in the body as a jsonified object.  
        ///
        ///     POST [path]
        ///          [object]
        ///
        /// </summary>
        /// <typeparam name="TData">Type</typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <returns></returns>
        public static async Task<TResult> DoRequestAsync<TData, TResult>(this Request<TResult> request, TData data, IRestService restService, string endpoint, IAuthenticationProvider authProvider, bool skipValidation = false, IProgressUpdate progressChanged = null,
            CancellationToken? cancelToken = null, bool hideData = false, bool hideResponse = false) where TResult : IResponse, new()
        {
            var uri = request.GetUri(endpoint);

            if (forceAllLogging)
            {
                hideData = false;
                hideResponse = false;
            }
            
            // Only Post hands data to PostJsonObjectAsync; Put is not matched and falls through to
            // NotSupportedException, while Get and PostRaw throw ArgumentException.
            switch (request.Type)
            {
                case RequestType.Post:
                    return await restService.PostJsonObjectAsync<TData, TResult>(uri, data, authProvider, skipValidation, progressChanged, cancelToken, hideData, hideResponse);

                case RequestType.Get:
                    throw new ArgumentException($"Type {RequestType.Get} not supported.  No location to put the data information.");

                case RequestType.PostRaw:
                    throw new ArgumentException($"Type {RequestType.PostRaw} not supported, not enought data.");

                default:
                    throw new NotSupportedException($"Type {request.Type} not implemented.");
            }
        }

        public static async Task<TResult> DoRequestAsync<TResult>(this Request<TResult> request, IRestService restService, System.Collections.Generic.IDictionary<string, string> formData, System.Collections.Generic.IList<UploadData> uploads, string endpoint, IAuthenticationProvider authProvider,
            bool skipValidation = false, IProgressUpdate progressChanged = null, CancellationToken? cancelToken = null) where TResult : IResponse, new()
        {
            var path = request.GetUri(endpoint);

            // Post and PostRaw both send formData and uploads as one multipart form; this overload
            // takes no hide flags, so forceAllLogging does not apply.
            switch (request.Type)
            {
                case RequestType.Post:
                case RequestType.PostRaw:
                    return await restService.PostMultiPartFormAsync<TResult>(path, formData, uploads, authProvider, skipValidation, progressChanged, cancelToken);

                case RequestType.Get:
                    throw new ArgumentException($"Type {RequestType.Get} not supported. Can not override the header type.");

                case RequestType.Put:
                    throw new ArgumentException($"Type {RequestType.Put} not supported. Can not override the header type.");

                default:
                    throw new NotSupportedException($"Type {request.Type} not implemented.");
            }
        }

        public static async Task<TResult> DoRequestAsync<TResult>(this Request<TResult> request, IRestService restService, string data, string typeHeader, string endpoint, IAuthenticationProvider authProvider,
            bool skipValidation = false, IProgressUpdate progressChanged = null, CancellationToken? cancelToken = null, bool hideData = false, bool hideResponse = false) where TResult : IResponse, new()
        {
            var uri = request.GetUri(endpoint);
            
            if (forceAllLogging)
            {
                hideData = false;
                hideResponse = false;
            }
            
            // Only PostRaw sends the string data, passed along with typeHeader; each other type
            // throws.
            switch (request.Type)
            {
                case RequestType.PostRaw:
                    return await restService.PostStringAsync<TResult>(uri, data, typeHeader, authProvider, skipValidation, progressChanged, cancelToken, hideData, hideResponse);

                case RequestType.Get:
                    throw new ArgumentException($"Type {RequestType.Get} not supported. Can not override the header type.");

                case RequestType.Post:
                    throw new ArgumentException($"Type {RequestType.Post} not supported. Can not override the header type.");

                case RequestType.Put:
                    throw new ArgumentException($"Type {RequestType.Put} not supported. Can not override the header type.");

                default:
                    throw new NotSupportedException($"Type {request.Type} not implemented.");
            }
        }

        public static async Task<TResult> DoPostRequestFromFile<TResult>(this Request<TResult> request, string filePath, IRestService restService, string endpoint, IAuthenticationProvider authProvider,
            string contentType = "application/octet-stream", bool skipValidation = false, IProgressUpdate progressChanged = null, CancellationToken? cancelToken = null, bool hideResponse = false) where TResult : IResponse, new()
        {
            var uri = request.GetUri(endpoint);
            
            if (forceAllLogging)
            {
                hideResponse = false;
            }
            
            // Post and PostRaw both send the file at filePath with contentType, which defaults to
            // application/octet-stream; reading the file is left to the rest service.
            switch (request.Type)
            {
                case RequestType.Post:
                case RequestType.PostRaw:
                    return await restService.PostFromFileCacheAsync<TResult>(uri, filePath, contentType, authProvider, skipValidation, progressChanged, cancelToken, hideResponse);

                case RequestType.Get:
                    throw new ArgumentException($"Type {RequestType.Get} not supported. Can not override the header type.");

                case RequestType.Put:
                    throw new ArgumentException($"Type {RequestType.Put} not supported. Can not override the header type.");

                default:
                    throw new NotSupportedException($"Type {request.Type} not implemented.");
            }
        }

        /// <summary>
        /// An argument typed as string binds to the overload below, so this one handles other types
        /// and rejects only null.
        /// </summary>
        public static void RequiredParameter<TResult>(this Request<TResult> request, object parameter, string nameofParameter, string msg = null) where TResult : IResponse, new()
        {
            if (parameter == null)
            {
                throw new ArgumentException(nameofParameter + " is a required parameter and cannot be null. " + msg);
            }
        }

        /// <summary>
        /// Example: an empty userId with msg left null throws "userId is a required parameter and
        /// cannot be empty or null. ", because a null msg concatenates as nothing.
        /// </summary>
        public static void RequiredParameter<TResult>(this Request<TResult> request, string parameter, string nameofParameter, string msg = null) where TResult : IResponse, new()
        {
            if (string.IsNullOrEmpty(parameter))
            {
                throw new ArgumentException(nameofParameter + " is a required parameter and cannot be empty or null. " + msg);
            }
        }
        
        /// <summary>
        /// Brackets one server-time GET between two local UTC readings and passes all three
        /// timestamps to TimeVariance's calculators; an unsuccessful response returns null, so
        /// callers must check for null.
        /// </summary>
        public static async Task<TimeVariance> GetTimeVarianceAsync(this IRestService restService, string endpoint, IAuthenticationProvider authProvider)
        {
            TimeVariance timeVariance = null;

            var startUtc = DateTime.UtcNow;
            // RequestServerTime's path is relative, so it is joined onto the endpoint's own path;
            // no cancellation token or timeout is passed, so the wait ends only when the rest
            // service returns.
            var serverTimeResponse = await new RequestServerTime().DoRequestAsync(restService, endpoint, authProvider);
            if (serverTimeResponse.IsSuccess())
            {
                var serverTimeUtc = serverTimeResponse.Date;
                // Read after the await, so the span from startUtc covers the full round trip.
                var responseTimeUtc = DateTime.UtcNow;
                timeVariance = new TimeVariance
                {
                    RequestTimeUtc = startUtc,
                    ServerTimeUtc = serverTimeUtc,
                    ResponseTimeUtc = responseTimeUtc,
                    OutOfBounds = TimeVariance.CalculateOutOfBounds(startUtc, responseTimeUtc, serverTimeUtc),
                    Uncertainty = TimeVariance.CalculateTimeOffset(startUtc, responseTimeUtc, serverTimeUtc)
                };
            }
            
            return timeVariance;
        }
    }
}
