using System.Collections.Generic;
using GarmeRia.Network.Common.Models;

namespace GarmeRia.DataTransfer.Services
{
    /// <summary>
    /// Sends the token stored with a work item in the same header the app's Authentication uses.
    /// </summary>
    public class WorkItemAuthentication : IAuthenticationProvider
    {
        public WorkItemAuthentication(string token)
        {
            Token = token;
        }

        public string Token { get; }

        public IDictionary<string, string> GetAuthHeaders()
        {
            return new Dictionary<string, string> { ["Token"] = Token };
        }
    }
}
