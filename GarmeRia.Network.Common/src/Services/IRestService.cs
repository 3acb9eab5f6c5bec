/*
 * Declares REST calls for GET and several kinds of POST: file content, JSON objects, raw strings
 * and multipart forms. Each call takes an IAuthenticationProvider, whose GetAuthHeaders supplies
 * authentication headers. Most calls are generic on TResult, constrained to IResponse with a
 * parameterless constructor. The WithStringResponse variants and GetWithStringResponseAsync return
 * ResponseString instead. Where present, the skipValidation, hideData and hideResponse flags
 * default to false, and progress and cancellation default to null.
 */
using GarmeRia.Network.Common.Models;
using System.Threading;
using System.Threading.Tasks;

namespace GarmeRia.Network.Common.Services
{
    public interface IRestService
    {
        /// <summary>
        /// writeToFile is required, unlike the optional flags that follow authProvider.
        /// </summary>
        Task<TResult> GetAsync<TResult>
        (
            string uri, 
            bool writeToFile, 
            IAuthenticationProvider authProvider, 
            bool skipValidation = false, 
            IProgressUpdate progressChanged = null, 
            CancellationToken? cancelToken = null,
            bool hideResponse = false
        ) where TResult : IResponse, new();

        /// <summary>
        /// Fixes the result type to ResponseString, whose Data property holds a string, instead of
        /// taking a type parameter.
        /// </summary>
        Task<ResponseString> GetWithStringResponseAsync
        (
            string uri,
            IAuthenticationProvider authProvider,
            bool skipValidation = false,
            IProgressUpdate progressChanged = null,
            CancellationToken? cancellationToken = null,
            bool hideResponse = false
        );

        /// <summary>
        /// filePath and contentType describe what is posted; the optional parameters match those of
        /// GetAsync.
        /// </summary>
        Task<TResult> PostFromFileCacheAsync<TResult>
        (
            string uri,
            string filePath,
            string contentType,
            IAuthenticationProvider authProvider,
            bool skipValidation = false,
            IProgressUpdate progressChanged = null,
            CancellationToken? cancellationToken = null,
            bool hideResponse = false
        ) where TResult : IResponse, new();

        Task<ResponseString> PostFromFileCacheWithStringResponseAsync
        (
            string uri,
            string filePath,
            string contentType,
            IAuthenticationProvider authProvider,
            bool skipValidation = false,
            IProgressUpdate progressChanged = null,
            CancellationToken? cancellationToken = null,
            bool hideResponse = false
        );

        /// <summary>
        /// The payload is typed as object; the overload below types it as TRequest instead.
        /// </summary>
        Task<TResult> PostJsonObjectAsync<TResult>
        (
            string uri, 
            object data,
            IAuthenticationProvider authProvider, 
            bool skipValidation = false, 
            IProgressUpdate progressChanged = null, 
            CancellationToken? cancellationToken = null,
            bool hideData = false,
            bool hideResponse = false
        ) where TResult : IResponse, new();

        /// <summary>
        /// TRequest carries no constraint, while TResult keeps the IResponse and
        /// parameterless-constructor constraints.
        /// </summary>
        Task<TResult> PostJsonObjectAsync<TRequest,TResult>
        (
            string uri,
            TRequest data,
            IAuthenticationProvider authProvider,
            bool skipValidation = false,
            IProgressUpdate progressChanged = null,
            CancellationToken? cancellationToken = null,
            bool hideData = false,
            bool hideResponse = false
        ) where TResult : IResponse, new();

        /// <summary>
        /// Form fields go in formData and files in fileUploads as UploadData items; this call has
        /// neither a hideData nor a hideResponse flag.
        /// </summary>
        Task<TResult> PostMultiPartFormAsync<TResult>
        (
            string uri,
            System.Collections.Generic.IDictionary<string, string> formData,
            System.Collections.Generic.IList<UploadData> fileUploads,
            IAuthenticationProvider authProvider, 
            bool skipValidation = false, 
            IProgressUpdate progressChanged = null, 
            CancellationToken? cancellationToken = null
        ) where TResult : IResponse, new();

        /// <summary>
        /// The caller supplies contentType explicitly, alongside the string data.
        /// </summary>
        Task<TResult> PostStringAsync<TResult>
        (
            string uri,
            string data,
            string contentType,
            IAuthenticationProvider authProvider,
            bool skipValidation = false,
            IProgressUpdate progressChanged = null,
            CancellationToken? cancellationToken = null,
            bool hideData = false,
            bool hideResponse = false
        ) where TResult : IResponse, new();

        /// <summary>
        /// Same parameters as PostStringAsync, but the result type is fixed to ResponseString.
        /// </summary>
        Task<ResponseString> PostStringWithStringResponseAsync
        (
            string uri,
            string data,
            string contentType,
            IAuthenticationProvider authProvider,
            bool skipValidation = false,
            IProgressUpdate progressChanged = null,
            CancellationToken? cancellationToken = null,
            bool hideData = false,
            bool hideResponse = false
        );
    }
}
