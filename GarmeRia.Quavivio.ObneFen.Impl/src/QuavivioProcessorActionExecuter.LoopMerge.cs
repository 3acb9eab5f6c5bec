/*
 * Builds loop-merge combinations and rewrites loop placeholders in question text for the survey
 * action executer. GetFieldsFromLoopActionOption turns a loop option into LoopComboItem entries,
 * taken from its static fields, the user's demographics or the user's answered responses.
 * HasMatchingResponse then keeps a combination only when its loop-merge items agree with the
 * active responses and recorded question loops. The ProcessLoopMergeText overloads first turn
 * named tags into numbered slots, then fill those slots from a loop's placeholder values, walking
 * up parent loops. GetGroupResponses separately flattens the answers of a shared-view question
 * group into one string per question.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    // Implementaiton : IQuavivioProcessorActionExecuter
    public partial class QuavivioProcessorActionExecuter : IQuavivioProcessorActionExecuter
    {
        /// <summary>
        /// True only for a "Question" option whose PlaceholderTag equals the Name of an existing
        /// question that, either itself or through its group, is flagged IsLoopMerge. The lookup is
        /// by Name alone, unlike GetFieldsFromLoopActionOption, which also checks
        /// ExternalMappingIds.
        /// </summary>
        private bool IsPullingFromLoopMergeQuestion(QuavivioSurveyContext context, LoopActionOption loopOption)
        {
            if (loopOption.Type == "Question")
            {
                var existingQuestion = context.Questions.FirstOrDefault(q => q.Name == loopOption.PlaceholderTag);
                if (existingQuestion != null)
                {
                    if (!(existingQuestion?.IsLoopMerge == true) && !(existingQuestion?.QuestionGroup?.IsLoopMerge == true))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A combination with no loop-merge items passes unchanged. Otherwise its items are split
        /// into nested (loop-merge) and unnested ones, and each part is checked against active
        /// responses whose QuestionName equals the item's tag.
        /// </summary>
        private bool HasMatchingResponse(QuavivioSurveyContext context, IEnumerable<LoopComboItem> combo)
        {
            var nestedCombo = combo.Where(x => IsPullingFromLoopMergeQuestion(context, x.LoopOption));
            if (!nestedCombo.Any()) return true;

            var unnestedCombo = combo.Where(x => !IsPullingFromLoopMergeQuestion(context, x.LoopOption));

            var nestedResponses = context.UserPollState.ActiveResponses
                .Where(r => nestedCombo.Any(x => x.LoopOption.PlaceholderTag == r.QuestionName)).ToList();
            var nonNestedResponses = context.UserPollState.ActiveResponses
                .Where(r => unnestedCombo.Any(x => x.LoopOption.PlaceholderTag == r.QuestionName)).ToList();

            var comboString = string.Join(", ", combo.Select(x => $"{x.LoopOption.PlaceholderTag}:{x.MatchedValue}"));

            // Rejects the combination when none of its nested values appear among the matched
            // values of the nested responses. For example, {Brand:A, Color:Red} with Brand nested
            // is dropped if no Brand response matched "A".
            if (nestedCombo.All(x => !nestedResponses.Any(res =>
                res.Matches.Any(m => m.MatchedValues.Any(v => v.Value == x.MatchedValue)))))
            {
                Logger.Log($"Filtering out nested loop combination '{comboString}'");
                return false;
            }

            // If there are no unnested items, nonNestedResponses is empty as well, so this only
            // rejects when unnested items exist but none of their tags has an active response.
            if (nonNestedResponses.Any() != unnestedCombo.Any())
            {
                Logger.Log($"Filtering out nested loop combination '{comboString}'");
                return false;
            }

            // Accepts on the first nested response whose question loop, found by LoopId across all
            // loops, satisfies two conditions. The loop's PlaceholderTagValues must contain some
            // unnested value, or there must be no unnested items. The response must also match a
            // nested value. Responses without a recorded loop are skipped.
            foreach (var res in nestedResponses)
            {
                var loop = context.UserPollState.QuestionLoops.SelectMany(l => l.Value)
                    .FirstOrDefault(l => l.LoopId == res.LoopId);
                if (loop != null)
                {
                    if (!unnestedCombo.Any() || unnestedCombo.Any(x => loop.PlaceholderTagValues.Contains(x.MatchedValue)))
                    {
                        if (nestedCombo.Any(x => res.Matches.Any(m => m.MatchedValues.Any(v => v.Value == x.MatchedValue))))
                        {
                            Logger.Log($"Allowing nested loop combination '{comboString}'");
                            return true;
                        }
                    }
                }
            }

            Logger.Log($"Filtering out nested loop combination '{comboString}'");
            return false;
        }

        /// <summary>
        /// Turns each named tag into a positional slot. For a tag "#Brand#" with Order 0, Trim
        /// strips '#', '{' and '}' from the ends to give "Brand", so both "{Brand}" and "#Brand#"
        /// in the text become "{0}". With no options the text is returned unchanged and only a
        /// warning is logged.
        /// </summary>
        private string ProcessLoopMergeText(string questionText, NextAction loopAction)
        {
            if (loopAction?.LoopActionOptions?.Any() == true)
            {
                foreach (var option in loopAction.LoopActionOptions)
                {
                    questionText = questionText
                        .Replace($"{{{option.PlaceholderTag.Trim(new char[] { '#', '{', '}' })}}}", $"{{{option.Order}}}")
                        .Replace($"#{option.PlaceholderTag.Trim(new char[] { '#', '{', '}' })}#", $"{{{option.Order}}}");
                }
            }
            else
            {
                if (loopAction == null)
                {
                    Logger.Log("No Question LoopAction option found!", LogSeverity.Warning);
                }
                else
                {
                    Logger.Log("Question LoopAction option found. But missing LoopActionOptions", LogSeverity.Warning);
                }
            }
            return questionText;
        }

        /// <summary>
        /// The action's tags must become slots before they are filled from the loop's values. The
        /// slot fill replaces every numbered slot it finds, so the parent's tags, rewritten
        /// afterwards, receive the parent loop's values rather than the child's.
        /// </summary>
        private string ProcessLoopMergeText(string questionText, NextAction loopAction, QuestionLoop loopOption)
        {
            questionText = ProcessLoopMergeText(questionText, loopAction);
            if (loopOption != null)
            {
                questionText = ProcessLoopMergeText(questionText, loopOption);
                if (loopOption.ParentLoop != null)
                {
                    questionText = ProcessLoopMergeText(questionText, loopOption.ParentLoop.NextAction, loopOption.ParentLoop);
                };
            }
            return questionText;
        }

        /// <summary>
        /// Fills slots from this loop's values and then from each ancestor's. Ancestors only affect
        /// slots that the nearer loop's fill left behind.
        /// </summary>
        private string ProcessLoopMergeText(string questionText, QuestionLoop loopOption)
        {
            questionText = ProcessLoopMergeText(questionText, loopOption.PlaceholderTagValues);
            if (loopOption.ParentLoop != null)
            {
                questionText = ProcessLoopMergeText(questionText, loopOption.ParentLoop);
            }
            return questionText;
        }

        /// <summary>
        /// Each "{n}" takes the n-th parameter, and an index past the end becomes empty text. For
        /// example, "{0} vs {2}" with ["A","B"] gives "A vs ". A repeated slot is fully replaced on
        /// its first match, so later matches of it change nothing.
        /// </summary>
        private string ProcessLoopMergeText(string questionText, IEnumerable<string> parameters)
        {
            if (string.IsNullOrEmpty(questionText))
            {
                return questionText;
            }
            var matches = Regex.Matches(questionText, @"\{(\d+)\}");
            foreach (System.Text.RegularExpressions.Match match in matches)
            {
                int index = int.Parse(match.Groups[1].Value);
                string value = parameters.ElementAtOrDefault(index);
                questionText = questionText.Replace($"{{{index}}}", value ?? "");
            }
            return questionText;
        }

        /// <summary>
        /// Worked values: n=1 gives (91-10)%10-1 = 0, which is "st". n=22 gives (12-10)%10-1 = 1,
        /// which is "nd". n=11 gives (1-10)%10-1 = -10, because C# remainders keep the dividend's
        /// sign, so the index is out of range and the result is "th". The same happens for 12, 13
        /// and 111.
        /// </summary>
        private string GetOrdinalSuffix(int n)
        {
            string[] suffixes = new string[3] { "st", "nd", "rd" };
            int mod = (((Math.Abs(n) + 90) % 100) - 10) % 10 - 1;
            if (mod >= 0 && mod < suffixes.Length)
            {
                return suffixes[mod];
            }
            return "th";
        }

        /// <summary>
        /// The "Question" branch starts from the option's static Fields and replaces them only when
        /// answered responses exist and QuestionFieldsType is "Numeric", Answered_State or
        /// "Unanswered". Any other option type yields an empty list.
        /// </summary>
        private IEnumerable<LoopComboItem> GetFieldsFromLoopActionOption(QuavivioSurveyContext context, LoopActionOption loopOption, IEnumerable<ContextUserResponse> answeredResponses = null)
        {
            IEnumerable<LoopComboItem> accumulatedCombo = new List<LoopComboItem>();
            if (loopOption.Type == "Question")
            {
                accumulatedCombo = loopOption.Fields.Select(f => new LoopComboItem() { MatchedValue = f, LoopOption = loopOption, MatchedKeyValue = f, OriginalCategory = f });
                // Finds the source question by name or by one of its '|'-separated
                // ExternalMappingIds, excluding loop-merge questions and questions in loop-merge
                // groups.
                var existingQuestion = context.Questions.FirstOrDefault(q => (q.Name == loopOption.PlaceholderTag || (q.ExternalMappingIds ?? "").Split('|').Contains(loopOption.PlaceholderTag)) && !q.IsLoopMerge && q.QuestionGroup?.IsLoopMerge != true);
                // When no responses are passed in, only answered responses are used. They are
                // limited to the current question group unless there is no current group or the
                // response has no group id.
                answeredResponses = answeredResponses
                    ?? context.UserPollState.ActiveResponses
                        .Where(r => r.State == Answered_State
                            && (r.QuestionId == (existingQuestion?.Id ?? 0) || r.QuestionName == loopOption.PlaceholderTag)
                            && (context.UserPollState.CurrentUserResponse?.QuestionGroupId == null || r.QuestionGroupId == null || r.QuestionGroupId == context.UserPollState.CurrentUserResponse.QuestionGroupId)).ToList();
                // The aggregation-reporting treatment needs both a language version in the user's
                // current language and the question type "AggregationReporting".
                var languageQuestion = existingQuestion?.LanguageQuestions.FirstOrDefault(lq => context.UserPollState.Language != null && lq.Language == context.UserPollState.Language);
                var isAggregationReportingQuestion = languageQuestion != null && existingQuestion.QuestionType == "AggregationReporting";

                if (UtilityExtensions.Any(answeredResponses))
                {
                    if (loopOption.QuestionFieldsType == "Numeric")
                    {
                        IEnumerable<LoopComboItem> numericLoopItems = new List<LoopComboItem>();

                        // Creates one item per match, so several matches of the same response
                        // share that response's index as Order. catKey appends the first matched
                        // key, so category "Sizes" with key "L" becomes "Sizes::L". A value of
                        // "45%" becomes "45 ", which float.Parse reads as 45, stored as "45".
                        numericLoopItems = answeredResponses.SelectMany((r, i) => r.Matches.Select(m =>
                        {
                            var catKey = string.IsNullOrEmpty(m.MatchedValues.FirstOrDefault()?.Key) ? m.OriginalCategory : m.OriginalCategory + "::" + m.MatchedValues.FirstOrDefault().Key;
                            var percentConverted = m.QuestionType == "AggregationReporting" && m.MatchedValues.FirstOrDefault()?.Value.IndexOf('%') > -1;

                            return new LoopComboItem()
                            {
                                Order = i,
                                MatchedValue = percentConverted ? (float.Parse(m.MatchedValues.FirstOrDefault().Value.Replace('%', ' '))).ToString() : m.MatchedValues.FirstOrDefault()?.Value,
                                LoopOption = loopOption,
                                MatchedKeyValue = isAggregationReportingQuestion ? catKey : null,
                                OriginalCategory = isAggregationReportingQuestion ? m.MatchedValues.FirstOrDefault()?.Value : catKey,
                                QuestionId = r.QuestionId,
                                Full = r,
                                GroupResponses = r.GroupQuestionResponses.ToList(),
                                QuestionOpenEnded = m.QuestionOpenEnded,
                                QuestionType = m.QuestionType
                            };
                        }

                        )).ToList();

                        accumulatedCombo = numericLoopItems.ToList();

                    }
                    if (loopOption.QuestionFieldsType == Answered_State || loopOption.QuestionFieldsType == "Unanswered")
                    {
                        var matchAnswered = loopOption.QuestionFieldsType == Answered_State;
                        accumulatedCombo = loopOption.Fields.SelectMany(f =>
                        {
                            // Each field yields exactly one item. The field is looked up in the
                            // first match of each response by key, or by value when the key is
                            // null. Answered mode takes the first response that has the field and
                            // Unanswered mode the first that lacks it; the item text is that
                            // response's QuestionText, or the field itself when none is found.
                            var val = answeredResponses?.FirstOrDefault(response => (response.Matches?.FirstOrDefault(m => (m.MatchedKeyValue ?? m.MatchedValue) == f) != null) == matchAnswered);
                            return new List<LoopComboItem>() { new LoopComboItem() { MatchedValue = val?.QuestionText ?? f, LoopOption = loopOption, MatchedKeyValue = val?.QuestionText ?? f, OriginalCategory = val?.QuestionText ?? f } };
                        }).ToList();

                        // All three properties of these items hold the same text, so duplicates
                        // appear when fields repeat or resolve to the same QuestionText.
                        // DistinctBy keeps the first occurrence of each.
                        var accumulatedComboDistinct = accumulatedCombo.DistinctBy(t => String.Join("::", t.OriginalCategory, t.MatchedValue)).ToList();

                        if (accumulatedComboDistinct.Count() != accumulatedCombo.Count())
                        {
                            Logger.Log("Error! Found dups while creating loops", LogSeverity.Warning);

                            accumulatedCombo = accumulatedComboDistinct.ToList();
                        }
                    }

                }
            }
            else if (loopOption.Type == "Demographic")
            {
                // The demographic value is split on '|'. A missing tag splits "" into a single
                // empty entry, producing one item with an empty MatchedValue rather than an empty
                // list.
                var demographics = GetAllUserDemographics(context.UserPollState.UserExistingDemographics, context.UserPollState.UserPollStateDemographics);

                accumulatedCombo = ((demographics != null && demographics.ContainsKey(loopOption.PlaceholderTag))
                    ? demographics[loopOption.PlaceholderTag]
                    : "").Split(new char[] { '|' })
                .Select(
                          (x, i) =>
                          {
                              var v = x;
                              var isKeyValue = KeyValueHelper.IsKeyValue(x);
                              if (isKeyValue)
                              {
                                  v = KeyValueHelper.GetValue(x);
                              }

                              // For key-value entries, MatchedValue gets only the value part while
                              // OriginalCategory keeps the raw entry.
                              return new LoopComboItem() { Order = i, MatchedValue = v, LoopOption = loopOption, MatchedKeyValue = v, OriginalCategory = isKeyValue ? x : v };
                          }
                    ).ToList();
            }
            else if (loopOption.Type == "Custom")
            {
                accumulatedCombo = loopOption.Fields.Select(
                                (x, i) =>
                                {
                                    var v = x;
                                    var isKeyValue = KeyValueHelper.IsKeyValue(x);
                                    if (isKeyValue)
                                    {
                                        v = KeyValueHelper.GetValue(x);
                                    }

                                    return new LoopComboItem() { Order = i, MatchedValue = v, LoopOption = loopOption, MatchedKeyValue = v, OriginalCategory = isKeyValue ? x : v };
                                }
                            ).ToList();
            }

            return accumulatedCombo;
        }

        /// <summary>
        /// Only shared-view groups produce entries; questions with Order 1 are left out. A response
        /// belongs to a question when its QuestionId equals either the question's Id or its
        /// PollQuestionInstanceId.
        /// </summary>
        private Dictionary<string, string> GetGroupResponses(QuavivioSurveyContext context, QuestionGroupModel questionGroup)
        {
            if (!context.Questions.Any() || questionGroup?.IsSharedView != true)
            {
                return new Dictionary<string, string>();
            }

            var responses = context.UserPollState.ActiveResponses;

            var fields = context.Questions.Where(q => q.Order > 1 && q.QuestionGroup?.Id == questionGroup.Id)
                .SelectMany(q =>
                {
                    return responses.Where(r => r.QuestionId == q.Id || r.QuestionId == q.PollQuestionInstanceId).SelectMany(r =>
                    {
                        return r.Matches.Select(m =>
                        {
                            // When the joined values differ from the category, the category is
                            // shown with the values in brackets: category "Color" with Red and
                            // Blue gives "Color [Red,Blue]", while a lone "Red" under category
                            // "Red" stays "Red".
                            var values = string.Join(",", m.MatchedValues.Select(mv => mv.Value));

                            return new
                            {
                                Id = r.Id,
                                QuestionId = r.QuestionId,
                                QuestionText = r.QuestionText,
                                QuestionType = q.QuestionType,
                                FormType = q.FormType,
                                AnswerValues = values != m.OriginalCategory
                                    ? $"{m.OriginalCategory} [{values}]"
                                    : values
                            };

                        });

                    });
                }).OrderBy(r => r.Id);
            // Keys take the form "QuestionId::QuestionText". Values are "QuestionType::FormType::"
            // followed by that question's answers in response-Id order joined by '|', with the
            // type and form taken from the first entry.
            return fields
                .GroupBy(g => g.QuestionId + "::" + g.QuestionText, r => r)
                .ToDictionary(g => g.Key, g =>
                {
                    var f = g.FirstOrDefault();
                    if (f != null)
                    {
                        return $"{f.QuestionType}::{f.FormType}::{string.Join("|", g.Select(x => x.AnswerValues))}";
                    }
                    return "";
                })
            ;
        }
    }
}
