/*
 * Records survey activity as text lines in a dictionary keyed by timestamp. Until the survey
 * context carries a user poll state id, events are buffered in this instance; after that they go
 * into the log stored in that state's ClientData under a fixed key. The public event methods each
 * build a small data dictionary and pass it to the context overload of AddEvent, which falls back
 * to the context-free overload when there is no id. Otherwise it finds the stored log, or creates
 * one seeded with the buffer. EndSurvey and StopEventLog reset the buffers after recording. Every
 * method catches exceptions, passes them to RethrowIfDebug and then logs them as errors.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using GarmeRia.Core;
using GarmeRia.Core.Extensions;
using GarmeRia.Quavivio.ObneFen.Common.Client;

namespace GarmeRia.Package.Survey.Services
{
    public class SurveyEventLogger
    {
        /// <summary>
        /// Key under which the log lives in UserPollState.ClientData; GetContextEventLog and
        /// CreateEventLog must read and write the same key.
        /// </summary>
        const string EVENT_LOG_KEY = "SurveyEventLog";
        /// <summary>
        /// Type value passed by every public event method in this class; the method name is carried
        /// in the event value instead.
        /// </summary>
        public const string SURVEY_EVENT = "SurveyAction";

        /// <summary>
        /// List created for the current poll state. The context-free AddEvent writes here only
        /// while _activeUserPollStateId is also set.
        /// </summary>
        IDictionary<DateTime, string> _activeList;
        /// <summary>
        /// Id of the poll state whose log is active. CreateEventLog and GetContextEventLog set it,
        /// and ClearStoredLogs clears it.
        /// </summary>
        string _activeUserPollStateId;
        /// <summary>
        /// Buffer for events recorded before any poll state id is known. It starts null after
        /// construction, and it becomes null again once it has been moved into a stored log.
        /// </summary>
        IDictionary<DateTime, string> _unassignedList;
        public SurveyEventLogger()
        {
        }

        /// <summary>
        /// Drops the link to the current state's list and starts an empty buffer, so later events
        /// without a context id go to a new buffer. Nothing is removed from ClientData.
        /// </summary>
        public void ClearStoredLogs()
        {
            Log.Info("SurveyEventLogger.ClearStoredLogs()");
            try
            {
                _activeUserPollStateId = null;
                _activeList = null;
                _unassignedList = new Dictionary<DateTime, string>();
            }
            catch (Exception ex)
            {
                ex.RethrowIfDebug();
                Log.Error("SurveyEventLogger.ClearStoredLogs()", ex);
            }
        }

        /// <summary>
        /// The end event is added before ClearStoredLogs, so it still lands in the current state's
        /// log before that link is dropped.
        /// </summary>
        public void EndSurvey(QuavivioSurveyContext context)
        {
            Log.Info("SurveyEventLogger.EndSurvey()");
            try
            {
                AddEvent(context, SURVEY_EVENT, "EndSurvey", new Dictionary<string, object> {
                    {"PollPublicName", context?.Poll?.PublicName },
                    {"PollId", context?.Poll?.Id },
                    {"PollVersion", context?.Poll?.Version },
                    {"PollQuestionsVersion", context?.Poll?.QuestionsVersion }
                });
                ClearStoredLogs();
            }
            catch (Exception ex)
            {
                ex.RethrowIfDebug();
                Log.Error("SurveyEventLogger.EndSurvey()", ex);
            }
        }

        /// <summary>
        /// If the context has no poll state id yet, this event goes to the buffer. It moves into
        /// the state's log when CreateEventLog first runs for that state.
        /// </summary>
        public void StartSurvey(QuavivioSurveyContext context)
        {
            Log.Info("SurveyEventLogger.StartSurvey()");
            try
            {
                AddEvent(context, SURVEY_EVENT, "SurveyStart", new Dictionary<string, object> { 
                    {"PollPublicName", context?.Poll?.PublicName },
                    {"PollId", context?.Poll?.Id },
                    {"PollVersion", context?.Poll?.Version },
                    {"PollQuestionsVersion", context?.Poll?.QuestionsVersion }
                });
            }
            catch (Exception ex)
            {
                ex.RethrowIfDebug();
                Log.Error("SurveyEventLogger.StartSurvey()", ex);
            }
        }

        public void ResumeSurvey(QuavivioSurveyContext context)
        {
            Log.Info("SurveyEventLogger.ResumeSurvey()");
            try
            {
                AddEvent(context, SURVEY_EVENT, "ResumeSurvey", new Dictionary<string, object> { 
                    {"PollPublicName", context?.Poll?.PublicName },
                    {"PollId", context?.Poll?.Id },
                    {"PollVersion", context?.Poll?.Version },
                    {"PollQuestionsVersion", context?.Poll?.QuestionsVersion }
                });
            }
            catch (Exception ex)
            {
                ex.RethrowIfDebug();
                Log.Error("SurveyEventLogger.ResumeSurvey()", ex);
            }
        }

        /// <summary>
        /// Question details come from the outbound message, not the context. With a null message
        /// the values are null, and they print as nothing after the key, for example "QName:".
        /// </summary>
        public void LoadQuestion(QuavivioSurveyContext context, OutboundQuaviVioMessage message)
        {
            Log.Info("SurveyEventLogger.LoadQuestion()");
            try
            {
                //Loading Question: X
                AddEvent(context, SURVEY_EVENT, "LoadQuestion", new Dictionary<string, object> {
                    { "QName", message?.QuestionName},
                    { "QType", message?.QuestionType},
                    { "QInstanceID", message?.PollQuestionInstanceId}
                });
            }
            catch (Exception ex)
            {
                ex.RethrowIfDebug();
                Log.Error("SurveyEventLogger.LoadQuestion()", ex);
            }
        }

        public void AnswerQuestion(QuavivioSurveyContext context, OutboundQuaviVioMessage message, string answer)
        {
            Log.Info("SurveyEventLogger.AnswerQuestion()");
            try
            {
                //Answering Question: X
                AddEvent(context, SURVEY_EVENT, "AnswerQuestion", new Dictionary<string, object>
                {
                    {"Answer", answer },
                    {"QName", message?.QuestionName},
                    {"QType", message?.QuestionType },
                    {"QInstanceID", message?.PollQuestionInstanceId }
                });
            }
            catch (Exception ex)
            {
                ex.RethrowIfDebug();
                Log.Error("SurveyEventLogger.AnswerQuestion()", ex);
            }
        }

        /// <summary>
        /// Reads From from the state's Language at call time, so it records whatever language the
        /// state still holds when this runs.
        /// </summary>
        public void ChangeLanguage(QuavivioSurveyContext context, string culture)
        {
            Log.Info("SurveyEventLogger.ChangeLanguage()");
            try
            {

                // Question details come from the state's current response, not from a message as
                // in LoadQuestion.
                var q = context?.UserPollState?.CurrentUserResponse;
                AddEvent(context, SURVEY_EVENT, "ChangeLanguage", new Dictionary<string, object>
                {
                    { "QName", q?.QuestionName },
                    { "QType", q?.QuestionType },
                    { "QID", q?.QuestionId },
                    { "QInstanceID", q?.PollQuestionInstanceId },
                    {"From", context?.UserPollState?.Language },
                    {"To", culture }
                });
            }
            catch (Exception ex)
            {
                ex.RethrowIfDebug();
                Log.Error("SurveyEventLogger.ChangeLanguage()", ex);
            }
        }

        public void LoadPrevious(QuavivioSurveyContext context)
        {
            Log.Info("SurveyEventLogger.LoadPrevious()");
            try
            {
                var q = context?.UserPollState?.CurrentUserResponse;
                //Loading Previous Question: X
                AddEvent(context, SURVEY_EVENT, "Previous", new Dictionary<string, object> {
                    { "QName", q?.QuestionName },
                    { "QType", q?.QuestionType },
                    { "QID", q?.QuestionId },
                    { "QInstanceID", q?.PollQuestionInstanceId }
                });
            }
            catch (Exception ex)
            {
                ex.RethrowIfDebug();
                Log.Error("SurveyEventLogger.LoadPrevious()", ex);
            }
        }

        /// <summary>
        /// Same as EndSurvey except for the value "SurveyStop" and the missing PollPublicName
        /// entry.
        /// </summary>
        public void StopEventLog(QuavivioSurveyContext context)
        {
            Log.Info("SurveyEventLogger.StopEventLog()");
            try
            {
                AddEvent(context,SURVEY_EVENT, "SurveyStop", new Dictionary<string, object> { 
                    {"PollId", context?.Poll?.Id },
                    {"PollVersion", context?.Poll?.Version },
                    {"PollQuestionsVersion", context?.Poll?.QuestionsVersion }
                });
                ClearStoredLogs();
            }
            catch (Exception ex)
            {
                ex.RethrowIfDebug();
                Log.Error("SurveyEventLogger.StopEventLog()", ex);
            }
        }

        /// <summary>
        /// Context-free path; the timestamp defaults to DateTime.UtcNow. The event goes to
        /// _activeList only when both the id and the list are set; otherwise it goes to the buffer,
        /// which is created here if it is null, as it is after construction.
        /// </summary>
        public void AddEvent(string type, string value, IDictionary<string, object> extraData = null, DateTime? atTime = null, string logDisplay = null)
        {
            Log.Info("SurveyEventLogger.AddEvent(" + type + ", " + value + ")");
            try
            {
                var surveyEvent = new SurveyEvent
                {
                    TimeStamp = atTime == null ? DateTime.UtcNow : atTime.Value,
                    Type = type,
                    Value = value,
                    Data = extraData,
                    LogDisplay = logDisplay

                };
                if (!string.IsNullOrEmpty(_activeUserPollStateId) && _activeList != null)
                {
                    //if we have already assigned an id then use that list
                    AddEvent(ref _activeList, surveyEvent);
                }
                else
                {
                    if (_unassignedList == null)
                    {
                        _unassignedList = new Dictionary<DateTime, string>();
                    }
                    AddEvent(ref _unassignedList, surveyEvent);
                }


            }
            catch (Exception ex)
            {
                ex.RethrowIfDebug();
                Log.Error("SurveyEventLogger.AddEvent(" + type + ", " + value + ")", ex);
            }
        }

        /// <summary>
        /// Context path. Events go into the dictionary returned by GetContextEventLog or
        /// CreateEventLog, which is the object stored in ClientData, and not necessarily
        /// _activeList.
        /// </summary>
        public void AddEvent(QuavivioSurveyContext context, string type, string value, IDictionary<string, object> extraData = null, DateTime? atTime = null, string logDisplay = null)
        {
            try
            {
                var userPollStateId = context?.UserPollState?.Id;
                // No state id yet, so the event goes down the buffering path instead.
                if (string.IsNullOrEmpty(userPollStateId))
                {
                    AddEvent(type, value, extraData, atTime, logDisplay);
                    return;
                }
                Log.Info("SurveyEventLogger.AddEvent(" + type + ", " + value + ")");
                var eventLog = GetContextEventLog(context);
                // Null means nothing usable was stored: ClientData is null, the key is absent, or
                // the stored value had an unexpected type.
                if (eventLog == null)
                {
                    eventLog = CreateEventLog(context);
                }

                AddEvent(ref eventLog,
                    new SurveyEvent
                    {
                        TimeStamp = atTime == null ? DateTime.UtcNow : atTime.Value,
                        Type = type,
                        Value = value,
                        Data = extraData,
                        LogDisplay = logDisplay
                    }
                );
            }
            catch (Exception ex)
            {
                ex.RethrowIfDebug();
                Log.Error("SurveyEventLogger.AddEvent(context)", ex);
            }
        }

        /// <summary>
        /// Add the event to the context indicate.
        /// </summary>
        void AddEvent(ref IDictionary<DateTime, string> dict, SurveyEvent surveyEvent)
        {
            // Flattens the event to "Type:Value" plus either LogDisplay or the data pairs. For
            // example, type SurveyAction, value LoadQuestion and data QName=Q1, QType=Text gives
            // "SurveyAction:LoadQuestion QName:Q1 QType:Text".
            string record = surveyEvent?.Type + ":" + surveyEvent?.Value;
            // A non-blank LogDisplay takes precedence, and Data is then left out of the record.
            if (!string.IsNullOrWhiteSpace(surveyEvent.LogDisplay))
            {
                record += " " + surveyEvent.LogDisplay;
            }
            else if (surveyEvent.Data != null)
            {
                string data = "";
                // Pairs are written in the dictionary's key order, each with a leading space.
                foreach (var key in surveyEvent.Data.Keys)
                {
                    data += $" {key}:{surveyEvent.Data[key]}";
                }
                record += data;
            }
            // Events with the same timestamp share one entry, joined by a newline, so they are
            // kept rather than overwritten. This can happen with back-to-back UtcNow calls or a
            // repeated atTime.
            if (!dict.ContainsKey(surveyEvent.TimeStamp))
                dict.Add(surveyEvent.TimeStamp, record);
            else
                dict[surveyEvent.TimeStamp] += "\n" + record;
        }

        /// <summary>
        /// Creates the event data.
        /// </summary>
        IDictionary<DateTime, string> CreateEventLog(QuavivioSurveyContext context)
        {
            Log.Info("private SurveyEventLogger.CreateEventLog()");
            try
            {
                // The id is taken as active before ClientData is touched, so it is set even if the
                // later steps throw.
                var userPollStateId = context?.UserPollState?.Id;
                //assigned id have changed, so reset list
                _activeUserPollStateId = userPollStateId;
                // Moves the buffer object itself into ClientData, so pre-id events become the
                // start of this state's log. Setting the buffer to null stops them from being
                // moved a second time.
                if (_unassignedList != null)
                {
                    context.UserPollState.ClientData[EVENT_LOG_KEY] = _unassignedList;
                    _unassignedList = null;
                }
                else
                {
                    // No buffered events, so the state starts with an empty log. This also
                    // replaces any stored value that GetContextEventLog could not read.
                    context.UserPollState.ClientData[EVENT_LOG_KEY] = new Dictionary<DateTime, string>();
                }
                // Read back from ClientData, so _activeList is the same object that is stored.
                _activeList = ((IDictionary<DateTime, string>)context.UserPollState.ClientData[EVENT_LOG_KEY]);
            }
            catch (Exception ex)
            {
                ex.RethrowIfDebug();
                Log.Error("private SurveyEventLogger.CreateEventLog()", ex);
            }
            // If an earlier step threw, this returns whatever _activeList held before the call.
            return _activeList;
        }

        /// <summary>
        /// Gets the event log stored in the context, if there is one.
        /// </summary>
        IDictionary<DateTime, string> GetContextEventLog(QuavivioSurveyContext context)
        {
            // Returns the stored log, rebuilding it when it comes back as a JObject. It also
            // adopts the state id when a stored log already exists while events are still
            // buffered.
            Log.Info("private SurveyEventLogger.GetContextEventLog()");
            IDictionary<DateTime, string> eventLog = null;

            try
            {
                //load the active log, we to do this because the SurveyEvents is converted to JObject instead of
                //better datastructure
                if (context?.UserPollState?.ClientData != null)
                {
                    if (context.UserPollState.ClientData.ContainsKey(EVENT_LOG_KEY))
                    {
                        var ing = context.UserPollState.ClientData[EVENT_LOG_KEY];
                        // Stored client data can come back as a JObject instead of the dictionary
                        // that was put in, so that case is rebuilt into a fresh Dictionary keyed
                        // by parsed timestamps. The rebuilt copy is written back to
                        // ClientData, so events added to it are stored with the state.
                        var jobject = ing as JObject;
                        if (jobject != null)
                        {
                            //JObject is a weird thing
                            IDictionary<DateTime, string> newEventLog = new Dictionary<DateTime, string>();
                            // Each property name is parsed back into a DateTime key. Names that do
                            // not parse are dropped, and the value token's text becomes the
                            // record.
                            foreach (var item in jobject.Properties())
                            {
                                if (DateTime.TryParse(item.Name, out DateTime d))
                                {
                                    string values = item.Value.ToString();
                                    // Indexer assignment, so if two names parse to the same
                                    // DateTime, the later one wins instead of throwing.
                                    newEventLog[d] = values;
                                }
                            }

                            eventLog = newEventLog;
                            // Written back so that later calls find the typed dictionary and skip
                            // the rebuild.
                            context.UserPollState.ClientData[EVENT_LOG_KEY] = newEventLog;

                        }
                        else
                        {
                            eventLog = ing as IDictionary<DateTime, string>;

                            if (eventLog == null)
                            {
                                // The stored value is left as is and null is returned, so the
                                // caller creates a new log that overwrites it.
                                Log.Error("Unexpected datatype for list of " + ing.GetType().Name);
                            }
                        }
                    }
                    //fix in opinionated way since we have our data.
                    if (eventLog != null && _unassignedList != null)
                    {
                        _activeUserPollStateId = context?.UserPollState?.Id;
                        _unassignedList = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.RethrowIfDebug();
                Log.Error("private SurveyEventLogger.GetContextEventLog()", ex);
            }
            return eventLog;
        }
    }

    /// <summary>
    /// Carrier for a single event. Private AddEvent builds it and turns it into a string, and only
    /// that string is stored.
    /// </summary>
    class SurveyEvent
    {
        public DateTime TimeStamp { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
        public string LogDisplay { get; set; }
        public IDictionary<string, object> Data { get; set; }
    }
}
