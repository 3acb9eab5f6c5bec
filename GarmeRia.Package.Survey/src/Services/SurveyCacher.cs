/*
 * Keeps the device's survey cache: poll and user-poll rows live in SurveyDatabase, while poll
 * contexts, in-progress state, even-distribution counts and media files live in folders taken from
 * FolderPaths. RequestPollUpdateAsync and RequestPollUserPollUpdateAsync reconcile that cache with
 * the server over gRPC and REST, deleting local data for polls the server no longer returns and
 * for sent user polls whose server state allows removal. GetPollContext reads a poll's context
 * from disk or downloads it, optionally fetching its media and rewriting links to local files, and
 * SaveProgressContextAsync writes a user's answers and counts back. Quota checks run against
 * results cached in QuotaResults by LoadQuotaData.
 */
using GarmeRia.Core;
using GarmeRia.Core.Extensions;
using GarmeRia.Device.Extensions;
using GarmeRia.FileSystem.Common;
using GarmeRia.Quavivio.ObneFen.Common;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Quavivio.ObneFen.Impl;
using GarmeRia.Messaging.Common.Model;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.NewtonSoft;
using GarmeRia.Package.Survey.Extensions;
using GarmeRia.Package.Survey.Messaging;
using GarmeRia.Package.Survey.Models;
using Poll = GarmeRia.Package.Survey.Models.Poll;
using GarmeRia.Package.Survey.Network;
using GarmeRia.Package.Survey.Storage;
using GarmeRia.Package.Survey.Subviews;
using GarmeRia.UI.Common.Components;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace GarmeRia.Package.Survey.Services
{
    /// <summary>
    /// The constructor calls Load, so construction fails with an exception if any cache folder
    /// cannot be created, and the methods below can write into those folders without creating them
    /// first.
    /// </summary>
    public class SurveyCacher
    {
        /// <summary>
        /// File-name suffixes: a poll context is stored as "{pollId}-{version}.data.json" in the
        /// source folder and a user's progress as "{userPollStateId}.state.json" in the in-progress
        /// folder; the third is the tail matched when a poll's distribution files are removed.
        /// </summary>
        private const string POLL_DATA_EXT = "data.json";
        private const string POLL_PROGRESS_EXT = "state.json";
        private const string POLL_QN_DISTRIBUTION_EXT = "distr.json";

        private readonly IFileSystemMobile _fileSystem;
        private readonly IMessagingService _messagingService;
        private readonly IHttpService _httpService;
        private readonly IRestService _restService;
        private readonly IGrpcService _grpcService;
        private readonly INetworkSettings _networkSettings;
        private readonly SurveyDatabase _surveyDatabase;
        private readonly FolderPaths _folderPaths;

        /// <summary>
        /// Latest quota response per poll id string, filled by LoadQuotaData. An entry is replaced
        /// only by a successful response that has results, so a failed refresh keeps the previous
        /// entry.
        /// </summary>
        public Dictionary<string, ResponseQuotaResults> QuotaResults { get; set; } = new Dictionary<string, ResponseQuotaResults>();

        public SurveyCacher(IFileSystemMobile fileSystem,
            IMessagingService messagingService,
            IHttpService httpSerivce,
            IRestService restService,
            IGrpcService grpcService,
            INetworkSettings networkSettings,
            SurveyDatabase surveyDatabase)
        {
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _httpService = httpSerivce ?? throw new ArgumentNullException(nameof(httpSerivce));
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _grpcService = grpcService ?? throw new ArgumentNullException(nameof(grpcService));
            _surveyDatabase = surveyDatabase ?? throw new ArgumentNullException(nameof(surveyDatabase));
            // FolderPaths is resolved from the file system once here; every folder path used below
            // comes from it.
            _folderPaths = FolderPaths.Get(_fileSystem);

            Load();
        }

        /// <summary>
        /// Creates the five cache folders in turn and stops at the first one that CreateFolderPath
        /// reports as not created, throwing with that path; folders created before it remain on
        /// disk.
        /// </summary>
        private void Load()
        {
            if (!_fileSystem.CreateFolderPath(_folderPaths.SurveyDirPath))
            {
                throw new Exception($"Folder path {_folderPaths.SurveyDirPath} not created.");
            }

            if (!_fileSystem.CreateFolderPath(_folderPaths.SurveySourceDirectoryPath))
            {
                throw new Exception($"Folder path {_folderPaths.SurveySourceDirectoryPath} not created.");
            }

            if (!_fileSystem.CreateFolderPath(_folderPaths.SurveyMediaPath))
            {
                throw new Exception($"Folder path {_folderPaths.SurveyMediaPath} not created.");
            }

            if (!_fileSystem.CreateFolderPath(_folderPaths.SurveyInProgressDirPath))
            {
                throw new Exception($"Folder path {_folderPaths.SurveyInProgressDirPath} not created.");
            }

            if (!_fileSystem.CreateFolderPath(_folderPaths.UserMediaDirPath))
            {
                throw new Exception($"Folder path {_folderPaths.UserMediaDirPath} not created.");
            }
        }

        /// <summary>
        /// The database is wiped before the folders. Directory errors are logged inside
        /// ClearDirectoriesAsync, so only a database failure reaches the caller.
        /// </summary>
        public async Task ClearAllDataAsync()
        {
            await _surveyDatabase.ClearAllData();
            await ClearDirectoriesAsync();

        }

        /// <summary>
        /// Each folder is deleted and recreated inside its own try block, so a failure on one is
        /// logged and the others are still cleared. A folder that does not exist is skipped, not
        /// created.
        /// </summary>
        private async Task ClearDirectoriesAsync()
        {
            try
            {
                if (_fileSystem.DirectoryExists(_folderPaths.SurveySourceDirectoryPath))
                {
                    await _fileSystem.DirectoryDeleteAsync(_folderPaths.SurveySourceDirectoryPath);
                    await _fileSystem.CreateFolderPathAsync(_folderPaths.SurveySourceDirectoryPath);
                }
            }
            catch (Exception e)
            {
                Log.Error($"Error clearing source data in {_folderPaths.SurveySourceDirectoryPath}.", e);
            }

            try
            {
                if (_fileSystem.DirectoryExists(_folderPaths.SurveyMediaPath))
                {
                    await _fileSystem.DirectoryDeleteAsync(_folderPaths.SurveyMediaPath);
                    await _fileSystem.CreateFolderPathAsync(_folderPaths.SurveyMediaPath);
                }
            }
            catch (Exception e)
            {
                Log.Error($"Error clearing source data in {_folderPaths.SurveyMediaPath}.", e);
            }

            try
            {
                if (_fileSystem.DirectoryExists(_folderPaths.SurveyInProgressDirPath))
                {
                    await _fileSystem.DirectoryDeleteAsync(_folderPaths.SurveyInProgressDirPath);
                    await _fileSystem.CreateFolderPathAsync(_folderPaths.SurveyInProgressDirPath);
                }
            }
            catch (Exception e)
            {
                Log.Error($"Error clearing in progress data in {_folderPaths.SurveyInProgressDirPath}.", e);
            }

            try
            {
                if (_fileSystem.DirectoryExists(_folderPaths.UserMediaDirPath))
                {
                    await _fileSystem.DirectoryDeleteAsync(_folderPaths.UserMediaDirPath);
                    await _fileSystem.CreateFolderPathAsync(_folderPaths.UserMediaDirPath);
                }
            }
            catch (Exception e)
            {
                Log.Error($"Error clearing in progress data in {_folderPaths.UserMediaDirPath}.", e);
            }
        }

        /// <summary>
        /// Purges everything held for one user poll: its user media files and rows, its progress
        /// file and row, then the poll context data and the user poll row. Each part is skipped
        /// when its lookup returns nothing, and the method returns true whenever it does not throw.
        /// </summary>
        private async Task<bool> RemoveAllPollUserPollData(string userPollStateId)
        {
            var pollInfoRecord = await _surveyDatabase.PollUserPollRecordGetAsync(userPollStateId);
            var pollProgressRecord = await GetPollProgressRecord(userPollStateId);
            var medias = await _surveyDatabase.UserMediaInfoRecordGetAll(userPollStateId);
            if (medias != null)
            {
                foreach (var media in medias)
                {
                    // The file is deleted before its row, so if the delete throws the row is still
                    // there.
                    _fileSystem.FileDelete(media.Directory, media.FileName);
                    await _surveyDatabase.UserMediaInfoRecordRemoveAsync(media);
                }
            }

            if (pollProgressRecord != null)
            {
                _fileSystem.FileDelete(_folderPaths.SurveyInProgressDirPath, pollProgressRecord.FileName);
                await _surveyDatabase.PollProgressRecordRemoveAsync(pollProgressRecord);
            }

            if (pollInfoRecord != null)
            {
                // Going through the PollUserPoll overload sets removeExtraFiles, so the poll's
                // media folder, media rows and distribution files go too, not only this version's
                // context file.
                RemoveSurveyContextData(pollInfoRecord.ToUserPoll());
                await _surveyDatabase.PollUserPollRecordRemoveAsync(pollInfoRecord);
            }

            return true;
        }

        public Poll GetPoll(long pollId)
        {
            var poll = _surveyDatabase.PollRecordGet(pollId);
            return poll;
        }

        public async Task<Poll> GetPollAsync(long pollId)
        {
            var poll = await _surveyDatabase.PollRecordGetAsync(pollId);
            return poll;
        }

        /// <summary>
        /// Cast requires every stored record to be a Poll and throws InvalidCastException on any
        /// element that is not.
        /// </summary>
        public async Task<IList<Poll>> GetAllPolls()
        {
            var polls = await _surveyDatabase.PollRecordGetAllAsync();
            return polls.Cast<Poll>().ToList();
        }

        /// <summary>
        /// Runs the poll-list reconciliation and broadcasts CachLoaded on the main thread only when
        /// the response succeeds. Exceptions are caught and returned inside a Response through
        /// NetworkEx, so callers check the result rather than catch.
        /// </summary>
        public async Task<Response> RequestPollUpdateAsync(IList<string> extraPollIds = null)
        {
            try
            {
                var response = await RequestUpdatedPollsNetworkAsync(extraPollIds);
                if (response.IsSuccess())
                {
                    _messagingService.Send<SurveyDataMessage>(
                        new SurveyDataMessage(SurveyDataMessageType.CachLoaded),
                        MessagingThread.MainThread);
                }

                return response;
            }
            catch (Exception e)
            {
                Log.Error("Issue Updating survey information", e);
                return new Response
                {
                    NetworkEx = e
                };
            }
        }

        private async Task<Response> RequestUpdatedPollsNetworkAsync(IList<string> extraPollIds = null)
        {
            // Fetches the poll list over gRPC with the arguments shown plus any extra poll ids the
            // caller passes.
            var updatedPolls = await new RequestPollsEnumerated(1, 400, extraPollIds).GetEnumeratorSurveysAsync(
                _grpcService,
                _networkSettings.gRPCEndpoint,
                _networkSettings.AuthProvider);

            // If there are any updated polls and these should replace the polls that have been cached
            if (updatedPolls.IsSuccess() && updatedPolls.Items != null)
            {
                // leftOver starts as every cached poll and loses each one the server returned, so
                // what remains are cached polls absent from the response. Example: cached 1, 2, 3
                // with server items 2 and 4 gives 4 inserted, 2 written only if HasChanged says
                // so, and 1 and 3 removed. A successful response with an empty item list therefore
                // removes every cached poll.
                var existing = await _surveyDatabase.PollRecordGetAllAsync();
                var leftOver = existing.ToList();
                foreach (var poll in updatedPolls.Items)
                {
                    var found = existing.Where(ex => ex.PollId == poll.PollId).FirstOrDefault();
                    if (found == null)
                    {
                        // A poll not yet cached is stored as a new record built from the server's
                        // poll.
                        await _surveyDatabase.PollRecordUpdateAsync(new PollRecord(poll));
                    }
                    else
                    {
                        leftOver.Remove(found);
                        // found is the object from the database list, so CopyFrom changes it in
                        // place and that same object is written back.
                        if (found.HasChanged(poll))
                        {
                            found.CopyFrom(poll);
                            await _surveyDatabase.PollRecordUpdateAsync(found);
                        }
                        else
                        {
                            Log.Info($"Poll {found.ToIdVersionString()} do not need to be updated by {poll.ToIdVersionString()}");
                        }
                    }
                }

                // If we didn't find them and update them then that probably means the poll is old and should be removed.
                if (leftOver.Count > 0)
                {
                    // The rows go in one call, then each removed poll's media rows, media folder
                    // and context files are deleted one poll at a time.
                    await _surveyDatabase.PollRecordRemoveListAsync(leftOver);

                    foreach (var ext in leftOver)
                    {
                        await RemoveAllPollContextData(ext.PollId);
                    }
                }
            }

            return updatedPolls;
        }

        /// <summary>
        /// Synchronous lookup; returns null when no record exists for the id.
        /// </summary>
        public PollUserPoll GetPollUserPoll(string userPollStateId)
        {
            var pi = _surveyDatabase.PollUserPollRecordGet(userPollStateId);
            return pi?.ToUserPoll();
        }

        public async Task<PollUserPoll> GetPollUserPollAsync(string userPollStateId)
        {
            var pi = await _surveyDatabase.PollUserPollRecordGetAsync(userPollStateId);
            return pi?.ToUserPoll();
        }

        /// <summary>
        /// The SQL keeps user polls whose progress row, joined on pk_id which holds the user poll
        /// state id, is CompletedSent or CanceledSent; the LINQ filter then keeps only rows whose
        /// PollState string is Completed, Ineligible or IneligibleTopUp. Status values are inlined
        /// as integers and the column name comes from the PollProgress.PollStatus property name.
        /// </summary>
        public async Task<IList<PollUserPoll>> GetCompletedPollUserPolls()
        {
            var getCompletedOrIneligible = "select pi.* from poll_user_poll pi inner join poll_progress pp on pp.pk_id = pi.pk_id " +
                $@"where pp.{nameof(PollProgress.PollStatus)} = {PollStatus.CompletedSent.ToInt()} or pp.{nameof(PollProgress.PollStatus)} = {PollStatus.CanceledSent.ToInt()}";
            return (await _surveyDatabase.PollUserPollRecordQueryAsync(getCompletedOrIneligible))
                .Where(r => r.PollState == UserPollInstanceState.Completed.ToString()
                    || r.PollState == UserPollInstanceState.Ineligible.ToString()
                    || r.PollState == UserPollInstanceState.IneligibleTopUp.ToString())
                .Select(r => r.ToUserPoll())
                .ToList();
        }

        /// <summary>
        /// Same join as GetCompletedPollUserPolls without the PollState filter;
        /// ClosePollUserPollsServerHasReceived uses it to list user polls whose completion or
        /// cancellation has been sent.
        /// </summary>
        public async Task<IList<PollUserPoll>> GetSentPollUserPolls()
        {
            var getCompletedOrIneligible = "select pi.* from poll_user_poll pi inner join poll_progress pp on pp.pk_id = pi.pk_id " +
                                           $@"where pp.{nameof(PollProgress.PollStatus)} = {PollStatus.CompletedSent.ToInt()} or pp.{nameof(PollProgress.PollStatus)} = {PollStatus.CanceledSent.ToInt()}";
            return (await _surveyDatabase.PollUserPollRecordQueryAsync(getCompletedOrIneligible))
                .Select(r => r.ToUserPoll())
                .ToList();
        }

        /// <summary>
        /// With no state every user poll row is returned. A state is inlined as a SQL string
        /// literal with each single quote doubled, so a'b becomes 'a''b'.
        /// </summary>
        public async Task<IList<PollUserPoll>> GetPollUserPollListAsync(string state = null)
        {
            var query = $@"select pi.* from poll_user_poll pi ";
            if (!string.IsNullOrEmpty(state))
            {
                query += $@"where pi.PollState == '{state.Replace("'", "''")}'";
            }
            var pis = await _surveyDatabase.PollUserPollRecordQueryAsync(query);
            return pis.Select(pir => pir.ToUserPoll()).ToList();
        }

        /// <summary>
        /// Refreshes running assignments and, only if that succeeds, asks the server which sent
        /// ones can be purged. Unlike RequestPollUpdateAsync, CachLoaded is sent whether or not the
        /// requests succeed, though not when an exception is caught.
        /// </summary>
        public async Task<Response> RequestPollUserPollUpdateAsync()
        {
            try
            {
                Response status = await RequestUpdatedPollUserPolls();
                if (status.IsSuccess())
                {
                    status = await ClosePollUserPollsServerHasReceived();
                }

                _messagingService.Send<SurveyDataMessage>(new SurveyDataMessage(SurveyDataMessageType.CachLoaded), MessagingThread.MainThread);
                return status;
            }
            catch (Exception e)
            {
                Log.Error("Issue Updating survey information", e);
                return new Response
                {
                    NetworkEx = e
                };
            }
        }

        private async Task<Response> RequestUpdatedPollUserPolls()
        {
            // Requests the user's poll assignments over REST with the arguments shown.
            var updatedPolls = await new RequestPollUserPolls(1, 100, null, false).DoRequestAsync(_restService,
                _networkSettings.ApiEndpoint,
                _networkSettings.AuthProvider);


            // If there are any updated polls and these should replace the polls that have been cached
            if (updatedPolls.IsSuccess())
            {
                // Progress rows are read once and matched to each returned assignment by
                // UserPollStateId.
                var pprs = await _surveyDatabase.PollProgressRecordGetAllAsync();
                foreach (var pollUserPoll in updatedPolls.Items)
                {
                    // We're only going to update it if the card state is running.
                    if (nameof(UserPollInstanceState.Running).Equals(pollUserPoll.PollState))
                    {
                        var ppr = pprs.Where(r => r.UserPollStateId == pollUserPoll.Id).FirstOrDefault();
                        // First lets check for null, add a new one because these are no in your queue.
                        if (ppr == null)
                        {
                            Log.Info(string.Format("Adding or updating poll {0} to version {1}", pollUserPoll.Id, pollUserPoll.PollVersion));
                            var pir = pollUserPoll.ToPollUserPollRecord();
                            await _surveyDatabase.PollUserPollRecordUpdateAsync(pir);
                        }
                        else
                        {
                            // We already have this poll - did the progress state change
                            if (ppr.PollStatus == PollStatus.New)
                            {
                                if (ppr.PollVersion != pollUserPoll.PollVersion)
                                {
                                    Log.Info(string.Format("Updating poll {0} to version {1}", pollUserPoll.Id, pollUserPoll.PollVersion));
                                    var pir = pollUserPoll.ToPollUserPollRecord();
                                    RemoveSurveyContextData(ppr.PollId, ppr.PollVersion, removeExtraFiles: false);
                                    await _surveyDatabase.PollUserPollRecordUpdateAsync(pir);
                                }
                            }
                            else
                            {
                                // Once progress is past New, a version change is only logged and
                                // the stored record and its version stay as they are.
                                if (ppr.PollVersion != pollUserPoll.PollVersion)
                                {
                                    Log.Warning(string.Format("Not updating poll {0} has newer version {1}, but the poll is in progress with version {2}", pollUserPoll.Id, pollUserPoll.PollVersion, ppr.PollVersion));
                                }
                            }
                        }
                    }
                }
            }

            return updatedPolls;
        }

        /// <summary>
        /// Deletes user poll rows whose id is not among items; only rows are removed, no files. An
        /// empty items list removes every row.
        /// </summary>
        private async Task RemovePollUserPollsNotInSetAsync(List<PollUserPoll> items)
        {
            IList<string> userPollStateIds = items.Select(pi => pi.Id).ToList();
            var remainingPollUserPollRecords = (await _surveyDatabase.PollUserPollRecordGetAllAsync())
                .Where(pi => !userPollStateIds.Contains(pi.UserPollStateId));
            await _surveyDatabase.PollUserPollRecordRemoveListAsync(remainingPollUserPollRecords);
        }

        /// <summary>
        /// Asks the server for the state of every locally sent user poll and purges those whose
        /// reported state allows it.
        /// </summary>
        private async Task<Response> ClosePollUserPollsServerHasReceived()
        {
            var sentPolls = await GetSentPollUserPolls();

            if (sentPolls.Count == 0)
            {
                // Return true that there was nothing to close.
                return new Response { HttpCode = 200 };
            }

            var sentUserPollStateIds = new List<string>();
            foreach (var sentPoll in sentPolls)
            {
                sentUserPollStateIds.Add(sentPoll.Id);
            }

            // All sent ids go out in one request; returned statuses are matched back by
            // UserPollStateId.
            var response = await new RequestPollStatus(sentUserPollStateIds.ToArray()).DoRequestAsync(
                _restService,
                _networkSettings.ApiEndpoint,
                _networkSettings.AuthProvider);

            if (response.IsSuccess())
            {
                foreach (var pss in response.List)
                {
                    // A status for an id that is not in the local sent list is logged and skipped.
                    var pi = sentPolls.FirstOrDefault(p => p.Id.Equals(pss.UserPollStateId));
                    if (pi == null)
                    {
                        Log.Error("Sudden loss of PollInfo for " + pss.UserPollStateId);
                        continue;
                    }

                    var remove = false;
                    // Running keeps the data, IneligibleTopUp is removed once credit is processed,
                    // Completed is removed at once when Amount is zero or less and otherwise once
                    // credit is processed, and any other state is removed. Example: Completed with
                    // Amount 50 and IsCreditProcessed false stays on the device until a later call
                    // sees the credit processed.
                    switch (pss.PollState)
                    {
                        case nameof(UserPollInstanceState.Running):
                            remove = false;
                            break;
                        case nameof(UserPollInstanceState.IneligibleTopUp):
                            // If we get an ineliglibile that only wants a credit check and the topup was processed then the
                            // user will we be awarded. If the topup was not processed we wont award the card until we get it
                            // back again so we dont close the poll.
                            remove = pss.IsCreditProcessed;
                            break;
                        case nameof(UserPollInstanceState.Completed):
                            // For completed cards lets make sure that we dont remove cards were credit hasn't come through
                            if (pi.Amount <= 0)
                            {
                                // This citizen hasn't earned credits for this card, lets remove it.
                                remove = true;
                            }
                            else
                            {
                                remove = pss.IsCreditProcessed;
                            }
                            break;
                        default:
                            Log.Info("Removing poll state in " + pss.PollState + ".");
                            remove = true;
                            break;
                    }

                    if (remove)
                    {
                        Log.Info($"Remove {pss.UserPollStateId} from device, server has it saved " +
                            "and credit processed OR the server has it saved and there was credit associated with it");
                        await RemoveAllPollUserPollData(pss.UserPollStateId);
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Example: pollId 42 and pollVersion 3 give "42-3.data.json"; the "42-" front is what
        /// RemoveAllPollContextData matches to delete every version of the poll.
        /// </summary>
        private string GetPollContextFileName(long pollId, long pollVersion)
        {
            var front = GetPollContextFileNameFront(pollId);
            return string.Format("{0}{1}.{2}", front, pollVersion, POLL_DATA_EXT);
        }

        /// <summary>
        /// With no question names the result is "{pollId}.distr.json". Otherwise the names are
        /// concatenated without a separator, encoded with FILE_CONTEXT_ENCODING, hashed with MD5
        /// and written as 32 lowercase hex characters, giving "{pollId}-{hex}.distr.json". Name
        /// order changes the file, so loading and saving must pass the names in the same order.
        /// </summary>
        private string GetPollEvenDistributionFileName(long pollId, params string[] questionNames)
        {
            var suffix = pollId.ToString();

            // Hash all of the question names so we can create a unique file name for this accurate for the
            // poll and page in the poll that we will use for even distribution data (so we are not storing unused data)
            if (questionNames != null && questionNames.Any())
            {
                var bytes = Consts.FILE_CONTEXT_ENCODING.GetBytes(string.Join("", questionNames));
                var hash = MD5.Create().ComputeHash(bytes);
                var hashSting = string.Join("", hash.Select(b => b.ToString("x2")));
                suffix += "-" + hashSting;
            }

            return suffix + ".distr.json";
        }

        private string GetPollContextFileNameFront(long pollId)
        {
            return string.Format("{0}-", pollId);
        }

        /// <summary>
        /// Gets the poll context for the pull, will download if it does not already exist
        /// </summary>
        /// <returns>The poll context from poll user poll async.</returns>
        /// <param name="pollId">Poll identifier.</param>
        /// <param name="pollVersion">Poll version.</param>
        public async Task<QuavivioSurveyContext> GetPollContext(long pollId, int pollVersion, bool preDownloadResources)
        {
            // Cache-first: the file for this exact version is read when present, otherwise the
            // context is fetched and saved. A downloaded context is returned before its file is
            // written, since that write runs in the background.
            if (IsPollContextDownloaded(pollId, pollVersion))
            {
                return await LoadPollContextAsync(pollId, pollVersion);
            }

            var context = await DownloadAndSaveSurveyContextAsync(pollId, pollVersion, preDownloadResources);
            return context;
        }

        /// <summary>
        /// When a progress row exists its saved state file is loaded, giving null if that file is
        /// missing; otherwise any state the context carries is reused with this user poll's id and
        /// an empty response list. The disk copy of a context is written with UserPollState
        /// cleared.
        /// </summary>
        private async Task<QuavivioSurveyContext> GetPollContextFromPollUserPollAsync(PollUserPollRecord pollUserPoll, bool preDownloadResources)
        {
            var context = await GetPollContext(pollUserPoll.PollId, pollUserPoll.PollVersion, preDownloadResources);
            var ppr = await GetPollProgressRecord(pollUserPoll.UserPollStateId);
            if (ppr != null)
            {
                context.UserPollState = await LoadUserPollStateAsync(ppr);
            }
            else if (context.UserPollState != null)
            {
                context.UserPollState.Id = pollUserPoll.UserPollStateId;
                context.UserPollState.Responses = new List<ContextUserResponse>();
            }

            return context;
        }

        public async Task<QuavivioSurveyContext> GetBasePollContextFromPollUserPollIdAsync(string userPollStateId, bool preDownloadResources)
        {
            // The record is read synchronously before the asynchronous context load.
            var pi = _surveyDatabase.PollUserPollRecordGet(userPollStateId);
            return await GetPollContextFromPollUserPollAsync(pi, preDownloadResources);
        }

        public bool IsPollContextDownloaded(PollProgress pp)
        {
            return IsPollContextDownloaded(pp.PollId, pp.PollVersion);
        }

        /// <summary>
        /// Checks only that the file for this poll and version exists in the source folder; the
        /// file is not opened.
        /// </summary>
        public bool IsPollContextDownloaded(long pollId, long pollVersion)
        {
            var fileName = GetPollContextFileName(pollId, pollVersion);
            return _fileSystem.FileExists(_folderPaths.SurveySourceDirectoryPath, fileName);
        }

        public async Task<QuavivioSurveyContext> LoadPollContextAsync(PollProgress pp)
        {
            return await LoadPollContextAsync(pp.PollId, pp.PollVersion);
        }

        /// <summary>
        /// Returns null when no file exists for this version. After deserialising it loads
        /// even-distribution counts, which can make a REST request when the local copy is missing
        /// or over an hour old, so this is not purely a disk read.
        /// </summary>
        public async Task<QuavivioSurveyContext> LoadPollContextAsync(long pollId, int pollVersion)
        {
            var fileName = GetPollContextFileName(pollId, pollVersion);
            if (!_fileSystem.FileExists(_folderPaths.SurveySourceDirectoryPath, fileName))
            {
                return null;
            }

            var jsonStream = _fileSystem.GetFileReadStream(_folderPaths.SurveySourceDirectoryPath, fileName);
            var reader = new StreamReader(jsonStream, Consts.FILE_CONTEXT_ENCODING);
            var surveyContext = JsonSerializer.Deserialize<QuavivioSurveyContext>(reader);
            surveyContext.EvenDistributionData = await LoadEvenDistributionData(pollId, surveyContext);
            return surveyContext;
        }

        /// <summary>
        /// Removes data shared by all versions of a poll: its media rows, its media folder and
        /// every file in the source folder whose name starts with "{pollId}-". Example: for poll 42
        /// this deletes "42-1.data.json" and "42-3.data.json" but not "420-1.data.json".
        /// </summary>
        public async Task RemoveAllPollContextData(long pollId)
        {
            // Remove all of the poll media info rows
            await _surveyDatabase.PollMediaInfoRemoveRecordsForPoll(pollId);

            // Removes the survey the know the survay is not here.
            var surveyMediaPath = _folderPaths.GetMediaPathForSpecificPoll(pollId);
            await _fileSystem.DirectoryDeleteAsync(surveyMediaPath);

            // Remove all of the files
            var dir = _folderPaths.SurveySourceDirectoryPath;
            var files = _fileSystem.GetFolderFiles(dir);
            var nameFront = GetPollContextFileNameFront(pollId);
            foreach (var f in files.Where(s => s.StartsWith(nameFront)))
            {
                _fileSystem.FileDelete(dir, f);
            }
        }

        /// <summary>
        /// The record is upserted in the onComplete callback, which runs only after the context
        /// file has been written.
        /// </summary>
        private async Task<QuavivioSurveyContext> DownloadAndSaveSurveyContextAsync(PollUserPollRecord pir, bool preDownloadResources)
        {
            var context = await DownloadAndSaveSurveyContextAsync(pir.PollId, pir.PollVersion, preDownloadResources,
                    null, async () => await _surveyDatabase.PollUserPollRecordUpdateAsync(pir));
            return context;
        }

        /// <summary>
        /// Fetches the context over gRPC (progress 0 to 0.4), optionally downloads its media and
        /// rewrites links (0.4 to 1), then starts a background write of a copy and returns the
        /// context. Null is returned when the call fails, when it succeeds without a context, or
        /// when media pre-download fails; in those cases nothing is written and onComplete is not
        /// called.
        /// </summary>
        public async Task<QuavivioSurveyContext> DownloadAndSaveSurveyContextAsync(long pollId,
            long pollVersion, bool preDownloadResources,
            IProgressDisplay progressDisplay = null, Action onComplete = null)
        {
            var fileName = GetPollContextFileName(pollId, pollVersion);

            // The request carries only pollId; pollVersion is used solely to name the saved file.
            var req = new RequestQuaviVioSurveyContext(pollId);
            var progressUpdateDynamic = progressDisplay != null ? new ProgressUpdateDynamic(progressDisplay) : null;
            progressUpdateDynamic?.Start();
            progressUpdateDynamic?.SetChunk(0.0, 0.4);

            var response = await req.GetPollAsync(_grpcService,
                _networkSettings.gRPCEndpoint,
                _networkSettings.AuthProvider, progressUpdateDynamic);

            if (response.IsSuccess())
            {
                var context = response?.List?.FirstOrDefault();
                if (context == null)
                {
                    Log.Critical(string.Format("Poll ID {0}-{1} returned a successful call but there is no {2}. There is a server error.", pollId, pollVersion, nameof(QuavivioSurveyContext)));
                }
                else if (preDownloadResources)
                {
                    context = await PreDownloadResourcesAsync(context, progressUpdateDynamic);
                    if (context == null)
                    {
                        Log.Error(string.Format("Poll ID {0}-{1} could not download all of it's resources.", pollId, pollVersion));
                    }
                }

                // save to the local file system
                if (context != null)
                {
                    // The saved copy has User and UserPollState cleared so the file holds only the
                    // poll; the method returns the original context, not this clone.
                    var writeContext = context.Clone();
                    writeContext.User = null;
                    writeContext.UserPollState = null;
                    // The write is started without being awaited, so this method returns before
                    // the file exists and an IsPollContextDownloaded call straight afterwards can
                    // still return false.
                    ThreadHelper.RunOffUiThread(async () =>
                    {
                        var json = JsonSerializer.SerializeToString(writeContext);
                        await _fileSystem.WriteFileAsync(_folderPaths.SurveySourceDirectoryPath, fileName, Consts.FILE_CONTEXT_ENCODING.GetBytes(json));
                        onComplete?.Invoke();
                    });
                }

                progressUpdateDynamic?.Finish();
                return context;
            }

            return null;
        }

        /// <summary>
        /// Collects every resource URL the context references, downloads those not cached yet and
        /// rewrites questions to the local copies. DistinctBy keeps the first resource seen for
        /// each URL, so that one's FilePath decides where the file goes. Any failure, a caught
        /// exception included, yields null.
        /// </summary>
        private async Task<QuavivioSurveyContext> PreDownloadResourcesAsync(QuavivioSurveyContext surveyContext, ProgressUpdateDynamic progressUpdateDynamic = null)
        {
            try
            {
                var questionIdToUrlsMapping = surveyContext.GetSurveyResources();
                var uniqueUrls = questionIdToUrlsMapping.Values.SelectMany(r => r).DistinctBy(r => r.Url).ToList();
                var cachedMediaMap = await DownloadResourcesAsync(surveyContext, uniqueUrls, progressUpdateDynamic);

                if (cachedMediaMap == null)
                {
                    Log.Info("Unable to download all of the resource for the survey");
                    surveyContext = null;
                }
                else
                {
                    surveyContext = UpdateQuaviVioSurveyToUseLocalFilePaths(surveyContext, questionIdToUrlsMapping, cachedMediaMap);
                }

                return surveyContext;
            }
            catch (Exception e)
            {
                Log.Error(string.Format("Issue in downloading resources for {0}-{1}", surveyContext.Poll.Id, surveyContext.Poll.Version), e);
            }

            return null;
        }

        /// <summary>
        /// Returns a map from URL to media record covering cached and newly downloaded resources,
        /// or null if any download failed. Successful downloads are recorded in the database even
        /// when another fails, so a retry only fetches the ones still missing.
        /// </summary>
        private async Task<Dictionary<string, PollMediaInfoRecord>> DownloadResourcesAsync(QuavivioSurveyContext surveyContext, IList<OfflineResource> uniqueUrls, ProgressUpdateDynamic progressUpdateDynamic = null)
        {
            bool downloadFailure = false;
            var pollId = surveyContext.Poll.Id;
            // Get the info records that we've already cached
            var mediaInfoRecords = await _surveyDatabase.PollMediaInfoGetRecordsForPoll(surveyContext.Poll.Id);
            // ToDictionary throws when two cached records share a UrlPath, so each URL may have at
            // most one media row per poll.
            var urlToRecordsMaps = mediaInfoRecords.ToDictionary(r => r.UrlPath);

            // Lets redetermine which ones we haven't downloaded and save those off
            var stepIdx = 0;
            var numSteps = uniqueUrls.Count();
            double chunkStart = 0.4;
            // The progress range left after the context download is split evenly over all unique
            // URLs, and stepIdx advances only for URLs that are downloaded. Example: three URLs
            // give chunks of 0.2, so the first download reports within 0.4 to 0.6 and the next
            // within 0.6 to 0.8. With no URLs the division gives infinity in double arithmetic,
            // but the loop then never runs.
            double chunkSize = (1 - chunkStart) / uniqueUrls.Count();

            foreach (var res in uniqueUrls)
            {
                Log.Info("Find or Download Resource at: " + res.Url + (res.FilePath == null ? "" : " --> " + res.FilePath));
                // A URL already recorded for this poll is reused without a request.
                if (!urlToRecordsMaps.ContainsKey(res.Url))
                {
                    double begin = chunkStart + (stepIdx * chunkSize);
                    double end = begin + chunkSize;
                    progressUpdateDynamic?.SetChunk(begin, end);

                    var add = await DownloadAndSaveResourceAsync(pollId, res, progressUpdateDynamic);
                    if (add == null)
                    {
                        downloadFailure = true;
                    }
                    else
                    {
                        await _surveyDatabase.PollMediaInfoUpdateAsync(add);
                        // Added to the map so the returned result includes the new file for link
                        // rewriting.
                        urlToRecordsMaps[res.Url] = add;
                    }

                    stepIdx++;
                }
            }

            return downloadFailure ? null : urlToRecordsMaps;
        }

        /// <summary>
        /// Downloads one resource and writes it to disk, returning its media record, or null after
        /// logging when the HTTP call fails or anything throws.
        /// </summary>
        private async Task<PollMediaInfoRecord> DownloadAndSaveResourceAsync(long pollId, OfflineResource res, IProgressUpdate progressUpdate = null)
        {
            PollMediaInfoRecord pollMediaInfo = null;
            try
            {
                var response = await _httpService.GetAsync(res.Url, null, null, progressUpdate);
                if (response.IsSuccess())
                {
                    // Determine destination
                    string folderPath;
                    string fileName;
                    // A resource with its own FilePath is written at that exact path, split into
                    // folder and name; otherwise it goes into the poll's media folder under the
                    // file name taken from the URL.
                    if (!string.IsNullOrEmpty(res.FilePath))
                    {
                        var fileInfo = new FileInfo(res.FilePath);
                        folderPath = fileInfo.DirectoryName;
                        fileName = fileInfo.Name;
                    }
                    else
                    {
                        folderPath = _folderPaths.GetMediaPathForSpecificPoll(pollId);
                        fileName = res.Url.GetUrlFileName();
                        // The URL-derived name must resolve inside the poll's media folder. The
                        // IOException thrown otherwise is caught below, so that resource returns
                        // null and counts as a failed download.
                        if (!IsFileInsideFolder(folderPath, fileName))
                        {
                            throw new IOException($"Resource file name {fileName} resolves outside of {folderPath}.");
                        }
                    }
                    // The target folder is created before the write, whichever branch chose it.
                    await _fileSystem.CreateFolderPathAsync(folderPath);
                    await _fileSystem.WriteFileAsync(folderPath, fileName, response.Data);

                    // Save reference
                    pollMediaInfo = new PollMediaInfoRecord
                    {
                        PollId = pollId,
                        FilePath = res.FilePath ?? Path.Combine(folderPath, fileName),
                        UrlPath = res.Url
                    };
                }
                else
                {
                    Log.Error(string.Format("Error downloading media {0} for {1}. Http code {2}",
                        res.Url, pollId, response.HttpCode), response.NetworkEx);
                }
            }
            catch (Exception e)
            {
                Log.Error(string.Format("Exception while trying to download {0} for {1}",
                    res.Url, pollId), e);
                pollMediaInfo = null;
            }

            return pollMediaInfo;
        }

        /// <summary>
        /// Resolves both paths to absolute form and checks the file lands under the folder. The
        /// base gets exactly one trailing separator so a sibling such as "/m/42x" does not pass as
        /// inside "/m/42". Example: folder "/m/42" with name "../a.png" resolves to "/m/a.png",
        /// which does not start with "/m/42/", so the result is false. Empty names are rejected
        /// outright, and the comparison is ordinal, so case matters.
        /// </summary>
        private static bool IsFileInsideFolder(string folderPath, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            var baseDir = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(folderPath, fileName));
            return fullPath.StartsWith(baseDir, StringComparison.Ordinal);
        }

        /// <summary>
        /// Updates the quavivio survey for which media to use local file paths instead of Urls during loading.
        /// </summary>
        /// <returns>The quavivio survey to use downloaded local file.</returns>
        /// <param name="surveyContext">Survey context.</param>
        /// <param name="questionToUrlMapping">Question to URL mapping.</param>
        /// <param name="urlToMediaDataMap">URL to media data map.</param>
        private QuavivioSurveyContext UpdateQuaviVioSurveyToUseLocalFilePaths(QuavivioSurveyContext surveyContext, Dictionary<long, IList<OfflineResource>> questionToUrlMapping, Dictionary<string, PollMediaInfoRecord> urlToMediaDataMap)
        {
            // The context is edited in place and the same object is returned. Dictionary indexers
            // throw when a key is absent, so a question id missing from the mapping or a URL
            // missing from the media map lands in the catch and the whole result becomes null.
            var gpSurvey = surveyContext;
            foreach (var q in gpSurvey.Questions)
            {
                try
                {
                    var resources = questionToUrlMapping[q.Id];
                    if (resources != null)
                    {
                        foreach (var r in resources)
                        {
                            var record = urlToMediaDataMap[r.Url];
                            if (record != null)
                            {
                                foreach (var lqm in q.LanguageQuestions)
                                {
                                    lqm.ReplaceUrlLinks(r.Url, "file://" + record.FilePath);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Error(string.Format("Exception while trying to update the urls to local file paths on poll {0} question {1}", surveyContext?.Poll?.Id, q?.Id), e);
                    return null;
                }
            }

            return gpSurvey;
        }

        /// <summary>
        /// Full removal for a user poll: the version's context file plus the poll's media and
        /// distribution files.
        /// </summary>
        private void RemoveSurveyContextData(PollUserPoll pi)
        {
            RemoveSurveyContextData(pi.PollId, pi.PollVersion, removeExtraFiles: true);
        }

        /// <summary>
        /// The context file for this version is deleted at once. With removeExtraFiles, the poll's
        /// media rows and folder and its distribution files are removed in two background tasks
        /// that are not awaited, so they may still be running when this method returns.
        /// Distribution files are matched in the source folder with the pattern
        /// "{pollId}*distr.json".
        /// </summary>
        private void RemoveSurveyContextData(long pollId, int pollVersion, bool removeExtraFiles)
        {
            var fileName = GetPollContextFileName(pollId, pollVersion);
            _fileSystem.FileDelete(_folderPaths.SurveySourceDirectoryPath, fileName);
            if (removeExtraFiles)
            {
                var surveyMediaPath = _folderPaths.GetMediaPathForSpecificPoll(pollId);
                ThreadHelper.RunOffUiThread(async () =>
                {
                    await _surveyDatabase.PollMediaInfoRemoveRecordsForPoll(pollId);
                    await _fileSystem.DirectoryDeleteAsync(surveyMediaPath);
                });

                ThreadHelper.RunOffUiThread(() =>
                {
                    var files = Directory.GetFiles(_folderPaths.SurveySourceDirectoryPath, $"{pollId}*{POLL_QN_DISTRIBUTION_EXT}");
                    foreach (var f in files)
                    {
                        File.Delete(f);
                    }
                });
            }
        }

        /// <summary>
        /// Example: user poll state id "abc" gives "abc.state.json", stored in the in-progress
        /// folder.
        /// </summary>
        private string GetPollProgressFileName(string userPollStateId)
        {
            return userPollStateId + "." + POLL_PROGRESS_EXT;
        }

        private string GetPollProgressFileName(QuavivioSurveyContext context)
        {
            return GetPollProgressFileName(context.UserPollState.Id);
        }

        /// <summary>
        /// The version comes from UserPollState rather than Poll, the file name from the state's
        /// id, and UpdatedUtc is the current UTC time. The context must have both Poll and
        /// UserPollState set.
        /// </summary>
        private PollProgressRecord CreatePollProgressRecord(QuavivioSurveyContext context, PollStatus status)
        {
            return new PollProgressRecord
            {
                UserPollStateId = context.UserPollState.Id,
                TaskType = context.UserPollState.TaskType,
                PollId = context.Poll.Id,
                PollVersion = context.UserPollState.PollVersion,
                SurveyState = context.UserPollState.State,
                FileName = GetPollProgressFileName(context),
                PollStatus = status,
                UpdatedUtc = DateTime.UtcNow,
            };
        }

        public async Task<ContextUserPollState> LoadUserPollStateAsync(PollProgress pp)
        {
            return await LoadUserPollStateAsync(_folderPaths.SurveyInProgressDirPath, pp.FileName);
        }

        /// <summary>
        /// Reads and deserialises the state file on a thread-pool thread; returns null when the
        /// file does not exist.
        /// </summary>
        public async Task<ContextUserPollState> LoadUserPollStateAsync(string dir, string fileName)
        {
            return await Task.Run(() =>
            {
                if (_fileSystem.FileExists(dir, fileName))
                {
                    var jsonStream = _fileSystem.GetFileReadStream(dir, fileName);
                    var reader = new StreamReader(jsonStream, Consts.FILE_CONTEXT_ENCODING);
                    return JsonSerializer.Deserialize<ContextUserPollState>(reader);
                }

                return null;
            });
        }

        /// <summary>
        /// The id must have a progress row, since its poll id and version are used directly to get
        /// the context; the state is then loaded from that row's file and replaces whatever state
        /// the context held.
        /// </summary>
        public async Task<QuavivioSurveyContext> LoadQuavivioSurveyContextForInProgressSurvey(string userPollStateId, bool preDownloadResources)
        {
            var ppr = await GetPollProgressRecord(userPollStateId);
            var surveyContext = await GetPollContext(ppr.PollId, ppr.PollVersion, preDownloadResources);
            surveyContext.UserPollState = await LoadUserPollStateAsync(ppr);
            return surveyContext;
        }

        /// <summary>
        /// Returns the first matching progress or null. With a null or empty id no filter is
        /// applied, so the first of all rows comes back.
        /// </summary>
        public async Task<PollProgress> GetPollProgressAsync(string userPollStateId)
        {
            return (await QueryPollProgressAsync(userPollStateId)).FirstOrDefault();
        }

        /// <summary>
        /// Same lookup as GetPollProgressAsync but returns the raw record.
        /// </summary>
        internal async Task<PollProgressRecord> GetPollProgressRecord(string userPollStateId)
        {
            return (await QueryPollProgressRecordAsync(userPollStateId)).FirstOrDefault();
        }

        public async Task<IList<PollProgress>> QueryPollProgressAsync(
            string userPollStateId = null,
            long? pollId = null,
            UserPollInstanceState? userState = null)
        {
            var result = (await QueryPollProgressRecordAsync(userPollStateId, pollId, userState))
                .Select(ppr => new PollProgress(ppr)).ToList();
            return result;
        }

        /// <summary>
        /// Each given filter adds a clause with its parameter value: pk_id for the user poll state
        /// id, PollId, or SurveyState matched against the enum name. Example: pollId 42 and
        /// userState Running pass "PollId = ?" with 42 and "SurveyState = ?" with "Running". With
        /// no filters every row comes from PollProgressRecordGetAllAsync.
        /// </summary>
        internal async Task<IList<PollProgressRecord>> QueryPollProgressRecordAsync(
            string userPollStateId = null,
            long? pollId = null,
            UserPollInstanceState? userState = null)
        {
            var queryProps = new List<Tuple<string, object>>();
            if (!string.IsNullOrEmpty(userPollStateId))
            {
                queryProps.Add(new Tuple<string, object>("pk_id = ?", userPollStateId));
            }

            if (pollId != null)
            {
                queryProps.Add(new Tuple<string, object>("PollId = ?", pollId.Value));
            }

            if (userState != null)
            {
                queryProps.Add(new Tuple<string, object>("SurveyState = ?", userState.Value.ToString()));
            }

            IList<PollProgressRecord> result = null;
            if (queryProps.Count == 0)
            {
                result = await _surveyDatabase.PollProgressRecordGetAllAsync();
            }
            else
            {
                result = await _surveyDatabase.PollProgressRecordQueryAsync(queryProps);
            }

            return result;

        }

        internal async Task RemovePollProgressRecord(string userPollStateId)
        {
            await _surveyDatabase.PollProgressRecordRemoveAsync(userPollStateId);
        }

        internal async Task RemovePollProgressRecord(PollProgressRecord ppr)
        {
            await _surveyDatabase.PollProgressRecordRemoveAsync(ppr);
        }

        /// <summary>
        /// The row is built first, then distribution counts and the state file are written, and
        /// only then is the row stored, so a stored row names a state file that already exists.
        /// Returns true whenever nothing throws.
        /// </summary>
        public async Task<bool> SaveProgressContextAsync(QuavivioSurveyContext context, PollStatus status)
        {
            var pp = CreatePollProgressRecord(context, status);
            await UpdateEvenDistributionData(context);
            await UpdateUserPollStateAsync(pp, context.UserPollState);
            await _surveyDatabase.PollProgressRecordUpdateAsync(pp);
            return true;
        }

        /// <summary>
        /// Overwrites the state file named by the row in the in-progress folder with the serialised
        /// state.
        /// </summary>
        internal async Task UpdateUserPollStateAsync(PollProgressRecord ppr, ContextUserPollState userPollState)
        {
            var fileName = ppr.FileName;
            var json = JsonSerializer.SerializeToString(userPollState);
            await _fileSystem.WriteFileAsync(_folderPaths.SurveyInProgressDirPath, fileName, Consts.FILE_CONTEXT_ENCODING.GetBytes(json));
        }

        /// <summary>
        /// Picks the poll's even-distribution questions, narrowed to the current question's group
        /// when the user has a current response, and returns counts keyed by string. An empty
        /// dictionary comes back when no such questions exist or nothing can be loaded.
        /// </summary>
        private async Task<Dictionary<string, int>> LoadEvenDistributionData(long pollId, QuavivioSurveyContext context)
        {
            var currentQuestion = context.Questions.FirstOrDefault(q => q.Id == context.UserPollState?.CurrentUserResponse?.QuestionId);
            var qns = context.Questions.Where(q => q.QuestionGroup.IsEvenDistribution == true);

            if (currentQuestion != null)
            {
                qns = qns.Where(q => q.QuestionGroup.Id == currentQuestion.QuestionGroup.Id);
            }

            var qnNames = qns.Select(q => q.Name).ToArray();
            var data = new Dictionary<string, int>();
            if (qnNames == null || !qnNames.Any())
            {
                return data;
            }

            // Uses the same question selection as UpdateEvenDistributionData, so both resolve to
            // the same file.
            var fileName = GetPollEvenDistributionFileName(pollId, qnNames);
            var filePath = Path.Combine(_folderPaths.SurveyInProgressDirPath, fileName);
            var fileExists = _fileSystem.FileExists(_folderPaths.SurveyInProgressDirPath, fileName);

            // Load from the network for the most accurate data for this file and fallback on a local copy if it is available
            // We will only do this if the data we have stored is more than an hour old.
            if (!fileExists || File.GetLastWriteTimeUtc(filePath) < DateTime.UtcNow.AddHours(-1))
            {
                // Example: a file written 90 minutes ago is stale, so the server is asked; if the
                // reply fails or has no data, the stale file is still read below. Network data is
                // returned without being written here; UpdateEvenDistributionData writes the file
                // when progress is saved.
                var response = await new RequestDistributionData(pollId, qnNames).DoRequestAsync(
                    _restService,
                    _networkSettings.ApiEndpoint,
                    _networkSettings.AuthProvider);

                if (response.IsSuccess() && response.Data?.Any() == true)
                {
                    return response.Data;
                }
            }

            // Load from the cache
            if (fileExists)
            {
                var jsonStream = _fileSystem.GetFileReadStream(_folderPaths.SurveyInProgressDirPath, fileName);
                var reader = new StreamReader(jsonStream, Consts.FILE_CONTEXT_ENCODING);
                data = JsonSerializer.Deserialize<Dictionary<string, int>>(reader);
            }

            return data;
        }

        /// <summary>
        /// Writes the context's counts to the distribution file for the same question selection
        /// LoadEvenDistributionData makes; the two must stay in step or a saved file is never
        /// found. It reads UserPollState.CurrentUserResponse without null checks, so saving needs a
        /// current response whenever counts are present.
        /// </summary>
        private async Task UpdateEvenDistributionData(QuavivioSurveyContext context)
        {
            // short circut
            if (context.EvenDistributionData == null || !context.EvenDistributionData.Any())
            {
                return;
            }

            var currentQuestion = context.Questions.FirstOrDefault(q => q.Id == context.UserPollState.CurrentUserResponse.QuestionId);
            var qns = context.Questions.Where(q => q.QuestionGroup.IsEvenDistribution == true);

            if (currentQuestion != null)
            {
                qns = qns.Where(q => q.QuestionGroup.Id == currentQuestion.QuestionGroup.Id);
            }

            var qnNames = qns.Select(q => q.Name).ToArray();
            if (qnNames == null || !qnNames.Any())
            {
                return;
            }

            var fileName = GetPollEvenDistributionFileName(context.Poll.Id, qnNames);
            var json = JsonSerializer.SerializeToString(context.EvenDistributionData);
            await _fileSystem.WriteFileAsync(_folderPaths.SurveyInProgressDirPath, fileName, Consts.FILE_CONTEXT_ENCODING.GetBytes(json));
        }

        public string GetUserMediaDir()
        {
            return _folderPaths.UserMediaDirPath;
        }

        /// <summary>
        /// Records, but does not copy, a media file the user produced: the row points at the file's
        /// existing directory and name, uses "{pollId}-{userPollStateId}-{questionInstanceId}" as
        /// its id and gets a new GUID as transfer id. The context's User, Poll and UserPollState
        /// must all be set.
        /// </summary>
        public async Task AddUserMediaFileAsync(QuavivioSurveyContext surveyContext,
            OutboundQuaviVioMessage question, string responseId, string fullPath)
        {
            var pathAndFile = fullPath.SplitPathAndFile();

            var fileName = $"{surveyContext.Poll.Id}-{surveyContext.UserPollState.Id}-{question.PollQuestionInstanceId}";
            var umir = new UserMediaInfoRecord()
            {
                Id = fileName,
                TransferId = Guid.NewGuid().ToString(),
                PollId = surveyContext.Poll.Id,
                PollQuestionInstanceId = question.PollQuestionInstanceId,
                UserId = surveyContext.User.UserId,
                UserPollStateId = surveyContext.UserPollState.Id,
                UserResponseId = responseId,
                Directory = pathAndFile.Item1,
                FileName = pathAndFile.Item2
            };

            await _surveyDatabase.UserMediaInfoRecordAddAsync(umir);
        }

        /// <summary>
        /// Wraps every stored user media row, across all user polls.
        /// </summary>
        public async Task<IList<UserMediaInfo>> GetUserMediaFilesAsync()
        {
            var records = await _surveyDatabase.UserMediaInfoRecordGetAll();
            return records.Select(rec => new UserMediaInfo(rec)).ToList();
        }

        public async Task<bool> SaveSurveyFileAsync(string fileName, byte[] data)
        {
            return await SaveSurveyFileAsync(_folderPaths.UserMediaDirPath, fileName, data);
        }

        /// <summary>
        /// Success is judged by WriteFileAsync returning a non-empty string.
        /// </summary>
        public async Task<bool> SaveSurveyFileAsync(string dir, string fileName, byte[] data)
        {
            return !string.IsNullOrEmpty(await _fileSystem.WriteFileAsync(dir, fileName, data));
        }

        /// <summary>
        /// Fetches quota results over gRPC and stores them under pollId. Failures and exceptions
        /// are logged and leave QuotaResults as it was.
        /// </summary>
        public async Task LoadQuotaData(string pollId)
        {
            try
            {
                var response = await new RequestQuotaResults(pollId).GetQuotaResults(
                _grpcService,
                _networkSettings.gRPCEndpoint,
                _networkSettings.AuthProvider);

                if (response.IsSuccess() && response.Results != null && response.Results.Any())
                {
                    Log.Developer($"Got quota results for survey {pollId}.");
                    if (QuotaResults.ContainsKey(pollId))
                    {
                        QuotaResults[pollId] = response;
                    }
                    else
                    {
                        QuotaResults.Add(pollId, response);
                    }
                }
                else
                {
                    var error = response.NetworkEx == null ? "null" : response.NetworkEx.Message;
                    Log.Warning($"Failed to get quota results OR there quotas are not setup for for the survey {pollId}. Error:{error}");
                }
            }
            catch (Exception e)
            {
                Log.Error("Issue Updating survey information", e);
            }
        }

        /// <summary>
        /// A reached total-completes quota makes the answer true even without demographics; with no
        /// demographics or no quotas the answer is false. Otherwise a reached quota without
        /// dependents or without a QuotaId makes it true at once, while reached quotas with
        /// dependents are collected and checked afterwards.
        /// </summary>
        public bool IsQuotaReached(IDictionary<string, string> demographics, IEnumerable<QuotaResult> quotaResults)
        {
            var result = false;

            // first check if totalQuotaReached==true accros all quotas. u don't need to check demographics in this case as all reached and loop for quotas again to find dependent rules in case of need
            // no need to add additional key in the quota already considered as totalQuotaReached
            if (quotaResults != null)
            {
                if (quotaResults.Any(q => q.isTotalCompletes && q.IsQuotaReached))
                {
                    return true;
                }
            }

            // if don't have demographics or quotaResults, no point in trying to find out if quota has reached
            if ((demographics == null || !demographics.Any()) || quotaResults == null || !quotaResults.Any())
            {
                return result;
            }

            // to keep track of user completed quotas ids. required to identify dependant quotas by noting lastCompleteQuotaId.
            var userCompletedQuotasIds = new Dictionary<string, List<string>>();

            foreach (var quotaResult in quotaResults)
            {
                if (IsQuotaReached(demographics, quotaResult))
                {
                    // Recording the dependents instead of returning lets the chain check below
                    // decide whether the reached quotas form a completed chain.
                    if (quotaResult.DependentQuotaIds != null && quotaResult.DependentQuotaIds.Any() && !string.IsNullOrEmpty(quotaResult.QuotaId))
                    {
                        // maintaining all the complete child ids.
                        userCompletedQuotasIds[quotaResult.QuotaId] = new List<string>();
                        foreach (var quotaId in quotaResult.DependentQuotaIds)
                        {
                            userCompletedQuotasIds[quotaResult.QuotaId].Add(quotaId);
                        }

                        continue;
                    }
                    else
                    {
                        // this quota not a dependant and reached. no further checks rquired
                        result = true;
                        break;
                    }
                }
            }

            // last completed child's parent will be in userCompletedQuotasIds dictonary as the first param, try to look other keys to find the last child and see if complete list.
            foreach (var key in userCompletedQuotasIds.Keys)
            {
                // Example: A reached with dependents [B] and B reached with dependents [C] give
                // keys A and B; A is skipped because its dependent B is itself a key, while none
                // of B's dependents is a key, so B completes the chain and the result is true.
                if (userCompletedQuotasIds[key] != null && userCompletedQuotasIds[key].Any())
                {
                    var quotaComplete = true;

                    // one in userCompletedQuotasIds as key also part of dependents ids then first is not last child.
                    foreach (var dependantId in userCompletedQuotasIds[key])
                    {
                        // not last child. as last will not have other child corresponding to its key (dependants)
                        if (userCompletedQuotasIds.ContainsKey(dependantId))
                        {
                            quotaComplete = false;
                            break;
                        }
                    }

                    //this is the last child, no more to identify
                    if (quotaComplete)
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A single quota matches when it is a reached total, or when it is reached and the user's
        /// demographics cover exactly its key names, ignoring case and the name "Any", with every
        /// value matching.
        /// </summary>
        private bool IsQuotaReached(IDictionary<string, string> demographics, QuotaResult quotaResult)
        {
            var result = false;

            // first check if totalQuotaReached==true accros all quotas. u don't need to check demographics in this case as all reached and loop for quotas again to find dependent rules in case of need
            // no need to add additional key in the quota already considered as totalQuotaReached
            if (quotaResult.isTotalCompletes && quotaResult.IsQuotaReached)
            {
                return true;
            }

            //if not demographic dependent quota reached when all values same, return.
            if (!quotaResult.IsQuotaReached)
            {
                return false;
            }

            // get all names from the network, that is from quota not from user object
            var qrKeys = quotaResult.Keys.Where(q => q.Name != "Any").OrderBy(q => q.Name).Select(q => q.Name.ToLower());

            // get keys which present in the quota and demographics from user object
            IList<string> dKeys = new List<string>(demographics.Keys.Where(x => qrKeys.Contains(x.ToLower())).OrderBy(k => k.ToLower()));

            // lower case all keys for accurate check
            var dKeysLower = dKeys.Select(key => key.ToLower()).ToList();

            // Both sides are sorted lowercase names joined with "|". Example: quota keys Age and
            // Region with demographics age, region and city give "age|region" on both sides, since
            // demographics keys the quota lacks are dropped; a user without region gives "age" and
            // the quota does not match.
            var qrKeysInput = string.Join("|", qrKeys);

            // check network keys contains the keys in the demographics keys and no extra keys. that is dKeys has same params as qrKeys compare using string and match case insensitive
            if (string.Join("|", dKeysLower) == qrKeysInput)
            {
                var demographicsMatch = true;

                // all the above all case ins sensitive.
                foreach (var demName in dKeys)
                {
                    // check if network values has this key with same value, for instance age is network keys and if value of "age" key matchs "age" key in demographics dictionary values.
                    if (!quotaResult.Keys.Any(k =>
                    {
                        // for instance here nation has network value of 'Pakistan', but in demographics national key has a value as paksitan and we have to identify this match
                        // also dictionary demographics has value of 'age' to 28. but in network key_int of value 20|30 which mean from age 20 to 30 which means in range. last if identifies these kind of senarios
                        if (k.Value.Contains("|"))
                        {
                            // A value containing "|" is a set of allowed values, so "a|b" matches
                            // a demographic of "A" or "b". This test runs before the range test,
                            // so a value holding both "|" and "-" is treated as a set.
                            var dValues = k.Value.ToLower().Split('|');
                            return k.Name.ToLower() == demName.ToLower() && dValues.Contains(demographics[demName].ToLower());
                        }

                        // A value like "20-30" whose two parts parse as numbers is an inclusive
                        // range: a demographic of "28" or "30" matches, "31" does not. Values that
                        // do not parse fall through to plain comparison.
                        if (k.Value.Contains("-") &&
                            k.Value.Split('-').Length > 1 &&
                            double.TryParse(k.Value.Split('-')[0], out double start) &&
                            double.TryParse(k.Value.Split('-')[1], out double end) &&
                            double.TryParse(demographics[demName], out double input))
                        {
                            return k.Name.ToLower() == demName.ToLower() && input >= start && input <= end;
                        }

                        // Otherwise name and value must both be equal ignoring case.
                        return k.Name.ToLower() == demName.ToLower() && k.Value.ToLower() == demographics[demName].ToLower();
                    }))
                    {
                        // One unmatched demographic makes the quota fail; the loop keeps going but
                        // the result can no longer change.
                        demographicsMatch = false;
                    }
                }

                if (demographicsMatch)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// A media URL to cache for offline use, with an optional target. FilePath is read as a
        /// full file path: DownloadAndSaveResourceAsync splits it into folder and name, and it is
        /// stored as the media record's path.
        /// </summary>
        public class OfflineResource
        {
            public OfflineResource(string url) : this(url, null)
            {
            }

            public OfflineResource(string url, string offlineDirectory)
            {
                Url = url;
                FilePath = offlineDirectory;
            }

            public string Url { get; set; }
            public string FilePath { get; set; }
        }
    }
}
