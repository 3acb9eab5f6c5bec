/*
 * Takes a navigation route and a string info map, returning a bool asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace QuaviVio.Core.Services
{
    public interface IDeepLinkController
    {
        Task<bool> PerformDeepLinkAsync(string navRoute, IDictionary<string, string> info);
    }
}
