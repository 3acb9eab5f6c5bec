using System;
using System.Threading;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.DataTransfer.Models;
using GarmeRia.DataTransfer.Services;
using GarmeRia.FileSystem.Common;
using GarmeRia.Network.Common.Services;
using GarmeRia.Network.gRPC.Service;

namespace QuaviVio.Core.Services
{
    /// <summary>
    /// The upload queue: a worker that sends the transfer store's pending work items one after
    /// another until none is left or the worker is stopped (log-out stops it).
    /// </summary>
    public class DataQueue
    {
        private readonly IDataTransferDal _dataTransferDal;
        private readonly IRestService _restService;
        private readonly GrpcService _grpcService;
        private readonly IFileSystemMobile _fileSystem;
        private readonly IGrpcMap _grpcMap;
        private CancellationTokenSource _cancellationSource;

        public DataQueue(IDataTransferDalBuilder dataTransferDalBuilder, IRestService restService, GrpcService grpcService, IFileSystemMobile fileSystem, IGrpcMap grpcMap)
        {
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _grpcService = grpcService ?? throw new ArgumentNullException(nameof(grpcService));
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _grpcMap = grpcMap ?? throw new ArgumentNullException(nameof(grpcMap));
            if (dataTransferDalBuilder == null)
                throw new ArgumentNullException(nameof(dataTransferDalBuilder));
            _dataTransferDal = dataTransferDalBuilder.SetFileSystem(fileSystem).Build();
        }

        /// <summary>
        /// Starts the worker unless it is already running.
        /// </summary>
        public void StartQueueWorker()
        {
            if (_cancellationSource != null)
                return;

            var cancellationSource = new CancellationTokenSource();
            _cancellationSource = cancellationSource;
            Task.Run(() => RunQueueAsync(cancellationSource));
        }

        /// <summary>
        /// Stops the worker; the item being sent is cancelled and the rest stay pending in the store.
        /// </summary>
        public void StopQueueWorker()
        {
            var cancellationSource = Interlocked.Exchange(ref _cancellationSource, null);
            cancellationSource?.Cancel();
        }

        private async Task RunQueueAsync(CancellationTokenSource cancellationSource)
        {
            try
            {
                WorkItem item;
                while (!cancellationSource.IsCancellationRequested && (item = _dataTransferDal.GetNextPendingWorkItem()) != null)
                {
                    await DataTransferProcess.TransferWorkItem(item, _dataTransferDal, _restService, _grpcService, _fileSystem, null, cancellationSource.Token, _grpcMap);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception in DataQueue worker", ex);
            }
            finally
            {
                Interlocked.CompareExchange(ref _cancellationSource, null, cancellationSource);
            }
        }
    }
}
