/*
 * Builds the text and answer list for a survey question, and turns rule models into client-facing
 * answers. BuildQuestionText first picks the question text, merges loop values into it, and then
 * randomizes, trims or keeps the answer paths. It rebuilds the text with the answer labels for
 * some poll methods, shuffles rule columns if asked, and runs UpdateText last. CreateAnswers maps
 * each rule to an Answer with a 1-based order, metadata and column data. GetChangeLanguageAnswers
 * uses it to list the language choices.
 */
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Quavivio.ObneFen.Common.Results;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    public partial class QuavivioProcessorActionExecuter : IQuavivioProcessorActionExecuter
    {
        #region Methods
        /// <summary>
        /// A non-empty textOverride wins over the language question's own text. The result carries
        /// the final text and the answer paths in display order.
        /// </summary>
        protected virtual BuildTextResult BuildQuestionText(LanguageQuestionModel lq, QuestionModel question, QuavivioSurveyContext context, string textOverride)
        {
            if (string.IsNullOrEmpty(textOverride))
            {
                textOverride = lq?.QuestionText;
            }
            //Parse QuestionText and replace merge fields
            var res = new BuildTextResult() { Text = textOverride };
            if (question?.IsLoopMerge == true || question?.QuestionGroup?.IsLoopMerge == true)
            {
                // An open loop is stored on UserPollState, so later calls in the same state reuse
                // it. Only a missing or non-open loop makes a call to GetNextOpenQuestionLoop.
                var loop = context.UserPollState.QuestionLoop;
                if (loop == null || loop.State != "Open")
                {
                   loop = context.UserPollState.QuestionLoop = GetNextOpenQuestionLoop(context, question, null);
                }
                //Update the text and replace all parameters
                if(loop != null)
                {
                    res.Text = textOverride = ProcessLoopMergeText(textOverride, loop.NextAction, loop);
                }
            }
            // These paths feed both branches below and are the fallback for ShuffledAnswers when
            // neither branch sets them.
            var answerPaths = this.PathProcessor.GetUserQuestionPaths(context, lq, question);
            var answers = new List<string>();
            
            // Randomizing takes precedence, so a question that is both randomizable and dynamic
            // never reaches the dynamic-answers branch.
            if (question.IsRandomizable || (question.Metadata?.ContainsKey("IsReverseRandomizable") ?? false))
            {
                if (lq.Answers?.Count > 0)
                {
                    //Shuffle the remaining objects
                    if (question.QuestionType == "OpenEnded"
                        || question.QuestionType == "MultiChoice" 
                        || question.QuestionType == "ChooseAllThatApply" 
                        || question.QuestionType == "MatrixTable"
                        || question.QuestionType == "MatrixTableRating"
                        || question.QuestionType == "MatrixTableChooseAllThatApply"
                        || question.QuestionType == "OpenEndedChooseAllThatApply"
                        || question.QuestionType == "OpenEndedMultiChoice"
                        || question.QuestionType == "NumericChooseAllThatApply"
                        )
                    {
                        try
                        {
                            // IsRandomizable picks AnchoredShuffle. Otherwise only the
                            // IsReverseRandomizable key led here, so ReverseAnchoredShuffle is
                            // used. Both are keyed on IsAnchored.
                            var shuffledCategories = question.IsRandomizable ? answerPaths.AnchoredShuffle(x => x.IsAnchored).ToList() : answerPaths.ReverseAnchoredShuffle(x => x.IsAnchored).ToList();
                            //Limit the number of categories
                            if (question.RandomCategoryCount > 0)
                            {
                                //Get a sample balanced by the distribution data
                                var distributionDictionary = shuffledCategories.ToDictionary(a => a, a =>
                                {
                                    //Get the distribution value for this category
                                    var distKey = string.Join("_", new[] { question.Name, a.Category });
                                    // Keys join the question name and category with "_", e.g.
                                    // "Q5_Red". A category with no entry, or no data at all,
                                    // counts as 0.
                                    var dist = context.EvenDistributionData?
                                        .Where(d => d.Key == distKey)
                                        .Select(d => d.Value)
                                        .FirstOrDefault();
                                    return dist ?? 0;
                                });
                                // Categories closest to the lowest count come first. Example: A=5,
                                // B=2, C=3 gives min 2 and distances 3, 0 and 1, so a
                                // RandomCategoryCount of 2 keeps B and C. With no paths, Min
                                // throws, and the catch below falls back to the plain answers.
                                var minDistribution = distributionDictionary.Values.Min();
                                var limitedPaths = distributionDictionary
                                                    .OrderBy(d => Math.Abs(d.Value - minDistribution))
                                                    .Take(question.RandomCategoryCount)
                                                    .Select(d => d.Key)
                                                    .ToList();
                                
                                //Add those additional ones that are anchored.
                                var additionals = shuffledCategories.Where(p => p.IsAnchored && !limitedPaths.Any(x => p.ResultCategory == x.ResultCategory)).ToList();
                                if (additionals.Any())
                                {
                                    limitedPaths.AddRange(additionals);
                                }
                                shuffledCategories = limitedPaths;
                            }
                            answers = shuffledCategories
                                        .Select(x => x.DisplayResultCategory ? x.ResultCategory : x.Category)
                                        .ToList();
                            res.IsShuffled = true;
                            res.ShuffledAnswers = shuffledCategories;
                        }
                        catch (Exception ex)
                        {
                            Logger.Log("Failed to shuffle", LogSeverity.Error, ex);
                            // On failure the labels come from lq.Answers in stored order.
                            // IsShuffled stays false, and ShuffledAnswers is later filled from the
                            // unshuffled paths.
                            answers = lq.Answers.Select(x => x.Category).ToList();
                        }
                        // For MobileWeb and App polls the text is not rebuilt with the answer
                        // labels; it stays the loop-merged or original text.
                        if (context.Poll.PollMethod != "MobileWeb" 
                            && context.Poll.PollMethod != "App")
                        {
                            res.Text = this.BuildQuestionText(textOverride, lq.Language, answers, question.RandomCategoryCount);
                        }
                    }
                }
            }
            else if (question.IsDynamicAnswers && answerPaths != null && answerPaths.Any())
            {
                if(question.QuestionType == "MultiChoice" || question.QuestionType == "ChooseAllThatApply")
                {
                    try
                    {
                        // Dynamic answers keep the path order. ShuffledAnswers is still set, but
                        // IsShuffled is false.
                        answers = answerPaths
                                      .Select(x => x.DisplayResultCategory ? x.ResultCategory : x.Category)
                                      .ToList();
                        res.IsShuffled = false;
                        res.ShuffledAnswers = answerPaths;
                    }
                    catch (Exception ex)
                    {
                        Logger.Log("Failed to shuffle", LogSeverity.Error, ex);
                        answers = answerPaths.Select(x => x.Category).ToList();
                    }
                    if (context.Poll.PollMethod != "MobileWeb"
                        && context.Poll.PollMethod != "App")
                    {
                        res.Text = this.BuildQuestionText(textOverride, lq.Language, answers, question.RandomCategoryCount);
                    }
                        
                }
            }
            // This covers the cases where no branch set the list, a question type not listed, or a
            // set list that was empty.
            if((res.ShuffledAnswers == null || !res.ShuffledAnswers.Any()))
            {
                res.ShuffledAnswers = answerPaths;
            }
            //Check for randomize columns
            if(question.Metadata != null 
                && question.Metadata.TryGetValue("RandomizeColumns", out var shouldRandomize)
                && (shouldRandomize ?? "false").ToLower() == "true")
            {
                //Get the first answer
                var firstAnswer = res.ShuffledAnswers
                                    .FirstOrDefault(x => !x.IsNone);
                // With no non-None answer, the columns are left as they are.
                if(firstAnswer != null)
                {
                    //Pick the columns from the first answer and suffle those
                    var shuffledColumns = firstAnswer.RuleColumns
                                            .AnchoredShuffle(x => x.IsAnchored)
                                            .ToList();
                    // Every path gets the same shuffled list instance, so the column order stays
                    // aligned across all rows of a matrix.
                    res.ShuffledAnswers.ForEach(p =>
                    {
                        p.RuleColumns = shuffledColumns;
                    });
                }
            }
            // UpdateText runs after all merging and rebuilding. A null result stays null instead
            // of being trimmed.
            res.Text = UpdateText(context, res.Text)?.Trim();
            return res;
        }

        /// <summary>
        /// The language choices come from the first question whose language question has a
        /// CultureLanguage answer. If no question matches, an empty list is returned.
        /// </summary>
        protected virtual IEnumerable<Answer> GetChangeLanguageAnswers(QuavivioSurveyContext context)
        {
            var answers = new List<Answer>();
            //Collect the available languages
            var qn = context.Questions.FirstOrDefault(x => 
               x.LanguageQuestions?.Any(l => l.Answers?.Any(a => a.Discriminator == ERuleType.CultureLanguage) == true) == true);
            var lq = GetLanguageQuestion(context, qn);
            if(qn != null)
            {
                //Return a list of answer objects
                answers = CreateAnswers(lq.Answers, qn).ToList();
            }
            return answers;
        }

        protected virtual IEnumerable<Answer> CreateAnswers(IEnumerable<RuleModel> paths, QuestionModel qn)
        {
            var answers = new List<Answer>();
            // Order is 1-based and goes up for every rule, whatever its type.
            var order = 1;
            if (paths != null)
            {
                foreach (var rule in paths)
                {
                    var answer = new Answer()
                    {
                        Category = ((qn?.DisplayResultCategory == true) || rule.DisplayResultCategory) ? rule.ResultCategory : rule.Category,
                        ResultCategory = rule.ResultCategory,
                        Order = order++,
                        AnswerType = rule.AnswerType.ToString()
                    };
                    // Culture is set only for rules whose next action changes the language.
                    if(rule.NextAction?.NextActionType == ENextActionType.ChangeLanguage)
                    {
                        answer.Culture = rule.NextAction.Culture;
                    }
                    if (rule.Discriminator == ERuleType.BetweenRule)
                    {
                        answer.RuleType = "BetweenRule";
                        answer.MaxValue = rule.MaximumValue;
                        answer.MinValue = rule.MinimumValue;
                    }
                    else if (rule.Discriminator == ERuleType.ContainsRule)
                    {
                        answer.RuleType = "ContainsRule";
                        answer.Metadata = rule.ImageMetadata ?? new Dictionary<string, string>();
                    }
                    else if (rule.Discriminator == ERuleType.AnyStringRule)
                    {
                        answer.RuleType = "AnyStringRule";
                        // For string rules, MaxValue and MinValue hold the allowed lengths, and a
                        // missing length becomes 0.
                        answer.MaxValue = rule?.MaxLength ?? 0;
                        answer.MinValue = rule?.MinLength ?? 0;
                    }
                    // The answer gets a copy of ImageMetadata, so the additions below leave the
                    // rule unchanged. Add throws if a rule metadata key already exists in ImageMetadata.
                    answer.Metadata = rule.ImageMetadata != null ? new Dictionary<string, string>(rule.ImageMetadata) : new Dictionary<string, string>();
                    if (rule.Metadata?.Keys?.Count > 0)
                    {
                        foreach (var key in rule.Metadata.Keys)
                        {
                            answer.Metadata.Add(key, rule.Metadata[key]);
                        }
                    }
                    if (rule.RuleColumns != null && rule.RuleColumns.Any())
                    {
                        // Column names are joined with "^", e.g. "Low^High". ColumnImage uses the
                        // same positions, with an empty entry where a column has no RequestUri
                        // (e.g. "^uri"), so a client can match them by index.
                        answer.Metadata.AddOrUpdate("Columns", String.Join("^", rule.RuleColumns.Select(x => x.Column)));
                        var isNoneColumns = rule.RuleColumns
                                                  .Where(x => x.IsNone)
                                                  .Select(x => x.Column);
                        if (isNoneColumns.Any())
                        {
                            answer.Metadata.AddOrUpdate("IsNoneColumns", String.Join("^", isNoneColumns));
                        }
                        answer.Metadata.AddOrUpdate("ColumnImage", String.Join("^",
                                                  rule.RuleColumns.Select(
                                                      x => x.ColumnImageMetadata != null && x.ColumnImageMetadata.ContainsKey("RequestUri") ? x.ColumnImageMetadata["RequestUri"] : "")));
                    }
                    if (rule.Triggers != null)
                    {
                        // The answer gets its own list of the triggers, separate from the rule's
                        // collection.
                        answer.Triggers = rule.Triggers.Select(x => x).ToList();
                    }
                    answer.IsEvoked = rule.IsEvoked;
                    answers.Add(answer);
                }
            }
            return answers;
        } 
        private bool IsInterviewerSurvey(QuavivioSurveyContext context)
        {
            // True only for App polls whose TaskType is CATI or CAPI.
            return context.Poll.PollMethod == "App" && (context.Poll.TaskType == "CATI" || context.Poll.TaskType == "CAPI");
        }
        #endregion
    }
}
