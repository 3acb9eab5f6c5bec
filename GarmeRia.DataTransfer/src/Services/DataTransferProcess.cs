using System.Threading;
using System.Threading.Tasks;
using GarmeRia.DataTransfer.Models;
using GarmeRia.FileSystem.Common;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Network.gRPC.Model;
using GarmeRia.Network.gRPC.Service;

namespace GarmeRia.DataTransfer.Services
{
    /// <summary>
    /// Sends one queued work item and records the outcome on it.
    /// </summary>
    public static class DataTransferProcess
    {
        /// <summary>
        /// The item is InProgress while it is sent, then Success or Failed. A Url starting with
        /// grpc://KEY/ is sent through the IGrpcTransfer the map gives for KEY; any other goes over
        /// REST with the item's token.
        /// </summary>
        public static async Task<bool> TransferWorkItem(WorkItem item, IDataTransferDal dal, IRestService restService, GrpcService grpcService,
            IFileSystemMobile fileSystem, IProgressUpdate progressChanged, CancellationToken? cancellationToken, IGrpcMap grpcMap)
        {
            item.Status = WorkItemStatus.InProgress;
            await dal.UpdateItemAsync(item);

            IResponse response;
            var auth = new WorkItemAuthentication(item.Token);
            if (item.InputType == InputType.FileOrByteArray)
            {
                response = await restService.PostFromFileCacheWithStringResponseAsync(item.Url, item.FilePath, item.ContentType, auth, false, progressChanged, cancellationToken);
            }
            else if (item.InputType == InputType.DownloadHttp)
            {
                var download = await restService.GetWithStringResponseAsync(item.Url, auth, false, progressChanged, cancellationToken);
                item.Data = download.Data;
                response = download;
            }
            else if (item.Url.StartsWith(IGrpcTransfer.URI))
            {
                // grpc://couch/app-userpollstate: the map key is "couch", the rest is the path.
                var path = item.Url.Substring(IGrpcTransfer.URI.Length);
                var slash = path.IndexOf('/');
                var key = slash < 0 ? path : path.Substring(0, slash);
                var transfer = grpcMap.GetGrpcTransfer(key);
                response = await transfer.DoStoredGrpcRequest(item.Token, slash < 0 ? "" : path.Substring(slash + 1), item.Data, item.FilePath, fileSystem, grpcService, cancellationToken);
            }
            else
            {
                response = await restService.PostStringWithStringResponseAsync(item.Url, item.Data, item.ContentType, auth, false, progressChanged, cancellationToken);
            }

            item.Status = response.IsSuccess() ? WorkItemStatus.Success : WorkItemStatus.Failed;
            await dal.UpdateItemAsync(item);
            return item.Status == WorkItemStatus.Success;
        }
    }
}
