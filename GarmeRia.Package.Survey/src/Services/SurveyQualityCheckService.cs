/*
 * Runs periodic interview quality checks during a survey and records the outcome of each run in
 * the user's poll state. ShouldRunQualityChecks decides whether progress has reached the next
 * 25-point checkpoint. If so, CreateSurveyQualityCheckState checks the answers given since the
 * previous run for answer time, straight-lining and answer alterations, and builds a translated
 * warning if any check fails. Every run's state is appended to a list stored under the
 * "QualityCheckStates" key in ClientData, and later runs read that list back. Response time
 * statistics come from a REST request and are cached as a JSON file for seven days.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarmeRia.Core;
using GarmeRia.FileSystem.Common;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.Common.Services;
using GarmeRia.Package.Survey.Extensions;
using GarmeRia.Package.Survey.Network;
using GarmeRia.Package.Translator;
using Newtonsoft.Json;

namespace GarmeRia.Package.Survey.Services
{
    /// <summary>
    /// Needs a rest service, network settings and file system, each checked for null in the
    /// constructor; none of its methods keep state between calls apart from the ClientData list and
    /// the cache files.
    /// </summary>
    public class SurveyQualityCheckService
    {
        /// <summary>
        /// Step between progress checkpoints, so checks fall due at 25, 50, 75 and so on.
        /// </summary>
        private const double PERCENTILE_CHECKS = 25;

        private readonly IFileSystemMobile _fileSystem;

        private readonly IRestService _restService;

        private readonly INetworkSettings _networkSettings;

        public SurveyQualityCheckService(IRestService restService, INetworkSettings networkSettings, IFileSystemMobile fileSystem)
        {
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _restService = restService ?? throw new ArgumentNullException(nameof(restService));
            _networkSettings = networkSettings ?? throw new ArgumentNullException(nameof(networkSettings));
        }

        public bool ShouldRunQualityChecks(QuavivioSurveyContext context, OutboundQuaviVioMessage outMsg)
        {
            Log.Info($"Entering {nameof(ShouldRunQualityChecks)}");

            // No check can run when none of the four checks is enabled, so the progress
            // calculation is skipped.
            if(!context.Poll.IsEnableQualityCheckPeriod() &&
              !context.Poll.IsMinLOICheckEnabled() &&
              !context.Poll.IsMaxLOICheckEnabled() &&
              !context.Poll.IsStraightLiningEnabled(context.Questions))
            {
                Log.Info($"{nameof(ShouldRunQualityChecks)}:{false}, QC not enabled");
                return false;
            }

            var progress = outMsg.GetProgress();
            // Checks stop at 90% or more progress, so the 90 cut-off, not the 100 checkpoint, ends
            // the schedule.
            if(progress >= 90d)
            {
                Log.Info($"{nameof(ShouldRunQualityChecks)}:{false}, Progress {progress}, Should not QC check past 90% progress");
                return false;
            }
            var surveyQualityCheckStates = context.GetSurveyQualityCheckStates();
            var lastQualityCheck = surveyQualityCheckStates?.LastOrDefault();

            // The next checkpoint is the first multiple of 25 above the last recorded run's
            // progress, or 25 if there was no run; for example, a last run at 30 gives 50, so
            // progress 48 returns false and 52 returns true.
            var nextPercentile = PERCENTILE_CHECKS;
            if(lastQualityCheck != null)
            {
                while(nextPercentile <= lastQualityCheck.Progress)
                {
                    nextPercentile += PERCENTILE_CHECKS;
                }
            }

            var shouldCheck = progress >= nextPercentile;
            Log.Info($"{nameof(ShouldRunQualityChecks)}:{shouldCheck}, Progress {progress}, nextCheck: {nextPercentile}");
            return shouldCheck;
        }

        /// <summary>
        /// Returns null and records nothing when the answer range is too small; otherwise it
        /// appends the new state to the stored list and returns it, whether or not the checks
        /// failed.
        /// </summary>
        public async Task<SurveyQualityCheckState> CreateSurveyQualityCheckState(QuavivioSurveyContext context, OutboundQuaviVioMessage outMsg)
        {
            Log.Info($"Entering {nameof(CreateSurveyQualityCheckState)}");
            var qualityCheckStates = context.GetSurveyQualityCheckStates();
            var lastQc = qualityCheckStates.LastOrDefault();

            // Each run starts where the previous run ended, so runs cover the answers in order
            // without starting over.
            var startIndex = lastQc?.EndAnswerIndex ?? 0;
            var endIndex = context.UserPollState.ActiveResponses.Count() - 1;

            Log.Info($"{nameof(CreateSurveyQualityCheckState)} startIndex {startIndex}, endIndex: {endIndex}");
            // With 12 active answers and a previous end index of 4, endIndex is 11 and the gap of
            // 7 lets the checks run; a gap under 5 returns null.
            if((endIndex - startIndex) < 5)
            {
                Log.Info($"{nameof(CreateSurveyQualityCheckState)} {endIndex - startIndex} is too small a range for QC warning..");
                return null;
            }

            var loiCheck = await RunLOICheck(context, startIndex, endIndex);

            var isStraightLining = await IsStraightLining(context, startIndex, endIndex);

            var isTooMuchAnswerAlteration = await IsTooMuchAnswerAlteration(context, startIndex, endIndex);

            var surveyState = new SurveyQualityCheckState
            {
                Progress = outMsg.GetProgress(),
                StartAnswerIndex = startIndex,
                EndAnswerIndex = endIndex,
                WarningTitle = Translate.GetTranslation("survey.warning_quality_check_title", "Quality issues detected", null, true),
                QualityCheckFailed = loiCheck.IsFailedMinLOI || loiCheck.IsFailedMaxLOI || isStraightLining || isTooMuchAnswerAlteration
            };

            if(surveyState.QualityCheckFailed)
            {
                // Counts failed runs already stored, before this one is added: the first failure
                // gives 0, the second 1 and the third 2, which also picks the translation key
                // suffix and adds "STILL" only from the third failure on.
                var warningCount = WarningCount(context);
                var warningMessage = Translate.GetTranslation("survey.warning_quality_check_message" + warningCount,
                                                                $"We've {(warningCount > 1 ? "STILL " : " ")}detected some quality issues in this interview. "
                                                              + "These could result in the results being rejected.", null, true);
                // Each failed check appends its own HTML line to the message, in the fixed order
                // min LOI, max LOI, straight-lining, alteration.
                if(loiCheck.IsFailedMinLOI)
                {
                    warningMessage += $"\n\t<br> -" + Translate.GetTranslation("survey.warning_quality_check_message_minloi", "<b>MIN LOI FAILED:</b> You could be rushing through the questions too fast. Please take time to prob", null, true);
                }
        
                if(loiCheck.IsFailedMaxLOI)
                {
                    warningMessage += $"\n\t<br> -"+Translate.GetTranslation("survey.warning_quality_check_message_maxloi", "<b>MAX LOI FAILED:</b> You could be taking too long on some questions.", null, true);
                }
                if(isStraightLining)
                {
                    warningMessage += $"\n\t<br> -"+Translate.GetTranslation("survey.warning_quality_check_message_straighlining", "<b>STRAIGHT LINING:</b> Respondent seems to be giving similar answeres to questions.", null, true);
                }
        
                if(isTooMuchAnswerAlteration)
                {
                    warningMessage += $"\n\t<br> -"+Translate.GetTranslation("survey.warning_quality_check_message_answeralteration", "<b>TOO MANY ANSWER ALTERATIONS:</b>Going back to change responses too much!", null, true);
                }
          
                surveyState.WarningMessage = warningMessage;
            }
            else 
            {
                Log.Info($"{nameof(CreateSurveyQualityCheckState)} All Quality checks passed startIndex {startIndex}, endIndex: {endIndex}..");
            }

            // The list came from GetSurveyQualityCheckStates, so it is also written back to
            // ClientData, where the next ShouldRunQualityChecks and CreateSurveyQualityCheckState
            // calls read it.
            qualityCheckStates.Add(surveyState);
            context.UserPollState.ClientData["QualityCheckStates"] = qualityCheckStates;
            return surveyState;
        }

        /// <summary>
        /// Reads the stored list directly, and any value that is not a List of states counts as
        /// zero failures.
        /// </summary>
        private int WarningCount(QuavivioSurveyContext context)
        {
            var qualityCheckStates = new List<SurveyQualityCheckState>();
            if (context.UserPollState.ClientData?.TryGetValue("QualityCheckStates", out var validationMessage)==true)
            {
                qualityCheckStates = validationMessage as List<SurveyQualityCheckState>  ?? new List<SurveyQualityCheckState>();
            }

            if (qualityCheckStates == null) return 0;
            return qualityCheckStates.Count(x=>x.QualityCheckFailed);
        }

        /// <summary>
        /// Compares the time spent on answers in the range with expected minimum and maximum times
        /// summed from the server statistics; a limit left at 0 means that check does not apply.
        /// </summary>
        private async Task<LOICheckResponse> RunLOICheck(QuavivioSurveyContext context, int startIndex, int endIndex)
        {
            // Skip and Take cover indices startIndex up to endIndex minus one; ResponseTime adds
            // the time recorded for deleted answers as well.
            var responses = context.UserPollState.ActiveResponses.Skip(startIndex).Take(endIndex - startIndex).ToList();
            var res = new LOICheckResponse
            {
                ResponseTime = responses.Sum(r => r.DeletedResponseTime + r.TotalResponseTime),
                MinLOIResponseTime = 0,
                MaxLOIResponseTime = 0
            };

            if (!responses.Any())
            {
                return res;
            }

            var isMinLOIEnabled = context.Poll.IsMinLOICheckEnabled();
            var isMaxLOIEnabled = context.Poll.IsMaxLOICheckEnabled();

            if(!isMinLOIEnabled && !isMaxLOIEnabled)
            {
                Log.Info($"{nameof(RunLOICheck)} LOI check failed!");
                return res;
            }

            // With no statistics, either from the cache or from the server, both limits stay 0 and
            // neither LOI check can fail.
            var survey = await GetUserResponseTimeStats(context.Poll.TaskType);
            if (survey?.Any() != true) return res;

            // Falls back to the poll's default language when the user's language is empty.
            var language = string.IsNullOrEmpty(context.UserPollState?.Language) ? context.Poll.DefaultLanguage : context.UserPollState?.Language;
            foreach (var response in responses)
            {

                UserResponseTimeStatsItem[] responseTimes = survey.Where(x => x.Language == language 
                                                                        && x.QuestionType == response.QuestionType 
                                                                    ).ToArray();
                // Statistics in the user's language are preferred; when there are none for that
                // question type, rows of any language are used.
                if (responseTimes?.Any()!=true)
                {
                    responseTimes = survey.Where(x=>x.QuestionType == response.QuestionType).ToArray();
                }

                if (responseTimes?.Any()==true)
                {
                    var total = responseTimes.Sum(m => m.ResponseCount);

                    if (isMinLOIEnabled)
                    {
                        // Each answer adds a count-weighted mean, for example rows with a minimum
                        // of 10 over 3 answers and 20 over 1 give (30 + 20) / 4 = 12.5.
                        res.MinLOIResponseTime += responseTimes.Sum(m => m.MinLOIResponseTime * m.ResponseCount) / total;
                    }

                    if(isMaxLOIEnabled)
                    {
                        res.MaxLOIResponseTime += responseTimes.Sum(m => m.MaxLOIResponseTime * m.ResponseCount) / total;
                    }
                }
            }

            Log.Info($"{nameof(RunLOICheck)} [{res.MinLOIResponseTime} - {res.MaxLOIResponseTime}], ResponseTime:{res.ResponseTime}, IsFailedMinLOI:{res.IsFailedMinLOI}, IsFailedMaxLOI:{res.IsFailedMaxLOI}");
            return res;
        }

        /// <summary>
        /// Groups answers by the question relationship of their question and flags the range when
        /// any related group of two or more answers has one distinct trimmed answer text, for
        /// example "4", "4 " and "4".
        /// </summary>
        private async Task<bool> IsStraightLining(QuavivioSurveyContext context, int startIndex, int endIndex)
        {

            if(!context.Poll.IsStraightLiningEnabled(context.Questions))
            {
                Log.Info($"{nameof(IsStraightLining)} no QuestionRelationships to check. {startIndex}, endIndex: {endIndex}..");
                return false;
            }
            var responses = context.UserPollState.ActiveResponses.Skip(startIndex).Take(endIndex - startIndex).ToList();
            // Answers whose question is not found or has no relationship id get a null key, and
            // those groups are skipped below.
            var relationships = responses.GroupBy(x => context.Questions.FirstOrDefault(q => q.PollQuestionInstanceId == x.PollQuestionInstanceId)?.QuestionRelationshipId);
    

            Log.Info($"{nameof(IsStraightLining)} {relationships.Count()} QuestionRelationships to check. {startIndex}, endIndex: {endIndex}..");
            foreach (var qr in relationships.Where(g => g.Key.HasValue))
            {
              // The first matching group ends the check.
              if (qr.Select(r => r.AnswerText?.Trim()).Distinct().ToList().Count() == 1 && qr.Count()>1)
                {
                    return true;
                }  
            }

            return false;
        }

        /// <summary>
        /// For each answer, it counts deleted answers for the same question instance, loop and
        /// answer loop, and separately those whose text differs from the current answer.
        /// </summary>
        private async Task<bool> IsTooMuchAnswerAlteration(QuavivioSurveyContext context, int startIndex, int endIndex)
        {
            var responses = context.UserPollState.ActiveResponses.Skip(startIndex).Take(endIndex - startIndex).ToList();
            var deleted = new int[responses.Count()];
            var changed = new int[responses.Count()];
            for (var i = 0; i < responses.Count(); i++)
            {
                var response = responses[i];
                var deletedForResponse = context.UserPollState.DeletedResponses.Where(r => r.PollQuestionInstanceId == response.PollQuestionInstanceId
                                                                               && r.LoopId == response.LoopId
                                                                               && r.AnswerLoopId == response.AnswerLoopId
                                                                          ).ToList();

                 var changedDeleated = deletedForResponse.Where(r=>r.AnswerText != response.AnswerText).ToList();
                 deleted[i] = deletedForResponse.Count; 
                changed[i] = changedDeleated.Count; 
            }

            // Only the number of answers with at least one deletion or change counts, not how many
            // times each was altered.
            var deletedCount = deleted.Count(x => x>0);
            var changedCount = changed.Count(x => x>0);
            Log.Info($"{nameof(IsTooMuchAnswerAlteration)} {responses.Count()} responses {deletedCount} deletions, {changedCount} changes..");

            // With 10 answers, 4 with deletions exceeds 3 (30%) and 2 with changed text exceeds 1
            // (10%), and either one returns true.
            if (deletedCount> 0.3 * responses.Count())
            {
                return true;
            }

            if (changedCount> 0.1 * responses.Count())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A recent cache file is used first; otherwise the server is asked, and its list is cached
        /// only on success, but returned either way.
        /// </summary>
        private async Task<IList<UserResponseTimeStatsItem>> GetUserResponseTimeStats(string taskType)
        {
            var cached = GetCachedUserResponseTimeStats(taskType);
            if (cached!=null)
            {
                return cached;
            }
            var resp = await new RequestUserResponseTimeStats(taskType).DoRequestAsync(_restService, _networkSettings.ApiEndpoint, _networkSettings.AuthProvider);
            if(resp.IsSuccess()) 
            {
                SetCachedUserResponseTimeStats(resp.List, taskType);
            }
            return resp.List;
        }
    
        /// <summary>
        /// A null list leaves any existing cache file in place.
        /// </summary>
        private void SetCachedUserResponseTimeStats(IList<UserResponseTimeStatsItem> list, string taskType)
        {
            if (list ==null)
            {
                return;
            }

            // The cache path depends only on the task type, so all polls of one task type share a
            // file.
            var file = new FileInfo(Path.Combine(_fileSystem.GetAppDirectory(), "LOIStats", $"{taskType}-UserResponseTime.json"));
            if (file.Directory.Exists==false)
            {
                file.Directory.Create();
            }

            // The old file is deleted before writing, so the write time is renewed and the
            // seven-day window starts again.
            if (file.Exists)
            {
                file.Delete();
            }

            File.WriteAllText(file.FullName, JsonConvert.SerializeObject(list));

        }

        private IList<UserResponseTimeStatsItem> GetCachedUserResponseTimeStats(string taskType)
        {
            var file = new FileInfo(Path.Combine(_fileSystem.GetAppDirectory(), "LOIStats", $"{taskType}-UserResponseTime.json"));
            
            // Files last written within the past seven days are read; an older file counts as a
            // miss.
            if (file.Exists && (file.LastWriteTimeUtc > DateTime.UtcNow.AddDays(-7)))
            {
                try
                {
                    return JsonConvert.DeserializeObject<IList<UserResponseTimeStatsItem>>(File.ReadAllText(file.FullName));
                }
                catch(Exception e)
                {
                    // An unreadable file is logged and treated as a miss, so statistics are
                    // requested again.
                    Log.Error("Error while reading GetCachedUserResponseTimeStats ", e);
                }
           }

            return null;
        }
    }

    public class LOICheckResponse
    {
        /// <summary>
        /// A minimum limit of 0 means no limit, so only a positive limit can fail.
        /// </summary>
        public bool IsFailedMinLOI => MinLOIResponseTime > 0 && ResponseTime < MinLOIResponseTime;

        public bool IsFailedMaxLOI => MaxLOIResponseTime > 0 && ResponseTime > MaxLOIResponseTime;

        public double ResponseTime { get; set; }

        public double MinLOIResponseTime { get; set; }

        public double MaxLOIResponseTime { get; set; }
    }

    /// <summary>
    /// One state per quality-check run, stored in order in ClientData under "QualityCheckStates".
    /// </summary>
    public class SurveyQualityCheckState
    {
        /// <summary>
        /// Progress at the time of the run, which ShouldRunQualityChecks uses to find the next
        /// checkpoint.
        /// </summary>
        public double Progress { get; set; }

        public bool QualityCheckFailed { get; set; }

        public string WarningMessage { get; set; }

        public string WarningTitle { get; set; }

        /// <summary>
        /// Used as the start index for the next run.
        /// </summary>
        public int EndAnswerIndex { get; internal set; }

        public int StartAnswerIndex { get; internal set; }
    }

    public static class SurveyQualityCheckExtenssions
    {
        /// <summary>
        /// Turns whatever is stored under "QualityCheckStates" into a List and stores it back, so
        /// callers that add to the returned list also change the stored one.
        /// </summary>
        public static List<SurveyQualityCheckState> GetSurveyQualityCheckStates(this QuavivioSurveyContext context)
        {
            var qualityCheckStates = new List<SurveyQualityCheckState>();
            if (context.UserPollState.ClientData?.TryGetValue("QualityCheckStates", out var validationMessage)==true)
            {
                switch(validationMessage)
                {
                    case List<SurveyQualityCheckState> states:
                        qualityCheckStates = states;
                        break;
                    case IEnumerable<SurveyQualityCheckState> states:
                        qualityCheckStates = states.ToList();
                        break;
                    // A JArray is handled because the value may have been read back as JSON; any
                    // other type, or a missing key, gives an empty list.
                    case Newtonsoft.Json.Linq.JArray array:
                        qualityCheckStates = array.ToObject<List<SurveyQualityCheckState>>();
                        break;
                }
            }

            context.UserPollState.ClientData["QualityCheckStates"] = qualityCheckStates;
            return qualityCheckStates;
        }

        public static double GetProgress(this OutboundQuaviVioMessage outMsg)
        {
            // Missing metadata or text that cannot be parsed gives 0 progress; for example, "45.5"
            // returns 45.5.
            var progress = "0";
            outMsg.Message?.MetaData.TryGetValue("Progress", out progress);
            double.TryParse(progress, out var doubleProgress);
            return doubleProgress;
        }
    }
}
