/*
 * Declares contracts for a transfer service with PreUpload and PostUpload steps, a chainable
 * builder of the data access layer, and key lookup of gRPC transfers.
 */
using System.Threading.Tasks;

namespace GarmeRia.DataTransfer.Services {
    public interface ITransferService {
        Task PreUpload();
        Task PostUpload();
    }

    public interface IDataTransferDalBuilder
    {
        IDataTransferDalBuilder SetFileSystem(GarmeRia.FileSystem.Common.IFileSystemMobile fileSystem );

        IDataTransferDal Build();
    }
}

namespace GarmeRia.DataTransfer.Models
{
    public interface IGrpcMap
    {
        GarmeRia.Network.gRPC.Model.IGrpcTransfer GetGrpcTransfer(string key);
    }
}
