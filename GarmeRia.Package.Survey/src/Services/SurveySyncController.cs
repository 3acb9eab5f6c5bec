using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.DataTransfer.Models;
using GarmeRia.DataTransfer.Services;
using GarmeRia.FileSystem.Common;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Network.gRPC.Service;
using GarmeRia.NewtonSoft;
using GarmeRia.Package.Survey.Models;
using GarmeRia.Package.Survey.Storage;
using GarmeRia.Quavivio.ObneFen.Common.Client;

namespace GarmeRia.Package.Survey.Services
{
    /// <summary>
    /// Sends what a survey produces to the server: user poll states, their full backups and user
    /// responses as CouchDB documents, and the media files answers point at. Each one is queued as
    /// a work item in the data transfer store, with a transfer record in the survey database naming
    /// its user poll state, so the items of one survey can be sent, counted and waited for. Once no
    /// record of a finished survey is left, its progress moves from Sending to Sent.
    /// </summary>
    public class SurveySyncController
    {
        private const string DTD_KEY = nameof(SurveySyncController);
        private const string JSON_CONTENT_TYPE = "application/json";
        private const string MEDIA_BOUNDARY = "QuaviVioSurveyMedia";

        private readonly IFileSystemMobile _fileSystem;
        private readonly IRestService _restService;
        private readonly GrpcService _grpcService;
        private readonly IGrpcMap _grpcMap;
        private readonly INetworkSettings _networkSettings;
        private readonly SurveyDatabase _surveyDatabase;
        private readonly IDataTransferDal _dataTransferDal;
        private readonly Endpoints _endpoints;

        /// <summary>
        /// One transfer at a time: the task list, the upload dialog, the end of a survey and the
        /// foreground upload may all ask at once, and an item must not be sent twice.
        /// </summary>
        private readonly SemaphoreSlim _transferLock = new SemaphoreSlim(1, 1);

        public SurveySyncController(IFileSystemMobile fileSystem,
            IRestService restService,
            GrpcService grpcService,
            IGrpcMap grpcMap,
            INetworkSettings networkSettings,
            SurveyDatabase surveyDatabase,
            IDataTransferDalBuilder dataTransferDalBuilder)
        {
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _grpcService = grpcService ?? throw new ArgumentNullException(nameof(grpcService));
            _grpcMap = grpcMap ?? throw new ArgumentNullException(nameof(grpcMap));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _surveyDatabase = surveyDatabase ?? throw new ArgumentNullException(nameof(surveyDatabase));
            if (dataTransferDalBuilder == null)
                throw new ArgumentNullException(nameof(dataTransferDalBuilder));
            _dataTransferDal = dataTransferDalBuilder.SetFileSystem(fileSystem).Build();
            _endpoints = new Endpoints(networkSettings);
        }

        public void QueueUpdate(ContextUserPollState userPollState)
        {
            QueueDocument(TransferObject.SurveyContext, _endpoints.UserPollStateEndpoint, userPollState.Id, userPollState.Id, userPollState);
        }

        public void QueueFullBackup(ContextUserPollState userPollState)
        {
            QueueDocument(TransferObject.SurveyBackup, _endpoints.UserPollBackupEndpoint, userPollState.Id, userPollState.Id, userPollState);
        }

        public void QueueUpdate(ContextUserResponse userResponse)
        {
            QueueDocument(TransferObject.SurveyResponse, _endpoints.UserResponseEndPoint, userResponse.Id, userResponse.UserPollStateId, userResponse);
        }

        /// <summary>
        /// A later change to the same document, queued before the earlier one was sent, replaces
        /// it, so only the newest copy goes out.
        /// </summary>
        private void QueueDocument(TransferObject transferObject, string url, string documentId, string userPollStateId, object document)
        {
            var data = JsonSerializer.SerializeToString(document);
            var item = _dataTransferDal.AddOrUpdateItem(DTD_KEY, url + "/" + documentId, data, null, InputType.String, url, JSON_CONTENT_TYPE, _networkSettings.Token);
            _surveyDatabase.TransferRecordAdd(new TransferRecord(item.Id, item.UserIdentifier, transferObject, userPollStateId));
        }

        /// <summary>
        /// The file is posted as multipart form data; the query names the user poll state, the
        /// response and the file, and the record keeps the media's own content type.
        /// </summary>
        public async Task QueueMediaUpdate(string directory, string fileName, string contentType, QuavivioSurveyContext surveyContext, string userResponseId)
        {
            var userPollStateId = surveyContext.UserPollState.Id;
            var url = _endpoints.MediaEndpoint
                + "?userPollStateId=" + Uri.EscapeDataString(userPollStateId ?? string.Empty)
                + "&userResponseId=" + Uri.EscapeDataString(userResponseId ?? string.Empty)
                + "&fileName=" + Uri.EscapeDataString(fileName ?? string.Empty);
            var item = _dataTransferDal.AddOrUpdateItem(DTD_KEY, url, null, Path.Combine(directory, fileName), InputType.FileOrByteArray, url,
                $"multipart/form-data; boundary=\"{MEDIA_BOUNDARY}\"", _networkSettings.Token);
            await _surveyDatabase.TransferRecordAddAsync(new TransferRecord(item.Id, item.UserIdentifier, TransferObject.SurveyMedia, userPollStateId)
            {
                ExtraData = contentType
            });
        }

        /// <summary>
        /// Sends every item still queued for the user poll state, oldest first, and returns whether
        /// all of them reached the server. A sent item's record is removed; a failed one stays with
        /// its retry count raised. A cancel stops before the next item.
        /// </summary>
        public async Task<bool> TransferDataAsync(string userPollStateId, IProgressUpdate progressChanged = null, CancellationToken? cancellationToken = null)
        {
            await _transferLock.WaitAsync();
            try
            {
                var allSent = true;
                var records = await _surveyDatabase.TransferRecordGetForUserPollStateIdAsync(userPollStateId);
                foreach (var record in records.OrderBy(r => r.WorkItemId))
                {
                    if (cancellationToken?.IsCancellationRequested == true)
                    {
                        return false;
                    }

                    var item = _dataTransferDal.GetWorkItem(record.WorkItemId);
                    if (item == null)
                    {
                        Log.Error($"No work item {record.WorkItemId} for the transfer of {record.TransferObject} of {userPollStateId}");
                        allSent = false;
                        continue;
                    }

                    if (item.Status != WorkItemStatus.Success
                        && !await DataTransferProcess.TransferWorkItem(item, _dataTransferDal, _restService, _grpcService, _fileSystem, progressChanged, cancellationToken, _grpcMap))
                    {
                        record.RetryCount++;
                        await _surveyDatabase.TransferRecordAddAsync(record);
                        allSent = false;
                        continue;
                    }

                    await _surveyDatabase.TransferRecordRemoveAsync(record);
                }

                await UpdatePollStatusAsync(userPollStateId);
                return allSent;
            }
            finally
            {
                _transferLock.Release();
            }
        }

        public async Task TransferAllUnsyncedDataAsync(IProgressUpdate progressChanged = null, CancellationToken? cancellationToken = null)
        {
            foreach (var userPollStateId in await _surveyDatabase.GetUnsyncedUserPollStateIdsAsync())
            {
                await TransferDataAsync(userPollStateId, progressChanged, cancellationToken);
            }
        }

        public async Task<int> GetPendingTransfersCountAsync(string userPollStateId)
        {
            return (await _surveyDatabase.TransferRecordGetForUserPollStateIdAsync(userPollStateId)).Count;
        }

        /// <summary>
        /// Takes in what the transfers did since the last look: records of sent items are removed,
        /// failed items are queued again for the next transfer, and finished surveys with nothing
        /// left to send are marked as sent.
        /// </summary>
        public async Task ProcessDataTransferResults()
        {
            foreach (var record in await _surveyDatabase.GetPendingTransferRecords())
            {
                var item = _dataTransferDal.GetWorkItem(record.WorkItemId);
                if (item?.Status == WorkItemStatus.Success)
                {
                    await _surveyDatabase.TransferRecordRemoveAsync(record);
                }
                else if (item?.Status == WorkItemStatus.Failed)
                {
                    item.Status = WorkItemStatus.Pending;
                    await _dataTransferDal.UpdateItemAsync(item);
                }
            }

            foreach (var progress in await _surveyDatabase.PollProgressRecordGetAllAsync())
            {
                await UpdatePollStatusAsync(progress);
            }
        }

        private async Task UpdatePollStatusAsync(string userPollStateId)
        {
            var whereItems = new List<Tuple<string, object>> { new Tuple<string, object>(PollProgressRecord.COLUMN_PK_ID + " = ?", userPollStateId) };
            var progress = (await _surveyDatabase.PollProgressRecordQueryAsync(whereItems)).FirstOrDefault();
            if (progress != null)
            {
                await UpdatePollStatusAsync(progress);
            }
        }

        /// <summary>
        /// A survey still running, or with records left, keeps its status.
        /// </summary>
        private async Task UpdatePollStatusAsync(PollProgressRecord progress)
        {
            PollStatus sent;
            if (progress.PollStatus == PollStatus.CompletedSending)
            {
                sent = PollStatus.CompletedSent;
            }
            else if (progress.PollStatus == PollStatus.CanceledSending)
            {
                sent = PollStatus.CanceledSent;
            }
            else
            {
                return;
            }

            if ((await _surveyDatabase.TransferRecordGetForUserPollStateIdAsync(progress.UserPollStateId)).Count > 0)
            {
                return;
            }

            Log.Info($"All data of {progress.UserPollStateId} is sent, {progress.PollStatus} becomes {sent}");
            progress.PollStatus = sent;
            progress.UpdatedUtc = DateTime.UtcNow;
            await _surveyDatabase.PollProgressRecordUpdateAsync(progress);
        }
    }
}
