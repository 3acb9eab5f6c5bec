/*
 * Builds and caches the loop instances that make a question or a question group repeat once per
 * combination of loop option values. For a loop action, options are ordered by Order, their
 * matched fields are gathered, and the cartesian product of those field lists gives the candidate
 * combinations. Combinations are kept when HasMatchingResponse accepts them, with all of them as a
 * fallback, and may be shuffled and capped. Each one then becomes a QuestionLoop whose state comes
 * from existing responses. Results live in UserPollState.QuestionLoops under a key of prefix plus
 * sorted tag:value pairs, so equal matched values reuse the stored list. Group loops create one
 * QuestionLoop per question per combination and nest question-level loops for loop-merge
 * questions.
 */
using GarmeRia.Quavivio.ObneFen.Common;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    public partial class QuavivioProcessorActionExecuter : IQuavivioProcessorActionExecuter
    {
        /// <summary>
        /// Builds loops for one loop-merge question. When groupLoop is given, each option's fields
        /// are looked up only among active Answered responses whose LoopId is the group loop's and
        /// whose QuestionName equals the option's placeholder tag.
        /// </summary>
        private List<QuestionLoop> GetOrCreateQuestionLoops(
            QuavivioSurveyContext context,
            QuestionModel nextQuestion,
            LanguageQuestionModel lq,
            QuestionLoop groupLoop = null
        ) {
            // Only the first loop action is used; without any options the caller gets an empty
            // list and nothing is cached.
            var loopAction = lq.LoopActions?.FirstOrDefault();
            var loopOptions = loopAction?.LoopActionOptions;
            if (!(loopOptions?.Any() ?? false)) {
                Logger.Log(string.Concat("Found null/empty loopOptions while creating QuestionLoops. Ups:",context.UserPollState.Id), LogSeverity.Warning);
                return new List<QuestionLoop>();
            }

            // generate cartesian under ordered loopOptions
            var cartesian = loopOptions
                .OrderBy(opt => opt.Order)
                .Where(x => x.Fields.Any())
                .ToList()
                .Select(x => GetFieldsFromLoopActionOption(context, x, groupLoop == null ? null : context.UserPollState.ActiveResponses.Where(r => r.LoopId == groupLoop.LoopId && r.QuestionName == x.PlaceholderTag && r.State == Answered_State).ToList()))
                .ToList();

            // build loopKey
            var loopPrefix = "questionLoop-[" + nextQuestion.Name + "]";
            // Pairs are sorted, so option order does not change the key; e.g. question Q1 with
            // brand matched to A and B gives "questionLoop-[Q1]brand:A,brand:B" (no separator
            // after the prefix).
            var questionLoopKey = loopPrefix + string.Join(
                ",",
                cartesian
                .SelectMany(f => f)
                .Select(x => x.LoopOption.PlaceholderTag + ":" + x.MatchedValue)
                .OrderBy(x => x)
            );

            // find old keys and clear them
            var oldLoopKey = context.UserPollState.QuestionLoops.Keys.FirstOrDefault(k => k.StartsWith(loopPrefix) && k != questionLoopKey);
						// Only the first other key with this prefix is removed, so stale loops
						// built from earlier matched values are dropped before new ones are
						// stored.
						if (oldLoopKey != null && oldLoopKey != questionLoopKey)
						{
                context.UserPollState.QuestionLoops.Remove(oldLoopKey);
            }

            // use existing key in state
            if (context.UserPollState.QuestionLoops.ContainsKey(questionLoopKey)) {
							// The cached list is returned as stored; loop states are not
							// recomputed from newer responses here.
							return context.UserPollState.QuestionLoops[questionLoopKey];
            }

            // otherwise, calculate loops and save them in state
            var comboFields = UtilityExtensions.GetCartesianProduct(cartesian).ToList();
            var questionText = ProcessLoopMergeText(lq.QuestionText, loopAction);
            var loopCombos = comboFields.Where((combo) => HasMatchingResponse(context, combo)).ToList();

            // if loopAction wants randomize, re-order possible loops according to MaxLoops
            if (loopAction.Randomize) {

                // The anchor predicate is false for every combination, unlike the group version,
                // which keeps NeverShuffle combinations in place.
                loopCombos = loopCombos.AnchoredShuffle(combo => false).ToList();

                // The cap compares against all combinations, not only matched ones, and applies
                // only when Randomize is set; e.g. 6 combos, 4 matched, MaxLoops 5: 5 < 6 so
                // Take(5) keeps all 4. MaxLoops 0 means no cap.
                if (loopAction.MaxLoops > 0 && loopAction.MaxLoops < comboFields.Count) {
                    loopCombos = loopCombos.Take(loopAction.MaxLoops).ToList();
                }
            }

            // if no matched loops, use all options
            if (!(loopCombos?.Any() ?? false)) {
                // Here the fallback runs after randomizing, so the full list used instead is
                // neither shuffled nor capped.
                Logger.Log(string.Concat($"Something went wrong! No matched loops out of {comboFields.Count()} QuestionLoop options. Ups:", context.UserPollState.Id), LogSeverity.Error);
                loopCombos = comboFields.ToList();
            } else {
                Logger.Log($"Matched loop options {loopCombos.Count()}/{comboFields.Count()} QuestionLoop options. Ups:{context.UserPollState.Id}");
            }

            var loops = loopCombos.Select((cl, i) => {
                // Loop ids join the combination's categories; e.g. categories 1 and 3 give
                // "questionLoop-[Q1](1)(3)".
                var loopId = string.Concat(loopPrefix , "(", string.Join(")(", cl.Select((p) => p.Category)), ")");

                var matchingResponses = context.UserPollState.Responses.Where((r) => r.LoopId == loopId);
                // The loop counts as open when the current response belongs to it, by LoopId or by
                // Id among its responses.
                var closedStateForOpen = context.UserPollState.CurrentUserResponse.LoopId == loopId || matchingResponses.Any((r) => r.Id == context.UserPollState.CurrentUserResponse.Id);
                // If every existing response for the loop was deleted, the loop is treated as Open
                // again; with no responses at all this is false.
                var closedStateForDeleted = matchingResponses.All((r) => r.State == Deleted_State) && matchingResponses.Any();
                // Answered only when neither open nor reopened, and either a response is Answered
                // or the id is listed in AnsweredLoops.
                var closedStateForAnswered = !closedStateForOpen && !closedStateForDeleted && (matchingResponses.Any((r) => r.State == Answered_State) || (context.UserPollState.AnsweredLoops?.Contains(loopId) ?? false));
                // Precedence: the current response's state, then Answered, then "Open".
                var existingResponseState = closedStateForOpen ? context.UserPollState.CurrentUserResponse.State : (closedStateForAnswered ? Answered_State : "Open");
                // Order is 1-based because ++i increments the lambda's zero-based index before
                // use.
                var ql = new QuestionLoop
                {
                    LoopId = loopId,
                    Order = ++i,
                    LoopLevel = "QuestionGroup",
                    State = existingResponseState,
                    QuestionName = nextQuestion.Name,
                    PlaceholderTags = cl.Select(p => p.LoopOption.PlaceholderTag).ToList(),
                    PlaceholderTagValues = cl.Select(p => p.MatchedValue).ToList()
                };
                // Second pass substitutes this loop's placeholder values into the text already
                // processed once.
                ql.QuestionText = ProcessLoopMergeText(questionText, ql);
                return ql;
            }).ToList();

            // save in context
							context.UserPollState.QuestionLoops[questionLoopKey] = loops;
							// The same list instance held in state is returned, so changes by
							// callers also change the cached loops.
							return loops;
        }

        /// <summary>
        /// Builds loops for a loop-merge question group: one QuestionLoop for each question of the
        /// group in each combination, all under one cache key.
        /// </summary>
        private List<QuestionLoop> GetOrCreateQuestionGroupLoops(
            QuavivioSurveyContext context,
            QuestionGroupModel questionGroup
        ) {
            var questionLoopAction = questionGroup.LoopActions?.FirstOrDefault();
            var loopOptions = questionLoopAction?.LoopActionOptions;
            var questionGroupQuestions = context.Questions.OrderBy(q => q.Order).Where((q) => q.QuestionGroup.Id == questionGroup.Id);
            if (!(loopOptions?.Any() ?? false) )
            {
                Logger.Log(string.Concat("Found null/empty loopOptions while creating QuestionGroups. Ups:", context.UserPollState.Id), LogSeverity.Warning);
                return new List<QuestionLoop>();
            }

            // generate cartesian under ordered loopOptions
            var cartesian = loopOptions
                .OrderBy(opt => opt.Order)
                .Where(x => x.Fields.Any())
                .Select(x => GetFieldsFromLoopActionOption(context, x, null))
                .ToList();

            // build loopKey
            var loopPrefix = "groupLoop-[" + questionGroup.Name + "]";
            // Same key scheme as question loops but with the "groupLoop-[" prefix, e.g.
            // "groupLoop-[G1]city:X".
            var questionLoopKey = loopPrefix +  string.Join(
                ",",
                cartesian
                .SelectMany(f => f)
                .Select(x => x.LoopOption.PlaceholderTag + ":" + x.MatchedValue)
                .OrderBy(x => x)
            );

            // find old keys and clear them
            var oldLoopKey = context.UserPollState.QuestionLoops.Keys.FirstOrDefault(k => k.StartsWith(loopPrefix) && k != questionLoopKey);

            if (oldLoopKey != null && oldLoopKey != questionLoopKey)
            {
                context.UserPollState.QuestionLoops.Remove(oldLoopKey);
            }

            // use existing key in state
            if (context.UserPollState.QuestionLoops.ContainsKey(questionLoopKey)) {
                Logger.Log("Using previously created QuestionGroupLoops. Ups:" + context.UserPollState.Id);
                return context.UserPollState.QuestionLoops[questionLoopKey];
            }

            // Reports how many options have fields (the ones used for the product) out of all
            // options.
            Logger.Log(
                "Creating QuestionGroupLoops using "
                + loopOptions.Count((o) => o.Fields.Any()).ToString()
                + "/"
                + loopOptions.Count().ToString()
                + " options. Ups:" + context.UserPollState.Id
            );

            var comboFields = UtilityExtensions.GetCartesianProduct(cartesian).ToList();
            // Combinations are filtered by HasMatchingResponse exactly as for question loops.
            var loopCombos = comboFields.Where((combo) => HasMatchingResponse(context, combo)).ToList();

            // if no matched loops, use all options
            if (!(loopCombos?.Any() ?? false)) {
                Logger.Log(
                    string.Concat($"Something went wrong! No matched loops out of {comboFields.Count()} QuestionLoop options. Ups:", context.UserPollState.Id),
                    LogSeverity.Error
                );
                // Unlike question loops, this fallback happens before randomizing, so the full
                // list can still be shuffled and capped below.
                loopCombos = comboFields.ToList();
            } else {
                Logger.Log(
                    $"Matched loop options {loopCombos.Count()}/{comboFields.Count()} QuestionLoop options. Ups:{context.UserPollState.Id}"
                );
            }

            // if loopAction wants randomize, re-order possible loops according to MaxLoops
            if (questionLoopAction.Randomize) {

                // A combination is anchored only when every field in it has a non-null Category
                // and its option is NeverShuffle.
                loopCombos = loopCombos.AnchoredShuffle(combo => combo.All(x => { return x.Category != null && x.LoopOption.NeverShuffle; })).ToList();

                if (questionLoopAction.MaxLoops > 0 && questionLoopAction.MaxLoops < comboFields.Count) {
                    loopCombos = loopCombos.Take(questionLoopAction.MaxLoops).ToList();
                }
            }

            // The counter spans all combinations, so Order is the position in the flattened list;
            // 2 combos of 3 questions give 1 to 6.
            int order = 0;
            var loops = new List<QuestionLoop>();
            foreach (var loopCombo in loopCombos)
            {
                // With IsRandomQuestions the questions are reshuffled for every combination,
                // keeping IsAnchored ones in place, so each combination can show a different
                // order.
                var orderedQuestionsInQuestionGroup = questionGroupQuestions.ToList();
                if (questionGroup.IsRandomQuestions == true)
                {
                    orderedQuestionsInQuestionGroup = orderedQuestionsInQuestionGroup.AnchoredShuffle(g => g.IsAnchored).ToList();
                }

                foreach (var question in orderedQuestionsInQuestionGroup)
                {
                    string loopId;
                    // get first question from the initial order state
                    var firstQuestionInGroupByOrder = orderedQuestionsInQuestionGroup.ElementAtOrDefault(0);
                    // then if current one matches
                    var nextActionForFirst = firstQuestionInGroupByOrder == question ? questionLoopAction : null;
                    // change the next action type so runlogic knows to "enter" group
                    if (nextActionForFirst != null)
                    {
                        // Only the first question shown in a combination gets the loop action as
                        // NextAction; the action object itself is modified, and the same instance
                        // is assigned for every combination.
                        nextActionForFirst.NextActionType = ENextActionType.FindNextQuestionInGroup;
                        nextActionForFirst.PollQuestionInstanceId = firstQuestionInGroupByOrder.PollQuestionInstanceId;
                    }
                    var lq = GetLanguageQuestion(context, question);
                    var questionText = ProcessLoopMergeText(lq.QuestionText, questionLoopAction);

                    // based on QuestionGroup.Name and then loop placeholders
                    loopId = string.Concat(loopPrefix, "(", string.Join(")(", loopCombo.Select(p => p.Category)), ")");

                    // The loop id depends only on the combination, so every question in one
                    // combination shares it and gets the same state.
                    var matchingResponses = context.UserPollState.Responses.Where((r) => r.LoopId == loopId);
                    var closedStateForOpen = context.UserPollState.CurrentUserResponse.LoopId == loopId || matchingResponses.Any((r) => r.Id == context.UserPollState.CurrentUserResponse.Id);
                    // if previous responses for the loop are deleted during this session, reopen the loop
                    var closedStateForDeleted = matchingResponses.All((r) => r.State == Deleted_State) && matchingResponses.Any();
                    var closedStateForAnswered = !closedStateForOpen && !closedStateForDeleted && (matchingResponses.Any((r) => r.State == Answered_State) || (context.UserPollState.AnsweredLoops?.Contains(loopId) ?? false));
                    var existingResponseState = closedStateForOpen ? context.UserPollState.CurrentUserResponse.State : (closedStateForAnswered ? Answered_State : "Open");
                    var ql = new QuestionLoop
                    {
                        LoopId = loopId,
                        Order = ++order,
                        LoopLevel = "QuestionGroup",
                        State = existingResponseState,
                        QuestionName = question.Name,
                        PlaceholderTags = loopCombo.Select(p => p.LoopOption.PlaceholderTag).ToList(),
                        PlaceholderTagValues = loopCombo.Select(p => p.MatchedValue).ToList(),
                        NextAction = nextActionForFirst
                    };

                    ql.QuestionText = ProcessLoopMergeText(questionText, ql);

                    // Loop-merge questions inside the group get nested loops; passing ql narrows
                    // their option fields to answers given within this group loop.
                    if (question.IsLoopMerge)
                    {
                        ql.ChildrenLoops = GetOrCreateQuestionLoops(context, question, lq, ql);
                    }

                    loops.Add(ql);
                }
                
            }
            
            // The flattened list is stored only after all combinations are built, then returned
            // from the dictionary.
            context.UserPollState.QuestionLoops[questionLoopKey] = loops;

            return context.UserPollState.QuestionLoops[questionLoopKey];
        }

        /// <summary>
        /// The loops of a question in a loop-merged group are the group's loops; a loop-merge
        /// question has its own. Any other question has none.
        /// </summary>
        private List<QuestionLoop> GetQuestionOrQuestionGroupLoops(QuavivioSurveyContext context, QuestionModel question)
        {
            // Group loop-merge is checked first, so a loop-merge question inside a loop-merge
            // group uses the group's loops here.
            if (question?.QuestionGroup?.IsLoopMerge == true)
            {
                return GetOrCreateQuestionGroupLoops(context, question.QuestionGroup);
            }
            if (question?.IsLoopMerge == true)
            {
                return GetOrCreateQuestionLoops(context, question, GetLanguageQuestion(context, question));
            }
            return new List<QuestionLoop>();
        }
    }
}
