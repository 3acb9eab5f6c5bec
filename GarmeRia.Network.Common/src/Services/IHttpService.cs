/*
 * Declares raw HTTP operations that return a ResponseBinary rather than a typed result. Each call
 * takes optional headers, a parameters dictionary and a progress callback, all defaulting to null.
 */
using GarmeRia.Network.Common.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarmeRia.Network.Common.Services
{
    public interface IHttpService
    {
        Task<ResponseBinary> GetAsync
        (
            string path,
            IDictionary<string, string> headers = null,
            IDictionary<string, string> parameters = null,
            IProgressUpdate progressChanged = null
        );

        /// <summary>
        /// TData is constrained to types that have a parameterless constructor.
        /// </summary>
        Task<ResponseBinary> PostAsync<TData>
        (
            TData data,
            string path,
            IDictionary<string, string> headers = null,
            IDictionary<string, string> parameters = null,
            IProgressUpdate progressChanged = null
        ) where TData : new();

        /// <summary>
        /// Takes a filePath and contentType in place of an in-memory object.
        /// </summary>
        Task<ResponseBinary> PostBinaryAsync
        (
            string filePath,
            string contentType,
            string path,
            IDictionary<string, string> headers = null,
            IDictionary<string, string> parameters = null,
            IProgressUpdate progressChanged = null
        );
    }
}
