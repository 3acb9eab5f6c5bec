/*
 * Runs one survey on the device. It feeds each answer to a QuavivioProcessor engine as an inbound
 * message and returns the outbound question the engine produces. Progress is persisted through
 * SurveyCacher and SurveyDatabase. The constructor registers three methods of this class as engine
 * callbacks, so the engine calls back in mid-run to check quotas, to turn callback and no-contact
 * states into external action messages, and to load distribution counts. Callers start with
 * StartSurvey or ResumeSurvey, advance with ProcessSurveyAnswerAsync, PreviousSurveyQuestionAsync
 * or ChangeLanguageAsync, and persist with SaveSurveyStateAsync. Every step changes the caller's
 * QuavivioSurveyContext, and above all its UserPollState, in place.
 */
using GarmeRia.Core;
using GarmeRia.Device.Extensions;
using GarmeRia.Device.Services;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Quavivio.ObneFen.Common.Results;
using GarmeRia.Quavivio.ObneFen.Impl;
using GarmeRia.Quavivio.ObneFen.JavaScriptInterpreter;
using GarmeRia.InversionOfControl.Common;
using GarmeRia.Messaging.Common.Services;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Network.gRPC;
using GarmeRia.Package.Authentication;
using GarmeRia.Package.Survey.Extensions;
using GarmeRia.Package.Survey.Messaging;
using GarmeRia.Package.Survey.Models;
using Poll = GarmeRia.Package.Survey.Models.Poll;
using GarmeRia.Package.Survey.Network;
using GarmeRia.Package.Survey.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using GarmeRia.Package.Translator;

namespace GarmeRia.Package.Survey.Services
{
    /// <summary>
    /// Holds one engine instance for its whole lifetime, and that engine's hooks are this
    /// instance's private methods. Every context passed to any public method is therefore processed
    /// by the same engine and the same quota and abort rules.
    /// </summary>
    public class SurveyProcessor
    {
        /// <summary>
        /// State names that can appear in a NextAction. BeforeActionExecution compares against them
        /// ignoring case, and BeforeQuestionAction emits them when it redirects the legacy question
        /// names.
        /// </summary>
        public const string STATE_CALLBACK = "CallBack";
        public const string STATE_NO_CONTACT = "NoContact";

        /// <summary>
        /// Abort reasons that BeforeActionExecution hands back to the engine.
        /// ProcessSurveyAnswerAsync compares them exactly against the outbound AbortReason to
        /// decide whether to return early without saving.
        /// </summary>
        public const string ABORT_REASON_CALLBACK = "ClientCallback";
        public const string ABORT_REASON_NO_CONTACT = "ClientNoContact";

        /// <summary>
        /// Used only in the constructor, to resolve the optional event logger.
        /// </summary>
        private readonly IInversionOfControl _ioc;
        private readonly IPackageInfo _appInfo;
        private readonly IAppUserData _appUserData;
        private readonly INetworkSettings _networkSettings;
        private readonly IMessagingService _messagingService;
        private readonly SurveyCacher _surveyCacher;
        private readonly SurveyDatabase _surveyDatabase;
        private readonly IAuthenticationSettings _authenticationSettings;
        private readonly IDeviceInfo _deviceInfo;
        private readonly IRestService _restService;
        private readonly IGrpcService _grpcService;
        /// <summary>
        /// Built by this class rather than injected, so its action-executer callbacks are always
        /// bound to this instance.
        /// </summary>
        private readonly IQuavivioProcessor _quavivioProcessor;
        private readonly NetworkService _networkService;
        /// <summary>
        /// Optional: it is resolved through the container instead of being a constructor argument,
        /// and every use goes through ?. so a missing logger only skips event logging.
        /// </summary>
        private readonly SurveyEventLogger _surveyEventLogger;

        public SurveyProcessor(
            IInversionOfControl ioc,
            IPackageInfo appInfo,
            IAppUserData appUserData,
            INetworkSettings networkSettings,
            IMessagingService messagingService,
            SurveyCacher surveyCacher,
            SurveyDatabase surveyDatabase,
            IAuthenticationSettings authenticationSettings,
            IDeviceInfo deviceInfo,
            IRestService restService,
            IGrpcService grpcService,
            NetworkService networkService
            )
        {
            // Every injected dependency is mandatory. A null argument throws before the engine is
            // created or any callback is attached.
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _appInfo = appInfo ?? throw new ArgumentNullException(nameof(appInfo));
            _appUserData = appUserData ?? throw new ArgumentNullException(nameof(appUserData));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
            _messagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            _authenticationSettings = authenticationSettings ?? throw new ArgumentNullException(nameof(authenticationSettings));
            _deviceInfo = deviceInfo ?? throw new ArgumentNullException(nameof(deviceInfo));
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _grpcService = grpcService ?? throw new ArgumentNullException(nameof(grpcService));
			
            _surveyCacher = surveyCacher ?? throw new ArgumentNullException(nameof(surveyCacher));
            _surveyDatabase = surveyDatabase ?? throw new ArgumentNullException(nameof(surveyDatabase));
            _networkService = networkService ?? throw new ArgumentNullException(nameof(networkService));

			// If TryGet yields null, the field stays null and every _surveyEventLogger?. call
			// below does nothing.
			_surveyEventLogger = (SurveyEventLogger)_ioc.TryGet(typeof(SurveyEventLogger));

            // One adapter instance is shared by the processor and its JavaScript interpreter, so
            // both log through the same path.
            ObneFenLoggerToMobileLogger logger = new ObneFenLoggerToMobileLogger();

            _quavivioProcessor = new QuavivioProcessor(logger, new QuaviVioJavascriptInterpreter(logger));
            // The hooks are attached before any public method can reach the engine. ProcessAnswer,
            // ProcessPrevious and ChangeLanguage all run with these three callbacks in place.
            _quavivioProcessor.ActionExecuter.BeforeQuestionActionFunction = BeforeQuestionAction;
            _quavivioProcessor.ActionExecuter.BeforeActionExecutionFunction = BeforeActionExecution;
            _quavivioProcessor.ActionExecuter.LoadDistributionDataFunc = LoadDistributionData;
        }

        /// <summary>
        /// Reports the version of the assembly that holds QuavivioProcessor, meaning the engine
        /// library rather than this app's build, which is _appInfo.AppBuild.
        /// </summary>
        public string GpVersion => typeof(QuavivioProcessor).Assembly.GetName().Version.ToString();

        /// <summary>
        /// Pure delegation: the cacher builds the base context for the user poll state id, and
        /// preloadResources is passed straight through.
        /// </summary>
        public async Task<QuavivioSurveyContext> LoadPoll(string userPollStateId, bool preloadResources)
        {
            return await _surveyCacher.GetBasePollContextFromPollUserPollIdAsync(userPollStateId, preloadResources);
        }

        /// <summary>
        /// Returns a usable context only when three things all hold: the context is on disk, it
        /// loads, and its user poll state loads. Any miss gives null, never a half-filled context.
        /// </summary>
        public async Task<QuavivioSurveyContext> LoadInProgressPoll(PollProgress ppr)
        {
            if (ppr == null)
            {
                throw new ArgumentNullException(nameof(ppr));
            }

            QuavivioSurveyContext surveyContext = null;

            // Check if saved to local storage
            if (_surveyCacher.IsPollContextDownloaded(ppr))
            {
                QuavivioSurveyContext tempContext = await _surveyCacher.LoadPollContextAsync(ppr);

                // Check if local file cache (__$quavivioProcessorContext_ fails to load
                if (tempContext != null)
                {
                    // Load saved state
                    ContextUserPollState state = await _surveyCacher.LoadUserPollStateAsync(ppr);

                    // Check if UserPollState loaded
                    if (state != null)
                    {
                        // The separately saved state replaces whatever state the cached context
                        // held. The user is rebuilt from the state's UserId, so only UserGuid is
                        // set on it; mobile number and numeric user id keep their defaults.
                        tempContext.UserPollState = state;
                        tempContext.User = new ContextUser { UserGuid = state.UserId };

                        // finally set surveyContext to surveyContext since everything loaded
                        surveyContext = tempContext;
                    }
                }
            }

            return surveyContext;
        }

        public async Task<IList<PollProgress>> GetAllProgressRecords()
        {
            // All three filters are null, so this asks the cacher for every progress record.
            return await _surveyCacher.QueryPollProgressAsync(null, null, null);
        }

        public async Task<IList<PollProgress>> GetProgressRecords(string userPollStateId, UserPollInstanceState state)
        {
            // Filters by user poll state id and instance state and leaves the middle filter null.
            return await _surveyCacher.QueryPollProgressAsync(userPollStateId, null, state);
        }

        public async Task RemoveProgressRecord(PollProgress pollProgress)
        {
            // Only UserPollStateId is read from the record, and removal is keyed by that id.
            await _surveyCacher.RemovePollProgressRecord(pollProgress.UserPollStateId);
        }

        public IList<ContextUserResponse> GetUserResponses(QuavivioSurveyContext surveyContext)
        {
            // Drops responses whose QuestionOrder is 0. A null anywhere along context, state or
            // Responses gives null rather than an empty list.
            return surveyContext?.UserPollState?.Responses?.Where(r => r.QuestionOrder != 0).ToList();
        }

        public IList<ContextUserResponse> GetUserResponses(QuavivioSurveyContext surveyContext, DateTime since)
        {
            // The comparison is strictly later than since, so a response modified exactly at since
            // is left out. This overload sorts by ResponseOrder, while the one-argument overload
            // keeps stored order.
            return GetUserResponses(surveyContext)?.Where(r => r.ModifiedDate > since).OrderBy(r => r.ResponseOrder).ToList();
        }

        public DateTime? GetLastSync(QuavivioSurveyContext surveyContext)
        {
            // GetLastSync and SetLastSync must build the same key, the state id followed by
            // "_lastSync", for a read to find what was written.
            return _surveyDatabase.GetKeyValueStorageForSurveys().GetDateTime(surveyContext.UserPollState?.Id + "_lastSync");
        }

        public void SetLastSync(QuavivioSurveyContext surveyContext, DateTime dateTime)
        {
            _surveyDatabase.GetKeyValueStorageForSurveys().PutDateTime(surveyContext.UserPollState?.Id + "_lastSync", dateTime);
        }

        /// <summary>
        /// A null context or null state makes this a silent no-op. Otherwise the state string is
        /// overwritten and saved, and SaveSurveyStateAsync maps "PartialComplete" to
        /// CanceledSending.
        /// </summary>
        public async Task CancelSurvey(QuavivioSurveyContext surveyContext)
        {
            // We'll check if the caller passed us a broken surveyContext.
            if (surveyContext?.UserPollState != null)
            {
                // Force the state to partially complete.
                surveyContext.UserPollState.State = "PartialComplete";

                // Save state
                await SaveSurveyStateAsync(surveyContext);
            }
        }

		public Task<OutboundQuaviVioMessage> PreviousSurveyQuestionAsync(QuavivioSurveyContext surveyContext)
		{
            // The event is logged before the engine steps back. The returned message then goes
            // through PreProcessNextQuestion, so landing on a StartRecording question while going
            // backwards also sends a stop-recording message.
            _surveyEventLogger?.LoadPrevious(surveyContext);
            OutboundQuaviVioMessage outMessage = _quavivioProcessor.ProcessPrevious(surveyContext);

            PreProcessNextQuestion(outMessage);

            return Task.FromResult(outMessage);
		}

        /// <summary>
        /// Returns a completed task in every case. Bad arguments produce a logged critical message
        /// and a null result instead of an exception, and the language-change event is logged
        /// before the arguments are checked.
        /// </summary>
        public Task<OutboundQuaviVioMessage> ChangeLanguageAsync(QuavivioSurveyContext surveyContext, string culture)
        {
            _surveyEventLogger?.ChangeLanguage(surveyContext, culture);

            if (string.IsNullOrEmpty(culture))
            {
                Log.Critical("culture can not be null");
                return Task.FromResult((OutboundQuaviVioMessage)null);
            }

            if (surveyContext == null)
            {
                Log.Critical("surveyContext can not be null");
                return Task.FromResult((OutboundQuaviVioMessage)null);
            }

            OutboundQuaviVioMessage outMessage = _quavivioProcessor.ChangeLanguage(culture, surveyContext);

            // if surveyContext.UserPollState.Language not equal culture by this point then something went wrong
            if (!culture.Equals(surveyContext?.UserPollState?.Language))
            {
                // After logging the mismatch, the requested culture is written onto the state
                // directly, so the state records the new language even when the engine did not set
                // it.
                Log.Error($"ObneFen change language failed for poll {surveyContext.Poll?.Id} changing to language {culture}");
                surveyContext.UserPollState.Language = culture;
            }

            PreProcessNextQuestion(outMessage);

            return Task.FromResult(outMessage);
        }

        /// <summary>
        /// Order of work: log the event; for mobile-number questions validate over gRPC and
        /// possibly prefix the answer; merge the caller's metadata into the current response; pass
        /// the answer to the engine. On a normal result it then runs type-specific side effects,
        /// saves the state, and pre-processes the next question.
        /// </summary>
        public async Task<OutboundQuaviVioMessage> ProcessSurveyAnswerAsync(QuavivioSurveyContext surveyContext, OutboundQuaviVioMessage question, string answer, IDictionary<string, string> metaData = null)
        {
            _surveyEventLogger?.AnswerQuestion(surveyContext, question, answer);

            object validatedResponse = null;

            // Check for special question types that need extra processing
            if ((question.QuestionType ?? string.Empty) == "MobileNumber")
            {
                // Validate the mobile number
                string numberToLookup = _appUserData.UserId;
                // The enumerator id sent is the app user's id, not anything taken from the answer.
                // The country code is the culture currently loaded in the translator.
                ResponseLookupMobileNumber validationResponse = await new RequestLookupMobileNumber() { data = new RequestLookupMobileNumber.RequestData() { EnumeratorId = numberToLookup, MobileNumber = answer, CountryCode = Translate.GetLoadedCulture() } }.LookupMobileNumberAsync(_grpcService, _networkSettings.gRPCEndpoint, _networkSettings.AuthProvider);
				
                // There are four outcomes. A successful, valid lookup keeps the response object
                // for use after the engine runs. A successful, invalid lookup prefixes the answer,
                // so "0712" becomes "Invalid|0712" and the engine sees that text. A network error
                // or 5xx status leaves the answer unchanged. Any other failure prefixes the
                // failure reason.
                if (validationResponse.IsSuccess())
                {
                    if (validationResponse.IsValid)
                    {
                        validatedResponse = validationResponse;
                    }
					else
					{
						answer = $"Invalid|{answer}";
                    }
                }
                else if (validationResponse.NetworkEx != null)
                {
                    // If there is a Network error assume the number is valid
                    Log.Info($"There was a network error, assume the mobile number is valid");
                }
                else if (validationResponse.HttpCode >= 500 && validationResponse.HttpCode < 600)
                {
                    // There was a server error anyways so who cares move on.
                    Log.Info($"{validationResponse.HttpCode} - There was a server error, assume the mobile number is valid");
                }
                else
                {
                    answer = $"{validationResponse.GetFailureReason() }|{answer}";
                }
            }

            // CurrentUserResponse itself must already exist at this point; only its Metadata
            // dictionary is created on demand before the merge.
            if (surveyContext.UserPollState.CurrentUserResponse.Metadata == null)
            {
                surveyContext.UserPollState.CurrentUserResponse.Metadata = new Dictionary<string, string>();
            }

            // Read before ProcessAnswer runs, so the media step below files the upload under the
            // id of the response that was current when the answer arrived, whatever the engine
            // then does to CurrentUserResponse.
            string responseId = surveyContext.UserPollState.CurrentUserResponse.Id;

            if (metaData != null)
            {
                // Merged through AddOrUpdate, so a caller key replaces an existing entry of the
                // same name and keys the caller did not pass are kept.
                foreach (string key in metaData.Keys)
                {
                    surveyContext.UserPollState.CurrentUserResponse.Metadata.AddOrUpdate(key, metaData[key]);
                }
            }

            // Text carries the possibly prefixed answer, so validation markers such as "Invalid|"
            // reach the engine and the stored response.
            InboundQuaviVioMessage newMessage = new InboundQuaviVioMessage()
            {
                PollId = surveyContext.Poll.Id,
                PollQuestionInstanceId = question.PollQuestionInstanceId,
                Text = answer
            };

            OutboundQuaviVioMessage nextQuestion = _quavivioProcessor.ProcessAnswer(newMessage, surveyContext);

            // Check for abort case; BeforeActionExecution has already sent its external action
            if (ABORT_REASON_CALLBACK.Equals(nextQuestion?.AbortReason) || ABORT_REASON_NO_CONTACT.Equals(nextQuestion?.AbortReason))
            {
                // For either abort reason, this return skips both the state save and
                // PreProcessNextQuestion.
                return nextQuestion;
            }
            else if (nextQuestion?.Message != null)
            {
                // Do special processing, primarily adding to db or dynamic recipient list
                switch (question.QuestionType ?? string.Empty)
                {
                    // Both media types store the answer against responseId, the response captured
                    // before the engine ran, not against any response the engine set afterwards.
                    case "MediaCollection":
                    case "VideoCollection":
                        await _surveyCacher.AddUserMediaFileAsync(surveyContext, question, responseId, answer);
                        break;
                    case "MobileNumber":

                        // Check for valid result, not null or invalid format can be null
                        if (validatedResponse is ResponseLookupMobileNumber lookupResponse)
                        {
                            // Reached only when the lookup succeeded and was valid, because
                            // validatedResponse is set only then. The answer was therefore never
                            // prefixed, and the raw number is stored on both the state and the
                            // user.
                            surveyContext.UserPollState.MobileNumber = answer;
                            surveyContext.User.MobileNumber = answer;

                            // Only adjust grouping if user id is valid. So user doesn't think they were successfully opted into future samples
                            if (lookupResponse.IsValid)
                            {
                                // An empty UserId from the lookup leaves the existing user guid on
                                // both the user and the state.
                                if (!string.IsNullOrEmpty(lookupResponse.UserId))
                                {
                                    surveyContext.User.UserGuid = lookupResponse.UserId;
                                    surveyContext.UserPollState.UserId = lookupResponse.UserId;
                                }

                                if (lookupResponse.UpiDemographics != null)
                                {
                                    if (surveyContext.UserPollState.UserPollStateDemographics == null)
                                    {
                                        surveyContext.UserPollState.UserPollStateDemographics = new Dictionary<string, string>();
                                    }

                                    // Don't directly add metadata here so metadata doesn't overwrite the JScript
                                    foreach (string key in lookupResponse.UpiDemographics.Keys)
                                    {
                                        // Keys already in the state's demographics keep their
                                        // values; the lookup only adds keys that are not there
                                        // yet.
                                        if (!surveyContext.UserPollState.UserPollStateDemographics.ContainsKey(key))
                                        {
                                            surveyContext.UserPollState.UserPollStateDemographics.Add(key, lookupResponse.UpiDemographics[key]);
                                        }
                                    }

                                    // Set only inside the demographics branch and only for a
                                    // positive id. Unlike the loop above, AddOrUpdate replaces any
                                    // existing MCarrierId value.
                                    if (lookupResponse.MCarrierId > 0)
                                    {
                                        surveyContext.UserPollState.UserPollStateDemographics.AddOrUpdate("MCarrierId", lookupResponse.MCarrierId.ToString());
                                    }
                                }
                            }
                        }

                        break;
                    case "StartRecording":
                        // Attempt to parse answer
                        string[] stringValues = answer?.Split('|');

                        // The expected answer has a result category after the first '|'. For
                        // example, "x|Continue" splits into two parts, lowercases the second to
                        // "continue" and starts recording, while "x" alone or "x|Stop" only logs a
                        // warning.
                        if (stringValues == null)
                        {
                            Log.Warning($"StartRecording: Empty answer for 'startrecording'");
                        }
                        else if (stringValues.Length == 0)
                        {
                            Log.Warning($"StartRecording: Split length is 0, unable to tell if we should start recording.");
                        }
                        else if (stringValues.Length == 1)
                        {
                            Log.Warning($"StartRecording: Unable to find the ResultCategory we need to start the recording");
                        }
                        else
                        {
                            string resultCategory = stringValues[1].ToLower();

                            if ("continue".Equals(resultCategory))
                            {
                                StartRecording();
                            }
                            else
                            {
                                Log.Warning($"StartRecording: Recording not started, result category is {resultCategory}");
                            }
                        }
                        break;
                    default:
                        break;
                }

                // Saved after the side effects, so the stored context already includes the mobile
                // number, user id and demographic changes made above.
                await SaveSurveyStateAsync(surveyContext);
                
                // Runs only on the normal path. When Message is null, the method skips saving and
                // this step and returns the engine's result unchanged.
                PreProcessNextQuestion(nextQuestion);
            }

            return nextQuestion;
        }

        /// <summary>
        /// Landing on a StartRecording question sends a stop message, and only answering it with
        /// the "continue" category sends a start message. Each pass through that question therefore
        /// stops, then possibly restarts, the recording.
        /// </summary>
        private void PreProcessNextQuestion(OutboundQuaviVioMessage outMessage)
        {
            switch (outMessage.QuestionType ?? string.Empty)
            {
                case "StartRecording":
                    StopRecording();
                    break;
                default:
                    break;
            }
        }

        private void StartRecording()
        {
            // Start and stop differ only in the RecordingAction value of the payload; this class
            // keeps no recording state of its own.
            _messagingService.Send(new SurveyExternalActionMessage(SurveyExternalActionType.Recording, new Dictionary<string, object> { { "RecordingAction", SurveyRecordingAction.Start } }));
        }

        private void StopRecording()
        {
            _messagingService.Send(new SurveyExternalActionMessage(SurveyExternalActionType.Recording, new Dictionary<string, object> { { "RecordingAction", SurveyRecordingAction.Stop } }));
        }

        private void TriggerCallBackProcess(QuavivioSurveyContext context)
        {

            // A null context, poll or task type still produces a message. InPerson falls back to
            // false and TaskType to a fixed fallback text.
            bool isCapi = context?.Poll?.IsCapi() ?? false;
            string taskType = context?.Poll?.TaskType ?? "unkown";

            _messagingService.Send(new SurveyExternalActionMessage(SurveyExternalActionType.SetCallback, new Dictionary<string, object> { { "InPerson", isCapi }, { "TaskType", taskType } }));
        }

        private void TriggerNoContactProcess()
        {
            // Sent with an empty payload; unlike the callback message, no poll details go with it.
            _messagingService.Send(new SurveyExternalActionMessage(SurveyExternalActionType.SetNoContact, new Dictionary<string, object> { }));
        }

        public PollUserPoll CreateGenericPollUserPoll(Poll poll, string userGuid, string defaultLang)
        {
            // The id is a fixed prefix followed directly by a new GUID with no separator, so each
            // call produces a distinct id. Other fields come from the PollUserPoll(poll)
            // constructor.
            return new PollUserPoll(poll)
            {
                Id = "ups-enumerator-v3" + Guid.NewGuid().ToString(),
                Language = defaultLang,
                UserGuid = userGuid
            };
        }

        public ContextUser CreateGenericContextUser(long userId, string userGuid, string mobileNumber)
        {
            // Plain field mapping. StartSurvey calls this on every start, replacing any user
            // already on the context.
            ContextUser user = new ContextUser
            {
                UserId = userId,
                UserGuid = userGuid,
                MobileNumber = mobileNumber
            };

            return user;
        }

        public ContextUserPollState CreateGenericUserPollState(string mobileNumber, PollUserPoll pollUserPoll, QuavivioSurveyContext surveyContext, Dictionary<string, string> userDemographics = null)
        {
            // Builds the state for a fresh run. Id and _id both take the poll user poll's id,
            // timestamps default to UTC now, and IsOffline is captured once from current
            // connectivity. surveyContext.Poll is read only when ExpireTime is null, because ??
            // evaluates its right side lazily.
            ContextUserPollState userPollState = new ContextUserPollState
            {
                _id = pollUserPoll.Id,
                CreatedDate = pollUserPoll.CreatedDate ?? DateTime.UtcNow,
                ModifiedDate = DateTime.UtcNow,
                Id = pollUserPoll.Id,
                UserId = pollUserPoll.UserGuid,
                MobileNumber = mobileNumber,
                DynamicRecipientListId = pollUserPoll.DynamicRecipientListId,
                ClientData = new Dictionary<string, object>(),
                State = "Running",
                Title = pollUserPoll.ClientTitle,
                TaskType = pollUserPoll.TaskType,
                PollId = pollUserPoll.PollId.ToString(),
                PollVersion = pollUserPoll.PollVersion,
                SurveyType = pollUserPoll.TaskType,
                ExpireDate = pollUserPoll.ExpireTime ?? surveyContext.Poll.ExpireDate,
                Language = pollUserPoll.Language,
                Responses = new List<ContextUserResponse>(),
                Metadata = new Dictionary<string, string>(),
                UserExistingDemographics = userDemographics ?? new Dictionary<string, string>(),
                UserPollStateDemographics = new Dictionary<string, string>(),
                EnumeratorId = _networkSettings.UserId,
                TopupText = pollUserPoll.TopUpText,
                RunSource = "MobileApp",
                AppVersion = _appInfo.AppBuild,
                IsOffline = !_networkService.HasInternet,
            };

            // Fixed ClientData keys, which CopyUserPollStateForResume writes the same way so both
            // paths store the same shape.
            userPollState.ClientData["DeviceInfo"] = _deviceInfo;
            userPollState.ClientData["AppInfo"] = _appInfo;
            userPollState.ClientData["PhoneNumber"] = mobileNumber;

            return userPollState;
        }

        public ContextUserPollState CopyUserPollStateForResume(string mobileNumber, PollUserPoll pollInfo, QuavivioSurveyContext surveyContext, Dictionary<string, string> userDemographics = null)
        {
            // Starts from Clone() of the current state, then gives the copy new containers for
            // ClientData, Responses, Metadata and UserExistingDemographics. The copy's collections
            // can be changed without touching the original's, though ClientData values are still
            // the same objects.
            ContextUserPollState userPollState = surveyContext.UserPollState.Clone();

            // Set appVersionId to just run with our current version
            userPollState.AppVersion = _appInfo.AppBuild;

            // Update other data sent detective processor
            userPollState.State = "Running";
            // The enumerator, offline flag and app build describe the device that resumes the
            // survey, not the one that started it.
            userPollState.EnumeratorId = _networkSettings.UserId;
            userPollState.IsOffline = !_networkService.HasInternet;

            // Clone Client data
            userPollState.ClientData = new Dictionary<string, object>();
            // Old entries are copied first, and the three fixed keys below then overwrite their
            // copied values with this device's.
            if (surveyContext.UserPollState?.ClientData != null)
            {
                foreach (string key in surveyContext.UserPollState.ClientData.Keys)
                {
                    userPollState.ClientData.Add(key, surveyContext.UserPollState.ClientData[key]);
                }
            }

            userPollState.ClientData["DeviceInfo"] = _deviceInfo;
            userPollState.ClientData["AppInfo"] = _appInfo;
            userPollState.ClientData["PhoneNumber"] = mobileNumber;

            // Clone responses
            userPollState.Responses = new List<ContextUserResponse>();
            // Each response is cloned one by one into a new List, which is why the cast in the
            // loop succeeds.
            if (surveyContext.UserPollState.Responses != null)
            {
                foreach (ContextUserResponse response in surveyContext.UserPollState.Responses)
                {
                    (userPollState.Responses as List<ContextUserResponse>).Add(response.Clone());
                }
            }

            // Clone Metadata
            userPollState.Metadata = new Dictionary<string, string>();
            // A null source here gives an empty dictionary rather than null, and the same holds
            // for UserExistingDemographics below.
            if (surveyContext.UserPollState.Metadata != null)
            {
                foreach (string key in surveyContext.UserPollState.Metadata.Keys)
                {
                    (userPollState.Metadata).Add(key, surveyContext.UserPollState.Metadata[key]);
                }
            }

            // Clone UserExistingDemographics
            userPollState.UserExistingDemographics = new Dictionary<string, string>();
            if (surveyContext.UserPollState.UserExistingDemographics != null)
            {
                foreach (string key in surveyContext.UserPollState.UserExistingDemographics.Keys)
                {
                    userPollState.UserExistingDemographics.Add(key, surveyContext.UserPollState.UserExistingDemographics[key]);
                }
            }

            // Don't clone UserPollStateDemographics
            userPollState.UserPollStateDemographics = new Dictionary<string, string>();

            return userPollState;
        }

        public OutboundQuaviVioMessage StartSurvey(PollUserPoll pollInfo, QuavivioSurveyContext surveyContext, string mobileNumber = null, Dictionary<string, string> userDemographics = null, Dictionary<string, object> preloadedClientData = null)
        {
            // Both checks throw before anything on the context changes.
            if (pollInfo == null) { throw new ArgumentNullException("PollUserPoll required to start a survey"); }
            if (surveyContext == null) { throw new ArgumentNullException("QuavivioSurveyContext required to start a survey"); }

            // The user is always replaced, but a new poll state is created only when none exists.
            // If the context already has a state, such as one copied for resume, userDemographics
            // and preloadedClientData are ignored.
            surveyContext.User = CreateGenericContextUser(pollInfo.UserId, pollInfo.UserGuid, mobileNumber);

            if (surveyContext.UserPollState == null)
            {
                surveyContext.UserPollState = CreateGenericUserPollState(mobileNumber, pollInfo, surveyContext, userDemographics);

                if (preloadedClientData != null)
                {
                    foreach (string key in preloadedClientData.Keys)
                    {
                        // Applied after the default ClientData entries, so a preloaded key such as
                        // "DeviceInfo" replaces the value set by CreateGenericUserPollState.
                        surveyContext.UserPollState.ClientData[key] = preloadedClientData[key];
                    }
                }
            }

            // Logged once the state is in place; the opt-in step then runs synchronously and its
            // message is returned.
            _surveyEventLogger?.StartSurvey(surveyContext);

            return PerformInitialOptInQuestion(surveyContext);
        }

        public OutboundQuaviVioMessage ResumeSurvey(QuavivioSurveyContext surveyContext)
        {
			_surveyEventLogger?.ResumeSurvey(surveyContext);

            // Sends the engine an empty answer for the first entry in Questions, which must be
            // non-empty.
            InboundQuaviVioMessage inMessage = new InboundQuaviVioMessage
            {
                PollId = surveyContext.Poll.Id,
                PollQuestionInstanceId = surveyContext.Questions[0].PollQuestionInstanceId,
                Text = string.Empty
            };

            OutboundQuaviVioMessage outMessage = _quavivioProcessor.ProcessAnswer(inMessage, surveyContext);

            if (outMessage == null)
            {
                // A null result is only logged, and the null is still returned to the caller.
                Log.Critical($"{surveyContext.Poll.Id}-{surveyContext.Poll.Version} {nameof(ResumeSurvey)} returned a null {nameof(OutboundQuaviVioMessage)}");
            }

            // A state still "Running" is not saved here. Any other state, including a null one, is
            // saved off the UI thread without waiting, so ResumeSurvey can return before the save
            // ends.
            if (!"Running".Equals(surveyContext.UserPollState?.State))
            {
                // Save questions since we've already performed some new actions and don't want them to go again when resumed by another user
                ThreadHelper.RunOffUiThread(async () =>
                {
                    await SaveSurveyStateAsync(surveyContext);
                });
            }

            return outMessage;
        }

        /// <summary>
        /// Answers the first question with the literal "Optin" on the user's behalf.
        /// </summary>
        public OutboundQuaviVioMessage PerformInitialOptInQuestion(QuavivioSurveyContext surveyContext)
        {
            InboundQuaviVioMessage inMessage = new InboundQuaviVioMessage
            {
                PollId = surveyContext.Poll.Id,
                PollQuestionInstanceId = surveyContext.Questions[0].PollQuestionInstanceId,
                Text = "Optin"
            };

            // Set before ProcessAnswer so that hooks writing to CurrentUserResponse.Metadata
            // during this call, such as the quota check, have an object to write into.
            surveyContext.UserPollState.CurrentUserResponse = new ContextUserResponse
            {
                AnswerText = inMessage.Text,
                PollId = inMessage.PollId.ToString(),
                PollQuestionInstanceId = inMessage.PollQuestionInstanceId,
                QuestionName = surveyContext.Questions[0].Name,
                QuestionId = surveyContext.Questions[0].Id
            };

            OutboundQuaviVioMessage outMessage = _quavivioProcessor.ProcessAnswer(inMessage, surveyContext);

            // We have already called ProcessAnswer which might have modified state, so we'll save to local storage
            ThreadHelper.RunOffUiThread(async () =>
            {
                await SaveSurveyStateAsync(surveyContext);
            });

            // The background save is not awaited, so the message is returned while the state may
            // still be being written.
            return outMessage;
        }

        /// <summary>
        /// Turns the state string into a PollStatus. Only "Running" gives InProgress, and the
        /// cancel-like group gives CanceledSending. Every other listed state, any unknown value,
        /// and a null context or state (switched on as empty) give CompletedSending, with unknown
        /// values also logged as a warning. For example, "Expired" gives CanceledSending and "Abc"
        /// gives CompletedSending plus a warning.
        /// </summary>
        public async Task SaveSurveyStateAsync(QuavivioSurveyContext surveyContext)
        {
            // Get user poll status based on currently availible state of quavivio user poll state
            PollStatus pollStatus = PollStatus.CompletedSending;

            switch (surveyContext?.UserPollState?.State ?? string.Empty)
            {
                case "Running":
                    pollStatus = PollStatus.InProgress;
                    break;
                case "NoAnswer":
                case "Rejected":
                case "NonWorkingNumber":
                case "RefusalInterview":
                case "CallDropped":
                case "Ineligible":
                case "IneligibleTopUp":
                case "NoContactEnded":
                case "ConsentRefused":
                case "Completed":
                case "MinExceedRejected":
                case "RefusedHouseholds":
                case "RefusedToTakePart":
                case "RefusalProxy":
                case "RefusalProxyRespondentSelection":
                    pollStatus = PollStatus.CompletedSending;
                    break;
                case "CallBack": // These are most likely concatenated earlier. But there may be instances where these are not concatenated.
                case "NoContactRevisit":
                    pollStatus = PollStatus.CompletedSending;
                    break;
                case "LanguageProblem":
                    pollStatus = PollStatus.CompletedSending;
                    break;
                case "Expired": // CanceledSending
                case "PartialComplete":
                case "UnmatchedRejected":
                case "OtherSpecify":
                case "FailedQualityControl":
                case "LostInterview":
                case "PartialInterviewDeleted":
                    pollStatus = PollStatus.CanceledSending;
                    break;
                default:
                    Log.Warning($"Unexpected Poll State '{surveyContext?.UserPollState?.State}'. Using default poll status of {pollStatus}");
                    pollStatus = PollStatus.CompletedSending;
                    break;
            }

			// Any status other than InProgress closes the event log before the save; a running
			// survey keeps logging.
			if (pollStatus != PollStatus.InProgress) {
				_surveyEventLogger?.StopEventLog(surveyContext);
			}

            // The cacher gets the whole context together with the status derived above.
            await _surveyCacher.SaveProgressContextAsync(surveyContext, pollStatus);
        }

        private BeforeQuestionActionResult BeforeQuestionAction(QuavivioSurveyContext context, QuestionModel questionToExecute, LanguageQuestionModel languageQuestionToExecute)
        {
            // Defaults to running the question. The two legacy question names return ShouldExecute
            // false with a state-change action, and a question with quota-check actions can be
            // switched off by a quota hit.
            BeforeQuestionActionResult preNextQuestionResult = new BeforeQuestionActionResult
            {
                ShouldExecute = true
            };

            // Lowercased before comparing, so "WhenCallBack" and "WHENCALLBACK" both match. A null
            // question or name matches nothing and falls through to the quota check.
            string questionName = questionToExecute?.Name?.ToLower();

            if ("whencallback".Equals(questionName))
            {
                // Return poll - It's all they deserve
                Log.Error($"Poll ID {context.Poll?.Id } is still using defunct callback name \"WhenCallBack\". Notify SurveyOps they need to fix.");
                // The action carries the "CallBack" state, which BeforeActionExecution matches
                // when it is handed this action.
                return new BeforeQuestionActionResult
                {
                    ShouldExecute = false,
                    ActionToExecute = new NextAction
                    {
                        NextActionType = ENextActionType.UserPollInstanceStateChange,
                        UserPollInstanceState = STATE_CALLBACK
                    }
                };
            }
            else if ("whennocontact".Equals(questionName) || "nocontact".Equals(questionName))
            {
                // Return poll - It's all they deserve
                Log.Error($"Poll ID {context.Poll?.Id } is still using defunct callback name \"NoContact\". Notify SurveyOps they need to fix.");
                // Both legacy no-contact names lead to the "NoContact" state, which
                // BeforeActionExecution resolves by task type.
                return new BeforeQuestionActionResult
                {
                    ShouldExecute = false,
                    ActionToExecute = new NextAction
                    {
                        NextActionType = ENextActionType.UserPollInstanceStateChange,
                        UserPollInstanceState = STATE_NO_CONTACT
                    }
                };
            }

            // Compare question level quota controls
            else if (languageQuestionToExecute?.RunQuotaCheckActions != null && languageQuestionToExecute.RunQuotaCheckActions.Any())
            {
                // Uses the cached quota result for this poll only while the current UTC time is
                // before its ExpireDate; otherwise it asks the server. Any exception from either
                // path is stored under "QuotaCheck" in the response metadata. The result keeps
                // whatever had been set before the failure, by default ShouldExecute true.
                try
                {
                    // Check if there is a cached network results
                    if (_surveyCacher.QuotaResults.ContainsKey(context.UserPollState.PollId) && DateTime.UtcNow < _surveyCacher.QuotaResults[context.UserPollState.PollId].ExpireDate)
                    {
                        DoNetworklessQuotaCheck(context, languageQuestionToExecute, preNextQuestionResult);
                    }
                    else
                    {
                       DoNetworkQuotaCheck(context, languageQuestionToExecute, preNextQuestionResult);
                    }
                }
                catch (Exception ex)
                {
                    // The catch block needs CurrentUserResponse itself to be set; only its
                    // Metadata dictionary is created here.
                    if (context.UserPollState.CurrentUserResponse.Metadata == null)
                    {
                        context.UserPollState.CurrentUserResponse.Metadata = new Dictionary<string, string>();
                    }

                    context.UserPollState.CurrentUserResponse.Metadata.AddOrUpdate("QuotaCheck", ex.Message); ;
                    Log.Error("Error doing quota check", ex);
                }
            }

            return preNextQuestionResult;
        }

        private AbortActionResult BeforeActionExecution(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            // Only UserPollInstanceStateChange actions whose state is CallBack or NoContact, in
            // any letter case, abort, each after sending an external message. All other actions
            // return AbortExecution false and run normally.
            if (action != null && action.NextActionType == ENextActionType.UserPollInstanceStateChange)
            {
                // OrdinalIgnoreCase means "callback" or "CALLBACK" trigger the callback as well,
                // with a null state compared as empty.
                if (STATE_CALLBACK.Equals(action?.UserPollInstanceState ?? "", StringComparison.OrdinalIgnoreCase))
                {
                    TriggerCallBackProcess(context);
                    return new AbortActionResult
                    {
                        AbortExecution = true,
                        AbortReason = ABORT_REASON_CALLBACK,
                    };
                }
            }

            if (action != null && action.NextActionType == ENextActionType.UserPollInstanceStateChange)
            {
                if (STATE_NO_CONTACT.Equals(action?.UserPollInstanceState ?? "", StringComparison.OrdinalIgnoreCase))
                {
                    // Check IsCapi, Is Cati
                    if (context?.Poll?.TaskType?.Equals("CAPI", StringComparison.InvariantCultureIgnoreCase) == true)
                    {
                        TriggerNoContactProcess();

                        return new AbortActionResult()
                        {
                            AbortExecution = true,
                            AbortReason = ABORT_REASON_NO_CONTACT
                        };
                    }
                    else if (context?.Poll?.TaskType?.Equals("CATI", StringComparison.InvariantCultureIgnoreCase) == true)
                    {
                        Log.Critical($"Survey ID {context?.Poll?.Id ?? 0} is using {STATE_NO_CONTACT} but is CATI! CATI can only do {STATE_CALLBACK}; so that is being forced");
                        TriggerCallBackProcess(context);

                        return new AbortActionResult()
                        {
                            AbortExecution = true,
                            AbortReason = ABORT_REASON_CALLBACK
                        };
                    }
                    else
                    {
                        // Let the SurveyController make the call on what to do.
                        Log.Critical($"Survey ID {context?.Poll?.Id ?? 0} is using {STATE_NO_CONTACT} but isn't CATI or CAPI, I hope you know what you're doing");
                        TriggerCallBackProcess(context);

                        return new AbortActionResult()
                        {
                            AbortExecution = true,
                            AbortReason = ABORT_REASON_CALLBACK
                        };
                    }
                }
            }

            // Default case, do nothing
            return new AbortActionResult
            {
                AbortExecution = false
            };
        }

        private void DoNetworklessQuotaCheck(QuavivioSurveyContext context, LanguageQuestionModel languageQuestionToExecute, BeforeQuestionActionResult result)
        {
            // Decides from the cached quota results for this poll against the current
            // demographics, without a request.
            bool isQuotaReached = _surveyCacher.IsQuotaReached(context.UserPollState.UserPollStateDemographics, _surveyCacher.QuotaResults[context.UserPollState.PollId].Results);

            if (context.UserPollState.ClientData == null)
            {
                context.UserPollState.ClientData = new Dictionary<string, object>();
            }

            // The cached entry is written to ClientData["QuotaResults"] either way. On a hit the
            // question is skipped and replaced by the first NextAction of the first quota-check
            // action, which is null when that list is empty.
            if (isQuotaReached)
            {
                result.ShouldExecute = false;
                result.ActionToExecute = languageQuestionToExecute.RunQuotaCheckActions[0].NextActions.FirstOrDefault();

                // Add results to UserPollState.ClientData
                context.UserPollState.ClientData["QuotaResults"] = _surveyCacher.QuotaResults[context.UserPollState.PollId];
            }
            else
            {
                context.UserPollState.ClientData["QuotaResults"] = _surveyCacher.QuotaResults[context.UserPollState.PollId];
            }
        }

        private void DoNetworkQuotaCheck(QuavivioSurveyContext context, LanguageQuestionModel languageQuestionToExecute, BeforeQuestionActionResult result)
        {
            bool isQuotaReached = false;
            RequestQuotaCheck requestQuota = new RequestQuotaCheck();

            ResponseQuotaCheck responseQuota = null;
            // Sends the poll id, state id and demographics, and blocks on Result until the request
            // task finishes.
            responseQuota = Task.Run(async () => await requestQuota.DoRequestAsync(new
            {
                PollId = (long)context.Poll.Id,
                PollUserPollStateId = context.UserPollState.Id,
                DynamicRecipientListUserPollStateMetadata = context.UserPollState.UserPollStateDemographics,
            }, _restService, _networkSettings.ApiEndpoint,  _networkSettings.AuthProvider)).Result;

            if (context.UserPollState.ClientData == null)
            {
                context.UserPollState.ClientData = new Dictionary<string, object>();
            }

            // The key comes from GetNextAvailableKey with base "QuotaRequestResult". The entry
            // records the outcome, the HTTP code, any network error message and the UTC request
            // time.
            string nextKey = context.UserPollState.ClientData.GetNextAvailableKey("QuotaRequestResult");

            context.UserPollState.ClientData[nextKey] = new
            {
                IsQuotaReached = responseQuota.IsQuotaReached,
                StatusCode = responseQuota.HttpCode,
                ErrorMessage = responseQuota.NetworkEx?.Message,
                RequestDateTime = DateTime.UtcNow
            };

            // Only a successful response can block the question. A failed one stores its HTTP code
            // under "QuotaCheck", so a 500 reply records "500", leaves isQuotaReached false and
            // lets the question run.
            if (responseQuota.IsSuccess())
            {
                isQuotaReached = responseQuota.IsQuotaReached;
            }
            else
            {
                if (context.UserPollState.CurrentUserResponse.Metadata == null)
                {
                    context.UserPollState.CurrentUserResponse.Metadata = new Dictionary<string, string>();
                }

                context.UserPollState.CurrentUserResponse.Metadata.AddOrUpdate("QuotaCheck", responseQuota.HttpCode.ToString());
            }

            // Same replacement rule as the cached path: the first NextAction of the first
            // quota-check action, possibly null.
            if (isQuotaReached)
            {
                result.ShouldExecute = false;
                result.ActionToExecute = languageQuestionToExecute.RunQuotaCheckActions[0].NextActions.FirstOrDefault();
            }
        }

        private Dictionary<string, int> LoadDistributionData(QuavivioSurveyContext context)
        {
            // Collects the names of questions whose group is marked for even distribution.
            string[] evenDistributionQuestionNames = (context.Questions.Where(q => q.QuestionGroup.IsEvenDistribution == true).Select(q => q.Name))?.ToArray();

            // No such questions means an empty dictionary and no request.
            if (evenDistributionQuestionNames == null || evenDistributionQuestionNames.Any() == false)
            {
                return new Dictionary<string, int>();
            }

            // Blocks on the request, and falls back to an empty dictionary when the response or
            // its Data is null.
            return new RequestDistributionData(context.Poll.Id, evenDistributionQuestionNames).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider).Result?.Data ?? new Dictionary<string, int>();
        }
    }
}
