/*
 * Extends the generic reply with a flag for whether a password reset is needed.
 */
using GarmeRia.Network.Common.Models;

namespace GarmeRia.Package.AuthenticationEmail.Network
{
    public class ResponseEnumeratorIdCheck : ResponseGeneric 
    {
        public bool NeedPWReset { get; set; }
    }
}
