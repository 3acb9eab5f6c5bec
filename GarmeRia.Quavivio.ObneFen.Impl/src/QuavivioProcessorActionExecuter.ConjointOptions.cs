/*
 * Builds, caches and returns the conjoint choice sets (answer loops) shown for a question within
 * the current question loop. Setup comes from the first conjoint action that has attributes or
 * default answer loops. Sets are either one randomly chosen group of predefined loops or cards
 * generated from shuffled attribute-level combinations. The result is stored in
 * UserPollState.AnswerLoops under a key built from question name and loop id, and that key is
 * checked first, so later calls return the stored sets. The chosen index of a predefined group is
 * also kept in Metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
namespace GarmeRia.Quavivio.ObneFen.Impl
{
    /// <summary>
    /// This class makes no claims to being thread safe.
    /// It should probably go without saying that you should not use a single instance of this class to serve multiple
    /// interviews concurrently.
    /// </summary>
    public partial class QuavivioProcessorActionExecuter : IQuavivioProcessorActionExecuter
    {
        private List<AnswerLoop> GetOrCreateConjointActionOptions(QuavivioSurveyContext context,
            QuestionModel currentQuestion, LanguageQuestionModel lq)
        {
            // Runs first because the loop id it sets filters the answered responses and forms the
            // cache key below.
            context.UserPollState.QuestionLoop = this.GetNextOpenQuestionLoop(context, currentQuestion, null);
            ConjointActionModel conjointAction = lq.ConjointActions?
                .FirstOrDefault(a => a.Attributes?.Any() == true || a.DefaultAnswerLoops?.Any() == true);
            if (conjointAction == null)
            {
                // If the given language has no usable conjoint action, the other language versions
                // of the question are searched.
                conjointAction =
                    currentQuestion.LanguageQuestions.Where(l =>
                            l.ConjointActions != null &&
                            l.ConjointActions.Any(a => a.Attributes?.Any() == true || a.DefaultAnswerLoops?.Any() == true))
                        .FirstOrDefault()?.ConjointActions?.FirstOrDefault();
            }
            if (conjointAction == null)
            {
                this.Logger.Log(
                    "Error while trying to run 'GetOrCreateConjointActionOptions'. Setup did not have 'Attributes' or 'DefaultAnswerLoops' ..");
                return null;
            }

            this.Logger.Log($"GetOrCreateConjointActionOptions {currentQuestion.Name}");
            // With no loop id, every answered response to this question counts, whatever its loop.
            var answeredResponses = context.UserPollState.ActiveResponses
                .Where(ur => ur.QuestionName == currentQuestion.Name)
                .Where(ur => ur.State == QuavivioProcessorActionExecuter.Answered_State)
                .Where(ur => string.IsNullOrEmpty(context.UserPollState.QuestionLoop?.LoopId) ||
                             ur.LoopId == context.UserPollState.QuestionLoop?.LoopId)
                .ToList();

            // Only a count above SetsPerUser returns null: with SetsPerUser 4, five answered
            // responses stop here but four still go on.
            if (conjointAction.SetsPerUser > 0 && answeredResponses.Count > conjointAction.SetsPerUser)
            {
                return null;
            }

            HashSet<string> answeredCombinations =
                new HashSet<string>(answeredResponses.Select(ar => ar.AnswerLoopId));

            IEnumerable<AnswerLoop> allAnswerLoops;
            // With no question loop the key ends in an empty segment, e.g. "AnswerLoops::Q1::".
            string answerLoopKey = string.Join("::", new[]
            {
                "AnswerLoops", currentQuestion.Name, context.UserPollState.QuestionLoop?.LoopId ?? ""
            });
            // An empty stored list does not count as cached, so the sets are rebuilt.
            if (context.UserPollState.AnswerLoops?.ContainsKey(answerLoopKey) == true &&
                context.UserPollState.AnswerLoops?[answerLoopKey]?.Any() == true)
            {
                return context.UserPollState.AnswerLoops[answerLoopKey];
            }

            if (conjointAction.DefaultAnswerLoops?.Any() == true) // 'default answer loops' are hard coded.
            {
                // Loops sharing a LoopId form one candidate set, and a single set is picked per
                // respondent.
                List<List<AnswerLoop>> keyAnswers = conjointAction.DefaultAnswerLoops
                    .GroupBy(x => x.LoopId)
                    .Select(k => k.ToList())
                    .ToList();
                int setPosition = this.Rand.Next(0, keyAnswers.Count());
                context.UserPollState.Metadata = context.UserPollState.Metadata ?? new Dictionary<string, string>();
                string setPositionKey = string.Format("ConjointSet-{0}", currentQuestion.PollQuestionInstanceId);
                this.Logger.Log($"Conjoint set index key is {setPositionKey}");
                // A stored index overrides the fresh random pick, so the respondent keeps the same
                // group on every call.
                if (context.UserPollState.Metadata.TryGetValue(setPositionKey, out string setPositionValue))
                {
                    setPosition = int.Parse(setPositionValue);
                }
                else
                {
                    this.Logger.Log(
                        $"context.UserPollState.Metadata.Add({setPositionKey}, {setPosition});");
                    context.UserPollState.Metadata[setPositionKey] = setPosition.ToString();
                }
                // Order here is provisional; it is renumbered from 1 at the end.
                allAnswerLoops = keyAnswers[setPosition].Select((x, i) => new AnswerLoop
                    {
                        Order = i,
                        Answers = x.Answers,
                        AnswerSets = x.AnswerSets,
                        LoopId = x.LoopId,
                        State = answeredCombinations.Contains(x.LoopId) ? Answered_State : "Open",
                        QuestionLoopId = context.UserPollState.QuestionLoop?.LoopId
                    });
                if (conjointAction.Randomize)
                {
                    // The GUID shuffle is lazy and is only fixed when the list is materialized at
                    // the end.
                    allAnswerLoops = allAnswerLoops.OrderBy(x => Guid.NewGuid());
                }
            }
            else // All the answer loops should be generated based on attributes specified
            {
                List<ConjointActionOption> attributes = conjointAction.Attributes;
                List<string> attributeNames = attributes.Select(x => x.AttributeName).ToList();
                // Each card is one combination of "Name:Level" strings, e.g. Color{Red,Blue} and
                // Size{S,M,L} give six cards, shuffled.
                List<IEnumerable<string>> cats = attributes
                    .Select(x => x.Levels.Select(l => $"{x.AttributeName}:{l}").ToList()).GetCartesianProduct()
                    .OrderBy(a => Guid.NewGuid()).ToList(); // random order
                if (conjointAction.Exemptions?.Any() == true)
                {
                    // A card is removed when it holds every pair of an exemption, e.g. Attributes
                    // [Color,Size] with Levels [Red,L] drops each card with both "Color:Red" and
                    // "Size:L".
                    cats = cats.Where(cset      => !conjointAction.Exemptions.Any(ex =>
                            ex.Attributes.Select((e, i) => $"{e}:{(ex.Levels.Length>i ? ex.Levels[i] : "")}").All(m => cset.Contains(m))))
                        .ToList();
                }
                int cardsPerSet = conjointAction.CardsPerSet <= 0 ? 3 : conjointAction.CardsPerSet;
                // Cards are cut into sets of cardsPerSet, and a short final set is dropped: seven
                // cards with three per set keep two sets. Sets whose cards show more distinct
                // values in their first entry come first.
                allAnswerLoops = cats.SplitIntoChunks(cardsPerSet)
                    .Where(set => set.Count() >= cardsPerSet)
                    .OrderByDescending(set => set.DistinctBy(a => a.FirstOrDefault()).Count())
                    .ToList()
                    .Select((set, i) =>
                    {
                        // Cards are joined with "|" and their pairs with ";", e.g.
                        // "Color:Red;Size:S|Color:Blue;Size:M|…", so the id matches AnswerLoopId
                        // on responses.
                        string loopId = string.Join("|", set.Select(x => string.Join(";", x)));
                        return new AnswerLoop
                        {
                            Order = i,
                            LoopId = loopId,
                            Answers = attributeNames,
                            State = context.UserPollState.CurrentUserResponse.AnswerLoopId == loopId ? context.UserPollState.CurrentUserResponse.State :
                                answeredCombinations.Contains(loopId) ? Answered_State : "Open",
                            AnswerSets = set.Select(x => x.ToList()).ToList(),
                            QuestionLoopId = context.UserPollState.QuestionLoop?.LoopId
                        };
                    });
            }
            // OrderBy is stable and puts answered sets first, so the Take below keeps them.
            allAnswerLoops = allAnswerLoops.OrderBy(x => answeredCombinations.Contains(x.LoopId) ? 0 : 1);
            if (conjointAction.SetsPerUser > 0)
            {
                allAnswerLoops = allAnswerLoops.Take(conjointAction.SetsPerUser);
            }
            List<AnswerLoop> randomAnswerSets = allAnswerLoops.Select((x, i) =>
            {
                // Final order is 1-based, in the order after the answered-first sort and the Take.
                x.Order = (i + 1);
                return x;
            }).ToList();
            // Caching the built list means later calls return these same sets instead of
            // reshuffling.
            context.UserPollState.AnswerLoops[answerLoopKey] = randomAnswerSets;
            return randomAnswerSets;
        }
    }
}
