/*
 * Builds and caches the sets of items a respondent works through for Maxdiff questions, and picks
 * the next open question loop or answer loop. GetNextOpenAnswerLoop calls GetAnswerLoops, which
 * resolves the question and sends Maxdiff questions to GetOrCreateMaxDiffActionOptions and
 * Conjoint questions to GetOrCreateConjointActionOptions. GetOrCreateMaxDiffActionOptions first
 * calls GetNextOpenQuestionLoop and stores its result, so that loop's id scopes both the answered
 * responses it counts and its cache key. State shared between calls lives on
 * context.UserPollState: QuestionLoop, the AnswerLoops cache, and Metadata holding the chosen
 * default set index per question instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    /// <summary>
    /// A Wrapper class for executing behaviors
    /// </summary>
    public partial class QuavivioProcessorActionExecuter : IQuavivioProcessorActionExecuter
    {
        /// <summary>
        /// Returns a cached non-empty list for the same question and loop if one exists. Otherwise
        /// it builds a new list from the action's default answer loops or from item combinations of
        /// its attributes. The list is ordered answered, then current, then the rest, capped, and
        /// numbered from 1. Returns null when no usable action exists or too many sets are already
        /// answered.
        /// </summary>
        List<AnswerLoop> GetOrCreateMaxDiffActionOptions(QuavivioSurveyContext context, QuestionModel currentQuestion, LanguageQuestionModel lq)
        {
            // This runs first because the loop id it sets is read below to filter responses and
            // build the cache key. It also replaces whatever QuestionLoop was stored before.
            context.UserPollState.QuestionLoop = this.GetNextOpenQuestionLoop(context, currentQuestion);
            // An action is usable only if it has at least one attribute or at least one default
            // answer loop.
            var maxDiffAction =
                lq.MaxdiffActions?
                .FirstOrDefault(a => a.Attributes?.Any() == true || a.DefaultAnswerLoops?.Any() == true);

            if (maxDiffAction is null)
            {
                // The fallback takes the first language version that has a usable maxdiff action,
                // and then uses that version's first maxdiff action.
                maxDiffAction = currentQuestion.LanguageQuestions
                .Where(l => l.MaxdiffActions != null
                    && l.MaxdiffActions.Any(a => a.Attributes?.Any() == true || a.DefaultAnswerLoops?.Any() == true))
                .FirstOrDefault()?
                .MaxdiffActions?
                .FirstOrDefault();
            }

            if (maxDiffAction is null)
            {
                Logger.Log("Error while trying to run 'GetOrCreateMaxDiffActionOptions'. Setup did not have 'Attributes' or 'DefaultAnswerLoops' ..");
                return null;
            }

            Logger.Log("GetOrCreateMaxDiffActionOptions " + currentQuestion.Name);

            // When no question loop is open, loopId is null, so responses from every loop count
            // below and the cache key ends with an empty segment, e.g. AnswerLoops::Q1:: for
            // question Q1.
            var loopId = context.UserPollState.QuestionLoop?.LoopId;
            var answerLoopId = context.UserPollState.CurrentUserResponse?.AnswerLoopId;
            var activeResponses = context
                .UserPollState
                .ActiveResponses.Where(ur => ur.QuestionName == currentQuestion.Name)
                .Where(ur => ur.State == Answered_State)
                .Where(ur => string.IsNullOrEmpty(loopId) || ur.LoopId == loopId)
                .ToList();

            // If a limit is set and there are more answered responses than the allowed number of
            // sets, no sets are returned, and callers treat that as an empty list.
            if (maxDiffAction.NoOfSetsPerRespondent > 0 && activeResponses.Count > maxDiffAction.NoOfSetsPerRespondent)
            {
                return null;
            }

            // Answered sets are matched by AnswerLoopId, which is compared with the LoopId given
            // to each built set.
            var answeredCombinations = new HashSet<string>(activeResponses.Select(ar => ar.AnswerLoopId));

            IEnumerable<AnswerLoop> options;

            var key = string.Join("::", new[] { "AnswerLoops", currentQuestion.Name, loopId ?? "" });
            // This check comes after the answered-count limit, so an exhausted respondent gets
            // null even when a cached list exists. An empty cached list is rebuilt.
            if (context.UserPollState.AnswerLoops?.ContainsKey(key) == true &&
                context.UserPollState.AnswerLoops[key]?.Any() == true)
            {
                return context.UserPollState.AnswerLoops[key];
            }

            if (maxDiffAction.DefaultAnswerLoops?.Any() == true)
            {
                // Entries sharing a LoopId form one group, and a single whole group is shown. For
                // LoopIds A, A, B there are two groups, and Rand.Next(0, 2) picks 0 or 1.
                var groups = maxDiffAction.DefaultAnswerLoops
                    .GroupBy(x => x.LoopId)
                    .Select(k => k.ToList())
                    .ToList();

                var index = Rand.Next(0, groups.Count());

                // The chosen index is stored as a string under the question instance id, so later
                // calls reuse the same group instead of drawing a new one.
                context.UserPollState.Metadata = context.UserPollState.Metadata ?? new Dictionary<string, string>();
                var metadataKey = String.Format("MaxDiffSet-{0}", currentQuestion.PollQuestionInstanceId);
                Logger.Log("Maxdiff set index key is " + metadataKey);
                if (context.UserPollState.Metadata.ContainsKey(metadataKey))
                {
                    index = int.Parse(context.UserPollState.Metadata[metadataKey]);
                }
                else
                {
                    Logger.Log($"context.UserPollState.Metadata.Add ({metadataKey}, {index}) ");
                    context.UserPollState.Metadata[metadataKey] = index.ToString(); ;
                }

                // Each entry takes the current response's state if it is the current set,
                // Answered_State if already answered, and Open otherwise. The query is deferred
                // and runs only when the list is materialised below.
                options = groups[index]
                    .Select((x, i) =>
                    {
                        var loopIdVal = x.LoopId;
                        var isCurrent = context.UserPollState.CurrentUserResponse.AnswerLoopId == loopIdVal;
                        var isAnswered = answeredCombinations.Contains(loopIdVal);

                        return new AnswerLoop()
                        {
                            Order = i,
                            LoopId = loopIdVal,
                            Answers = x.Answers,
                            State = isCurrent ? context.UserPollState.CurrentUserResponse.State : isAnswered ? Answered_State : "Open",
                            QuestionLoopId = context.UserPollState.QuestionLoop?.LoopId,
                        };
                    });

                if (maxDiffAction.Randomize)
                {
                    // Order by a random Guid
                    options = options.OrderBy(x => Guid.NewGuid());
                }
            }
            else
            {
                // Each combination of NoOfItemsPerSet attributes is shuffled by random Guid. Its
                // items joined with a pipe form the LoopId, e.g. items a, b, c give a|b|c.
                var combinations = maxDiffAction.Attributes.GetCombinations(maxDiffAction.NoOfItemsPerSet);
                options = combinations
                    .OrderBy(a => Guid.NewGuid())
                    .ToList()
                    .Select((x, i) =>
                    {
                        var loopIdVal = string.Join("|", x);
                        var isCurrent = context.UserPollState.CurrentUserResponse.AnswerLoopId == loopIdVal;
                        var isAnswered = answeredCombinations.Contains(loopIdVal);

                        return new AnswerLoop()
                        {
                            Order = i,
                            LoopId = loopIdVal,
                            Answers = x.ToList(),
                            State = isCurrent ? context.UserPollState.CurrentUserResponse.State : isAnswered ? Answered_State : "Open",
                            QuestionLoopId = context.UserPollState.QuestionLoop?.LoopId
                        };
                    });
            }

            // OrderBy is stable, so the random order survives within each rank: answered sets
            // first, then the current set, then the rest. With answered X, current Y and others Z,
            // W, the order is X, Y, Z, W.
            options = options
                .OrderBy(x => answeredCombinations.Contains(x.LoopId) ? -1 : x.LoopId == answerLoopId ? 0 : 1);
            if (maxDiffAction.NoOfSetsPerRespondent > 0)
            {
                // Taking after the sort keeps answered and current sets inside the limit. With a
                // limit of 2, the example above keeps X and Y.
                options = options.Take(maxDiffAction.NoOfSetsPerRespondent);
            }

            // Order is renumbered from 1, replacing the zero-based index set while building.
            // ToList fixes the random order so the cached list stays the same across calls.
            var optionsList = options.Select((x, i) => { x.Order = i + 1; return x; }).ToList();

            // The list is cached so the next call for the same question and loop returns it rather
            // than reshuffling.
            context.UserPollState.AnswerLoops[key] = optionsList;
            return optionsList;
        }

        /// <summary>
        /// Falls back to the question of the current response when none is given. Types other than
        /// Maxdiff and Conjoint yield an empty list, as does a null result from either builder.
        /// </summary>
        IEnumerable<AnswerLoop> GetAnswerLoops(QuavivioSurveyContext context, QuestionModel question = null)
        {
            question = question
                ?? GetQuestionById(context.UserPollState.CurrentUserResponse.PollQuestionInstanceId, context.Questions);
            var lq = GetLanguageQuestion(context, question);

            var options = new List<AnswerLoop>();
            if (question?.QuestionType == "Maxdiff")
            {
                options = this.GetOrCreateMaxDiffActionOptions(context, question, lq);
            } else if (question?.QuestionType == "Conjoint")
            {
                options = this.GetOrCreateConjointActionOptions(context, question, lq);
            }

            return options ?? new List<AnswerLoop>();
        }

        /// <summary>
        /// Method used to fetch the next open answer loop (where Status is 'Open')
        /// </summary>
        public AnswerLoop GetNextOpenAnswerLoop(QuavivioSurveyContext context, QuestionModel question = null,
            AnswerLoop currentLoop = null)
        {
            // Any exception while building or scanning the loops is logged and becomes null, the
            // same value returned when no set is open. For Maxdiff, the call can also set
            // UserPollState.QuestionLoop and fill the AnswerLoops cache.
            try
            {
                var responseLoopId = context.UserPollState.AnswerLoop;

                var loopOptions = this.GetAnswerLoops(context, question);
                // Sets are ordered answered, current, then others. So the current set is returned
                // ahead of other open sets when its response state is Open.
                var openOption = loopOptions?
                    .FirstOrDefault(opt => opt?.State == "Open");
                return openOption;
            }
            catch (Exception ex)
            {
                Logger.Log("Error while calling GetNextOpenAnswerLoop!", ex);
            }
            return null;
        }

        /// <summary>
        /// Method used to fetch the next open question loop (where Status is 'Open')
        /// </summary>
        public QuestionLoop GetNextOpenQuestionLoop(QuavivioSurveyContext context, QuestionModel question = null,
            QuestionLoop currentLoop = null)
        {
            // Records whether the caller named a question, because only then are loops narrowed to
            // that question's name.
            var questionSpecific = question != null;
            question = question
                ?? context.Questions
                .FirstOrDefault(q => q.PollQuestionInstanceId == context.UserPollState.CurrentUserResponse.PollQuestionInstanceId);

            QuestionLoop loopOption = null;


            // filter accepts any open loop, while extendedFilter also requires the loop's
            // QuestionName to equal the question's name.
            Func<QuestionLoop, bool> filter = opt => opt?.State == "Open";
            Func<QuestionLoop, bool> extendedFilter = opt => filter(opt)
                && (question == null || question.Name == opt.QuestionName);
            var loopOptions = this.GetQuestionOrQuestionGroupLoops(context, question);
            // For a loop-merged question group, the first open group loop is taken. The result
            // prefers a child loop open for this question, then any open child, then the group
            // loop itself.
            if (question?.QuestionGroup?.IsLoopMerge == true)
            {
                var questionLoop = loopOptions.FirstOrDefault(filter);
                if (questionSpecific)
                {
                    loopOption = questionLoop?.ChildrenLoops?
                        .FirstOrDefault(extendedFilter);
                }

                loopOption = loopOption
                    ?? questionLoop?.ChildrenLoops?
                    .FirstOrDefault(filter)
                    ?? questionLoop;

            }
            else if (question?.IsLoopMerge == true)
            {
                // For a loop-merged question, an open loop for this question is preferred, falling
                // back to the first open loop of any question.
                if (questionSpecific)
                {
                    loopOption = loopOptions
                    .FirstOrDefault(extendedFilter);
                }

                loopOption = loopOption
                    ?? loopOptions
                    .FirstOrDefault(filter);
            }

            // This is null when nothing is open, when the question cannot be resolved, or when
            // neither the question nor its group is loop-merged.
            return loopOption;
        }
    }
}
