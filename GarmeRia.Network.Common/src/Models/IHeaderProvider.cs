using System.Collections.Generic;

namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// Provider a set of reusable headers to all networks
    /// </summary>
    public interface IHeaderProvider
    {
        /// <summary>
        /// Headers that are common to all application. These can be set once at the instance level
        /// for that application and all subsequent request (see base RestService) will include these headers.
        /// This is a good method to set things like user agent, so that they don't have to be included in all headers
        /// for all requests
        /// </summary>
        /// <returns>Dictionary of header attributes and their values</returns>
        IDictionary<string, string> GetHeaders();
    }
}
