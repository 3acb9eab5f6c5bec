/*
 * Contract that adds to IRequest the methods for storing a gRPC message through IFileSystemMobile,
 * loading it back from a file path, and sending a stored request with a token and a GrpcService.
 */
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.gRPC.Service;
using GarmeRia.FileSystem.Common;

namespace GarmeRia.Network.gRPC.Model
{
    public interface IGrpcTransfer : IRequest
    {
        /// <summary>
        /// Scheme prefix string, reachable as IGrpcTransfer.URI without an instance.
        /// </summary>
        const string URI = "grpc://";

        Task<IResponse> DoStoredGrpcRequest(string token, string uriPath, string data, string storePath,
            IFileSystemMobile fileSystm, GrpcService service, CancellationToken? cancellationToken = null);

        Task<IMessage> LoadStoredGrpcMessageAsync(string uriPath, string data, string filePath, IFileSystemMobile fileSystem);

        string StoreGrpcMessage(IFileSystemMobile fileSystem);
        string GetStoreData();
    }
}
