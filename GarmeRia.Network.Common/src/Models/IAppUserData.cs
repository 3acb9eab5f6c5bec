/*
 * Exposes a user identifier together with the ResponseIpData tied to it.
 */
using GarmeRia.Network.Common.Network;

namespace GarmeRia.Network.Common.Models
{
    public interface IAppUserData
    {
        string UserId { get; }

        ResponseIpData IpData { get; }
    }
}
