using System.Collections.Generic;

namespace GarmeRia.Network.Common.Models
{
    /// <summary>
    /// An Authentication Provider is a class that is UNIQUE to an Application. Wherever
    /// a particular set of authentication headers need to be added to requests, these
    /// are provided from a unique IAuthenticationProvider
    /// </summary>
    public interface IAuthenticationProvider
    {
        /// <summary>
        /// The current token; it may change between reads, so callers should not cache it.
        /// </summary>
        string Token { get; }
        /// <summary>
        /// Get authentication headers that need to be set on various requests. Since these values may change,
        /// we cannot count on statically creating a single Dictionary with the header values, since this is immutable
        /// </summary>
        /// <returns></returns>
        IDictionary<string, string> GetAuthHeaders();
    }
}
