/*
 * Response that parses its body itself as a JSON array of ServiceSupport entries and records the
 * HTTP code.
 */
using System.Collections.Generic;
using GarmeRia.Network.Common.Models;
using GarmeRia.NewtonSoft;

namespace GarmeRia.Package.Authentication.Network
{
    public class ResponseSupportServices : ResponseSelfParse
    {
        #region Variables

        /// <summary>
        /// Starts as an empty list, so reading it before parsing gives no entries rather than null.
        /// </summary>
        public IList<ServiceSupport> List { get; private set; } = new List<ServiceSupport>();

        #endregion

        public override bool ParseResponse(int httpCode, string body)
        {
            HttpCode = httpCode;
            List = JsonSerializer.Deserialize<IList<ServiceSupport>>(body);
            // Returns true whatever httpCode is.
            return true;
        }
    }
}
