/*
 * Computes a respondent's survey progress percentage and fills placeholders in outgoing text.
 * GetProgress weighs each question with GetQuestionResponseCount, which starts from one and
 * multiplies in loop, Maxdiff and Conjoint set counts. It then sets the distinct answered
 * responses against the weight of the current and later questions, and writes both figures into
 * the outbound message's metadata. UpdateText works in passes: fixed #...# tokens, then
 * demographic text, then the remaining #name# tags from responses or path expressions, then
 * {field} tags from demographic answers and last {name} tags from answer text.
 */
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Match = System.Text.RegularExpressions.Match;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    public partial class QuavivioProcessorActionExecuter : IQuavivioProcessorActionExecuter
    {
        /// <summary>
        /// Returns a percentage capped at 100. Without a message, or with no positive
        /// PollQuestionInstanceId, completed stays 0 and the denominator is the plain question
        /// count, so the result is 0.
        /// </summary>
        private double GetProgress(QuavivioSurveyContext context, OutboundQuaviVioMessage message)
        {
            List<QuestionModel> allPollQuestions = context.Questions;
            double estimatedCompletedResponses = 0;
            // This plain count is only the fallback denominator. When a current question id is
            // given, the denominator is rebuilt from weighted counts further down.
            double totalEstimatedResponses = allPollQuestions.Count;
            if (message != null && message.PollQuestionInstanceId > 0)
            {
                var question = allPollQuestions.FirstOrDefault(x => x.PollQuestionInstanceId == message.PollQuestionInstanceId);
                // Responses in the Unmatched or Open state are not counted as answered.
                var userAnsweredQuestions = context.UserPollState.ActiveResponses.Where(x => x.State != "Unmatched" && x.State != "Open").ToList();
                // ToDictionary throws if two questions share a PollQuestionInstanceId.
                var questionResponseCounts = allPollQuestions.ToDictionary(qpi => qpi.PollQuestionInstanceId, qpi => GetQuestionResponseCount(context, qpi));
                // Responses are counted once per question, name and loop. Repeated answers to the
                // same question in the same loop iteration therefore add only one.
                estimatedCompletedResponses = userAnsweredQuestions.DistinctBy(r => $"{r.PollQuestionInstanceId}:{r.QuestionName}-{r.LoopId}")
                    .Count();

                // Sums the weights of the current question and every question ordered after it,
                // which is the work still ahead. If the current id matches no question, every
                // question is summed. Example: ten questions of weight 1, current Order 4 (orders
                // 1 to 10), three distinct answers: this gives 7, the total is 3+7=10, and
                // progress is 30.
                var answeredPolls = allPollQuestions.Where(q => question == null || !(q.Order < question.Order)).Select(q => questionResponseCounts[q.PollQuestionInstanceId]).Sum();
                // Applies only when the current question sits in a randomised or anchored group,
                // where Order alone cannot show which questions were already seen.
                if (question?.QuestionGroup?.IsRandomQuestions == true || question?.QuestionGroup?.IsAnchored == true)
                {
                    var questionGroups = allPollQuestions.ToDictionary(q => q.PollQuestionInstanceId, q => q.QuestionGroup);
                    var groups = allPollQuestions.GroupBy(pqi => pqi.QuestionGroup.Id).ToDictionary(g => g.Key, g => g.ToList());
                    var displayedModules = new Dictionary<long, int>();
                    var handledQIds = new HashSet<long>();
                    var handledComboQuestions = 0.0;

                    foreach (var userResponse in userAnsweredQuestions)
                    {
                        if (!questionGroups.ContainsKey(userResponse.PollQuestionInstanceId)) continue;

                        // question is non-null here, because the branch condition needed its
                        // QuestionGroup.
                        if (questionGroups[userResponse.PollQuestionInstanceId].Id == question.QuestionGroup.Id)
                        {
                            // Currently handled group
                            if (handledQIds.Add(userResponse.PollQuestionInstanceId))
                            {
                                var qId = allPollQuestions.FirstOrDefault(q => q.PollQuestionInstanceId == userResponse.PollQuestionInstanceId).PollQuestionInstanceId;
                                // handledQIds ensures each question in the current group adds its
                                // weight only once, however many responses it has.
                                handledComboQuestions += questionResponseCounts[qId];
                            }
                        }
                        else
                        {
                            // Different group. Just make sure the progress for that question group is done
                            var group = questionGroups[userResponse.PollQuestionInstanceId];
                            if (!displayedModules.ContainsKey(group.Id))
                            {
                                // Any answer in another group counts that whole group as done. The
                                // group's full weight is added once, on first sight.
                                displayedModules.Add(group.Id, groups[group.Id].Select(q => questionResponseCounts[q.PollQuestionInstanceId]).Sum());
                            }
                        }
                    }
                    estimatedCompletedResponses += handledComboQuestions;
                    estimatedCompletedResponses += displayedModules.Sum(answeredModule => answeredModule.Value);
                }
                // The denominator becomes done plus remaining, so it can differ from the question
                // count when weights or group bonuses apply.
                totalEstimatedResponses = estimatedCompletedResponses + answeredPolls;

            }
            var pctg = Math.Min((estimatedCompletedResponses / totalEstimatedResponses) * 100, 100);
            if (message != null)
            {
                // Metadata is created if missing. Keys are overwritten on each call.
                message.Message.MetaData = message.Message.MetaData ?? new Dictionary<string, string>();
                message.Message.MetaData["LOI"] = totalEstimatedResponses.ToString();
                message.Message.MetaData["ResponseCount"] = estimatedCompletedResponses.ToString();
                message.Message.MetaData["PollState"] = context?.UserPollState?.State;
            }
            return pctg;
        }


        /// <summary>
        /// Returns 0 for a null question and at least 1 otherwise. The result is the product of
        /// every multiplier that applies.
        /// </summary>
        private int GetQuestionResponseCount(QuavivioSurveyContext context, QuestionModel question)
        {
            int count = 1;
            int multiplier = 1;
            if (question == null) return 0;
            if (question?.QuestionGroup?.LoopActions?.Any() == true &&
                question?.QuestionGroup?.IsLoopMerge == true)
            {
                var nAction = question.QuestionGroup.LoopActions?.FirstOrDefault();
                // Multiplies the field counts of all options. When GetFieldsFromLoopActionOption
                // yields none, an option's own Fields count is used. Null options give 0; an empty
                // option list gives the seed 1.
                var loopActionIterations = nAction?.LoopActionOptions?.Aggregate(1, (a, b) =>
                {
                    var fieldCount = GetFieldsFromLoopActionOption(context, b).Count();
                    if (fieldCount == 0)
                        fieldCount = b.Fields.Count();
                    return a * fieldCount;
                }) ?? 0;

                var ratioMultiplier = 1;
                // A positive MaxLoops caps the iterations. Example: options with 3 and 4 fields
                // give 12, and MaxLoops 5 makes it 5.
                if (nAction?.MaxLoops > 0)
                    ratioMultiplier = Math.Min(loopActionIterations, nAction.MaxLoops);
                else if (loopActionIterations > 0)
                    ratioMultiplier = loopActionIterations;

                multiplier *= Math.Max(1, ratioMultiplier);
            }

            // The same loop rule is applied at question level through the first language question.
            // It stacks with the group multiplier, so 5 and 2 give 10.
            if (question?.IsLoopMerge == true)
            {
                var loopAction = question.LanguageQuestions?.FirstOrDefault();
                if (loopAction?.LoopActions?.Any() == true)
                {
                    var nLAction = loopAction.LoopActions?.FirstOrDefault();
                    var loopActionIterations = (nLAction)?.LoopActionOptions?.Aggregate(1, (a, b) =>
                    {
                        var fieldCount = GetFieldsFromLoopActionOption(context, b).Count();
                        if (fieldCount == 0)
                            fieldCount = b.Fields.Count();
                        return a * fieldCount;
                    }) ?? 0;
                    var ratioMultiplier = 1;
                    if (nLAction?.MaxLoops > 0)
                        ratioMultiplier = Math.Min(loopActionIterations, nLAction.MaxLoops);
                    else if (loopActionIterations > 0)
                        ratioMultiplier = loopActionIterations;

                    multiplier *= Math.Max(1, ratioMultiplier);
                }
            }

            if (question?.QuestionType == "Maxdiff")
            {
                // ElementAt(0) requires at least one language question for a Maxdiff question.
                var action = question.LanguageQuestions.ElementAt(0)?.MaxdiffActions?.FirstOrDefault();
                if (action?.Attributes != null)
                {
                    var itemsCount = action.Attributes.Count;
                    var itemsPerSet = action.NoOfItemsPerSet;
                    // When there are no more items than fit in one set, the multiplier is left
                    // unchanged.
                    if (itemsCount > itemsPerSet)
                    {
                        // The contradiction-free mode estimates n·ln(n) sets. Example: 10 items
                        // give about 23.03, which a per-respondent limit of 12 reduces to 12; with
                        // no limit the ceiling gives 24.
                        var totalNumberOfSets = action.EnsureNoUserContradiction
                            ? itemsCount * Math.Log(itemsCount)
                            : UtilityExtensions.GetCombinationCount(itemsCount, itemsPerSet);
                        double numberOfsets = action.NoOfSetsPerRespondent > 0
                            ? Math.Min(totalNumberOfSets, action.NoOfSetsPerRespondent)
                            : totalNumberOfSets;
                        multiplier *= Math.Max(1, (int)Math.Ceiling(numberOfsets));
                    }
                }
            }
            else if (question?.QuestionType == "Conjoint")
            {
                var conjointAction = question.LanguageQuestions?.FirstOrDefault()?.ConjointActions?.FirstOrDefault();
                var itemsCount = conjointAction?.Attributes?.Count;
                var minVersions = conjointAction?.VersionsPerUser;
                // Both operands are nullable, so a missing action, attributes list or version
                // count makes this false and skips the multiplier.
                if (itemsCount > minVersions)
                {
                    // Example: 6 attributes and 2 versions give 8 sets, and SetsPerUser 5 caps
                    // that at 5. The (int) cast below truncates.
                    var numSets = conjointAction.Attributes.Count + conjointAction.VersionsPerUser;
                    double approxSets = conjointAction.SetsPerUser > 0 ? Math.Min(numSets, conjointAction.SetsPerUser)
                        : numSets;
                    multiplier *= Math.Max(1, (int)approxSets);
                }
            }


            return count * multiplier;
        }

        /// <summary>
        /// A null message is treated as empty. Tags that cannot be resolved stay in the text,
        /// except #name# tags, which are handed to PathProcessor.
        /// </summary>
        public string UpdateText(QuavivioSurveyContext context, string msg)
        {
            string processedString = msg ?? "";
            if (processedString.Contains("#"))
            {
                // The close time is filled only when DRLId is positive; otherwise #CLOSETIME#
                // becomes empty.
                DateTime? expireDate = context.UserPollState.DRLId > 0 ? context.UserPollState.ExpireDate : null;
                processedString = processedString.Replace("#UPSID#", context.UserPollState.Id)
                    .Replace("#TOPUP#", context.GetPollTopupText())
                    .Replace("#CLOSETIME#", expireDate?.ToString("HH:mm") ?? "");

                var allDemographics = GetAllUserDemographics(context.UserPollState.UserExistingDemographics, context.UserPollState.UserPollStateDemographics);

                processedString = BuildDemographicQuestionText(processedString, allDemographics);


                // Tag names cannot contain #, quotes, semicolons, commas, periods, tildes,
                // backticks, equals signs or backslashes.
                var regex = new Regex(@"#([^#\""';,.~`=\\]+)#");

                // The matches come from the string as it is at this point. Earlier replacements of
                // a repeated tag can remove later occurrences, which is why each tag is checked
                // again before use.
                var matches = regex.Matches(processedString);
                foreach (Match match in matches)
                {
                    var tag = match.Value;
                    if (processedString.Contains(tag))
                    {
                        var userResponses = context.UserPollState.ActiveResponses
                            .Where(r => r.QuestionName?.Trim('#', ' ') == tag.Trim('#', ' '));
                        if (userResponses.Any())
                        {
                            var loopId = context.UserPollState?.QuestionLoop?.LoopId;
                            // When the current loop has its own answers, only those are used;
                            // otherwise answers from every loop are joined.
                            if (loopId != null && userResponses.Any(a => a.LoopId == loopId))
                                userResponses = userResponses.Where(a => a.LoopId == loopId);
                            processedString = processedString
                                .Replace(tag, string.Join(", ", userResponses.Select(r =>
                                {
                                    var response = r.AnswerText;
                                    if (context.IsSMSOrWhatsApp())
                                    {
                                        // On SMS or WhatsApp the matched categories, preferring
                                        // the original category, replace the answer text.
                                        response = string.Join("|", r.Matches.Select(x => x.OriginalCategory ?? x.Category));
                                    }

                                    return response;

                                })));
                        }
                        else
                        {
                            processedString = processedString.Replace(tag, PathProcessor.EvaluateExpression(context, tag.Trim('#', ' ')));
                        }
                    }
                }
            }

            if (processedString.Contains("{"))
            {
                // The first curly pass resolves {field} from answered responses whose demographic
                // field matches, ignoring case, and uses the first matched value.
                var allDemoQuestionRegex = new Regex(@"\{([^\}]+)\}");
                var tags = allDemoQuestionRegex.Matches(processedString);
                foreach (Match m in tags)
                {
                    var match = m.Value.TrimStart('{').TrimEnd('}');
                    var question = context.UserPollState.ActiveResponses.FirstOrDefault(x =>
                        x.State == Answered_State && !string.IsNullOrEmpty(x.DemographicField) &&
                        x.DemographicField.Equals(match, StringComparison.OrdinalIgnoreCase) && x.Matches?[0].MatchedValues?[0]?.Value != null);
                    if (question != null)
                    {
                        processedString = processedString.Replace("{" + match + "}", question.Matches?[0].MatchedValues?[0]?.Value);
                    }
                    else
                    {
                        // This pass logs a tag as missing even when the next pass may still fill
                        // it from a question name.
                        Logger.Log("Missing an answer for ups {0}. curly tag '{1}'", LogSeverity.Error, context.UserPollState.Id, match);
                    }
                }
            }


            // The second curly pass fills tags still left by question name, ignoring case, using
            // the answer text.
            if (processedString.Contains("{") && processedString.Contains("}"))
            {
                var curlyRegex = new Regex(@"\{([^\}]+)\}");
                var m = curlyRegex.Matches(processedString);
                foreach (Match match1 in m)
                {
                    var match = match1.Value.Trim('{', '}');
                    var question = context.UserPollState.ActiveResponses.FirstOrDefault(x =>
                        x.State == Answered_State && x.QuestionName != null &&
                        x.QuestionName.Equals(match, StringComparison.OrdinalIgnoreCase));
                    if (question != null)
                    {
                        // Replace looks for the tag exactly as it appears in the text.
                        var ans = "{" + match + "}";
                        processedString = processedString.Replace(ans, question.AnswerText);
                    }
                    else
                    {
                        Logger.Log("Missing an answer for ups " + context.UserPollState.Id + ". curly tag " + match);
                    }
                }
            }

            return processedString;
        }
    }
}
