/*
 * Bundles an auth provider, application key, token, user id and REST and gRPC endpoints; only the
 * endpoints are settable.
 */
namespace GarmeRia.Network.Common.Models
{
    public interface INetworkSettings
    {
        IAuthenticationProvider AuthProvider { get; }
        string ApplicationKey { get; }
        string ApiEndpoint { get; set; }
        string gRPCEndpoint { get; set; }
        string Token { get; }
        string UserId { get; }
    }
}
