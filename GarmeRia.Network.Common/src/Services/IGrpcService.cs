/*
 * Declares asynchronous gRPC calls that all share one shape: a target url, a typed
 * Request<TResult>, an IAuthenticationProvider, and an optional nullable CancellationToken that
 * defaults to null. Each call resolves to a TResult. Because TResult must implement IResponse and
 * have a parameterless constructor, an implementation can create the result itself and fill in
 * HttpCode, NetworkEx and IsGrpc. Only GetPollAsync also accepts an IProgressUpdate for progress
 * reporting.
 */
using System.Threading.Tasks;
using System.Threading;
using GarmeRia.Network.Common.Models;


namespace GarmeRia.Network.Common.Services
{
    /// <summary>
    /// The type parameter sits on each method rather than on the interface, so one implementation
    /// can return a different response type per call.
    /// </summary>
    public interface IGrpcService
    {
        /// <summary>
        ///Tells the service a CouchDb document is ready to be persisted. The service will figure out if something   
        ///is out of sync, and if so handle the situation
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="url"></param>
        /// <param name="request"></param>
        /// <param name="authProvider"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<TResult> StoreCouchDbDocument<TResult>
        (
            string url,
            Request<TResult> request,
            IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null
        ) where TResult : IResponse, new();

        /// <summary>
        /// The progress callback defaults to null, so callers that need no progress updates can
        /// leave it out.
        /// </summary>
        Task<TResult> GetPollAsync<TResult>
        (
            string url,
            Request<TResult> request,
            IAuthenticationProvider authProvider,
            IProgressUpdate progressChanged = null,
            CancellationToken? cancellationToken = null
        ) where TResult : IResponse, new();

        /// <summary>
        /// The request is a Request&lt;TResult&gt;, so the request object and the awaited result
        /// are tied to the same response type at compile time.
        /// </summary>
        Task<TResult> LookupMobileNumberAsync<TResult>
        (
            string url,
            Request<TResult> request,
            IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null
        ) where TResult : IResponse, new();

        Task<TResult> IsEligibleForInterviewAsync<TResult>
        (
            string url,
            Request<TResult> request,
            IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null
        ) where TResult : IResponse, new();

        Task<TResult> GetEnumeratorSurveysAsync<TResult>
        (
            string url,
            Request<TResult> request,
            IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null
        ) where TResult : IResponse, new();

        Task<TResult> GetQuotaResults<TResult>
        (
            string url,
            Request<TResult> request,
            IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null
        ) where TResult : IResponse, new();

        Task<TResult> GetProjectsAsync<TResult>
        (
            string url,
            Request<TResult> request,
            IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null
        ) where TResult : IResponse, new();

        Task<TResult> FetchSampleAsync<TResult>
        (
            string url,
            Request<TResult> request,
            IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null
        ) where TResult : IResponse, new();

        Task<TResult> GetCaseLogsAsync<TResult>
        (
            string url,
            Request<TResult> request,
            IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null
        ) where TResult : IResponse, new();

        Task<TResult> GetFamilyLocalizationsAsync<TResult>
        (
            string url,
            Request<TResult> request,
            IAuthenticationProvider authProvider,
            CancellationToken? cancellationToken = null
        ) where TResult : IResponse, new();
    }
}
