/*
 * Abstract base for gRPC requests whose messages can be stored through IFileSystemMobile and
 * loaded back. It layers the IGrpcTransfer contract on the shared Request<TResult> base.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.gRPC.Service;
using GarmeRia.FileSystem.Common;

namespace GarmeRia.Network.gRPC.Model
{
    public abstract class GrpcTransfer<TResult> : Request<TResult>, IGrpcTransfer
    {
        public GrpcTransfer(RequestType type, string path, int timeoutMilliseconds = 0) : base(type, path, timeoutMilliseconds)
        {
        }

        /// <summary>
        /// The explicit IRequest members forward to the inherited Type and TimeoutMilliseconds, so
        /// interface callers read the same values the constructor passed to the base.
        /// </summary>
        RequestType IRequest.Type => Type;
        int IRequest.TimeoutMilliseconds => TimeoutMilliseconds;

        public abstract Task<IResponse> DoStoredGrpcRequest(string token, string uriPath, string data, string storePath,
            IFileSystemMobile fileSystm, GrpcService service, CancellationToken? cancellationToken = null);

        public abstract Task<IMessage> LoadStoredGrpcMessageAsync(string uriPath, string data, string filePath, IFileSystemMobile fileSystem);
        public abstract string StoreGrpcMessage(IFileSystemMobile fileSystem);
        public abstract string GetStoreData();
    }
}
