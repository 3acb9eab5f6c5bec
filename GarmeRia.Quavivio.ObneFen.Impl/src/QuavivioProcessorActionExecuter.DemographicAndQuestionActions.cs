/*
 * Carries out three next-actions of the survey processor: saving a respondent's answer as a
 * demographic value, and sending either a randomly chosen question or a question chosen by id. The
 * demographic path reads the current user response from the shared UserPollState. It takes a value
 * from the first match, reshapes it for multi-choice, location or cascading answers, and writes it
 * into UserPollStateDemographics, adding a loop sequence number to the key when inside a question
 * loop. Both send paths fetch a QuestionModel, build its result with GetQuestionResult and stamp
 * it successful, or return an ErroredOut result when no question comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanguageQuestionModel = GarmeRia.Quavivio.ObneFen.Common.Models.LanguageQuestionModel;
using NextAction = GarmeRia.Quavivio.ObneFen.Common.Models.NextAction;
using Newtonsoft.Json;
using QuestionModel = GarmeRia.Quavivio.ObneFen.Common.Models.QuestionModel;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Quavivio.ObneFen.Common.Results;
using Match = GarmeRia.Quavivio.ObneFen.Common.Client.Match;
using MatchedValue = GarmeRia.Quavivio.ObneFen.Common.Client.MatchedValue;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    public partial class QuavivioProcessorActionExecuter : IQuavivioProcessorActionExecuter
    {
        /// <summary>
        /// Works out a demographic key and value from the current response and stores it, then
        /// marks the response as demographic data and always reports success with the
        /// UpdateDemographicAction type.
        /// </summary>
        protected virtual IActionExecuterResult ExecuteUpdateDemographicAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            // Stays null when the response has no matches, so later steps fall back to AnswerText
            // or leave the value unset.
            string value = null;

            // Starts as the bare field name and gets a 1-based loop number appended below when a
            // loop is active.
            string itemKeyWithSeq = action.UserDemographicField;

            // For each loop array, takes the position of the current LoopId among its distinct
            // loop ids and keeps the highest position; with no arrays at all FirstOrDefault yields
            // 0.
            if (context.UserPollState.QuestionLoop != null)
            {
                // this is inside a loop, maintain sequence
                string loopId = context.UserPollState.QuestionLoop.LoopId;
                // get the loop number from data
                int loopIndex = context.UserPollState.QuestionLoops.Values.Select(arr => arr.DistinctBy(x => x.LoopId).IndexOf(x => x.LoopId == loopId)).ToArray().OrderByDescending((int i) => i).FirstOrDefault();
                // Example: field "Region" with loop index 1 becomes "Region2"; index 0 gives
                // "Region1".
                itemKeyWithSeq += (loopIndex + 1).ToString();
            }

            // By default the first match's Category is the value, and UseMatchedValue swaps in
            // that match's first matched value when there is one.
            if (context.UserPollState.CurrentUserResponse?.Matches != null &&
                context.UserPollState.CurrentUserResponse.Matches.Any())
            {
                value = context.UserPollState.CurrentUserResponse.Matches.First().Category;

                if (action.UseMatchedValue &&
                    context.UserPollState.CurrentUserResponse.Matches.First().MatchedValues != null && context.UserPollState.CurrentUserResponse.Matches.First().MatchedValues.Any())
                {
                    value = context.UserPollState.CurrentUserResponse.Matches.First().MatchedValues.First().Value;
                }
            }

            // For open-ended, open-ended multi-choice and numeric responses, the first matched
            // value replaces the category even when UseMatchedValue is off.
            if (context.UserPollState.CurrentUserResponse.QuestionType == "OpenEnded" ||
                context.UserPollState.CurrentUserResponse.QuestionType == "OpenEndedMultiChoice" ||
                context.UserPollState.CurrentUserResponse.QuestionType == "Numeric" || action.UseMatchedValue)
            {
                if (context.UserPollState.CurrentUserResponse.Matches != null &&
                    context.UserPollState.CurrentUserResponse.Matches.Any() &&
                    context.UserPollState.CurrentUserResponse.Matches.First().MatchedValues != null &&
                    context.UserPollState.CurrentUserResponse.Matches.First().MatchedValues.Any())
                {
                    // get the value of the first match
                    value = context.UserPollState.CurrentUserResponse.Matches.First().MatchedValues.First().Value;

                    // The "Answers" metadata entry is a JSON list of Answer; the entry whose
                    // Category equals the matched value supplies its ResultCategory instead, e.g.
                    // matched "B" with {Category "B", ResultCategory "Blue"} stores "Blue".
                    if (context.UserPollState.CurrentUserResponse.QuestionType == "OpenEndedMultiChoice" &&
                        context.UserPollState.CurrentUserResponse.Metadata != null &&
                        context.UserPollState.CurrentUserResponse.Metadata.ContainsKey("Answers"))
                    {
                        var openEndedMultiChoiceAnswers = JsonConvert.DeserializeObject<List<Answer>>(
                            context.UserPollState.CurrentUserResponse.Metadata["Answers"]);
                        if (openEndedMultiChoiceAnswers != null && openEndedMultiChoiceAnswers.Any())
                        {
                            var answer = openEndedMultiChoiceAnswers.FirstOrDefault(x => x.Category == value);
                            if (answer != null && !string.IsNullOrEmpty(answer.ResultCategory))
                            {
                                value = answer.ResultCategory;
                            }
                        }
                    }
                }
            }

            // if question type is getlocation, only get lat and long so we don't go over value limits
            if (!string.IsNullOrEmpty(value) && context.UserPollState.CurrentUserResponse.QuestionType == "GetLocation")
            {
                // Splits on commas or semicolons and keeps the first two parts, e.g.
                // "12.5;-7.3,100" becomes "12.5,-7.3".
                value = string.Join(",", value.Split(new char[] { ',', ';' }).Take(2));
            }


            // Cascading answers are fanned out into numbered keys, one per colon-separated level,
            // and the value computed above is not used on this path.
            if (context.UserPollState.CurrentUserResponse.FormType == "Cascading" &&
                context.UserPollState.CurrentUserResponse.Matches != null && context.UserPollState.CurrentUserResponse.Matches.Any() &&
                !string.IsNullOrEmpty(itemKeyWithSeq))
            {
                //demographicvalue : may be in the form of regionId1:regionId2 (from test polls) or Region1:Region2 (from old sqlite)
                Match bestMatch = context.UserPollState.CurrentUserResponse.Matches.First();
                // Prefers the first matched value, but only keeps it if it holds a colon;
                // otherwise the match Category is tried.
                string demographicValue = bestMatch.MatchedValues?.FirstOrDefault()?.Value;

                if (demographicValue == null || !demographicValue.Contains(":"))
                {
                    demographicValue = bestMatch.Category;
                }

                // When neither source holds a colon, or the text is one repeated character such as
                // ":::", the raw AnswerText is split instead.
                if (!demographicValue.Contains(":") || (demographicValue.Contains(":") && demographicValue.Distinct().Count() == 1))
                {
                    demographicValue = context.UserPollState.CurrentUserResponse.AnswerText;
                }

                // Example: "North:Lake" gives ["North", "Lake"]; text without a colon gives a
                // single element.
                List<string> final = demographicValue.Split(new char[] { ':' }).ToList();//split with respect to the specified seperator string

                //make the splitted demographics then
                //Example: Admin1: Region1, Admin2: Region2 

                for (int i = 0; i < final.Count; i++)
                {
                    // Reset on every pass so the trim below never builds on the previous level's
                    // key.
                    string keyName = itemKeyWithSeq;
                    //if second demographics then appent 2 to the itemKeyWithSeq
                    //Example  Region12: Region2, Meaning consider Last character if it is Number eg:1 then Trim it
                    //Note:- In this case "DemographicField": column of the question table contains only demographic name eg: Region without any int
                    if (itemKeyWithSeq.EndsWith("1"))
                    {
                        keyName = keyName.TrimEnd('1');
                    }

                    // Indexer assignment overwrites any earlier value stored under the same key.
                    context.UserPollState.UserPollStateDemographics[keyName + (i + 1).ToString()] = final[i];

                }
            }
            else
            {
                string demographicFormula;
                // Checks in a fixed order: DemographicFormula metadata wins, then
                // DemographicScript, and only without either is the plain value stored.
                if (pqi.Metadata != null && pqi.Metadata.TryGetValue("DemographicFormula", out demographicFormula))
                {
                    try
                    {
                        // An empty or null result leaves the stored demographic unchanged, and any
                        // exception is logged and swallowed, so the action still reports success.
                        string demographicValue = PathProcessor.EvaluateExpression(context, demographicFormula);
                        if (!string.IsNullOrEmpty(demographicValue))
                        {
                            context.UserPollState.UserPollStateDemographics[itemKeyWithSeq] = demographicValue;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(
                            $"Error Executing jsScript for poll {pqi.PollId}. QuestionName {pqi.Name}.", ex);
                    }
                }
                else
                {
                    string demographicScript;
                    if (pqi.Metadata != null && pqi.Metadata.TryGetValue("DemographicScript", out demographicScript))
                    {
                        try
                        {
                            // The value picked above is passed into the script context, so the
                            // script can transform the matched answer.
                            QuaviVioJSContext jsContext = context.ToQuaviVioJSContext(value);
                            string demographicValue = ScriptInterpreter.EvaluateString(
                                demographicScript,
                                jsContext);
                            if (!string.IsNullOrEmpty(demographicValue))
                            {
                                context.UserPollState.UserPollStateDemographics[itemKeyWithSeq] = demographicValue;
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Log(
                                $"Error Executing jsScript for poll {pqi.PollId}. QuestionName {pqi.Name}.", ex);
                        }
                    }
                    else
                    {
                        // Falls back to the respondent's raw AnswerText when no match value was
                        // found.
                        context.UserPollState.UserPollStateDemographics[itemKeyWithSeq] =
                            string.IsNullOrEmpty(value) ? context.UserPollState.CurrentUserResponse.AnswerText : value;
                    }
                }
            }

            context.UserPollState.CurrentUserResponse.IsDemographicData = true;
            // Records the bare field name, not the loop-sequenced key used for storage.
            context.UserPollState.CurrentUserResponse.DemographicField = action.UserDemographicField;

            return new BaseActionExecutorResult()
            {
                IsSuccess = true,
                ActionType = ENextActionType.UpdateDemographicAction
            };
        }
        /// <summary>
        /// Picks the next question at random, turns it into a question result and tags it with the
        /// action's type; a null pick means there is nothing left to send.
        /// </summary>
        protected virtual IActionExecuterResult ExecuteSendRandomQuestionAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            QuestionModel pollQuestionInstance = GetNextRandomQuestion(action, context, pqi, lq);
            if (pollQuestionInstance == null)
            {
                return new BaseActionExecutorResult()
                {
                    ActionType = ENextActionType.ErroredOut,
                    InternalErrorMessage = "NextRandomQuestion Action set at the last Question!"
                };
            }

            // generate the question result for this poll question instance
            IActionExecuterResult result = GetQuestionResult(context, pollQuestionInstance);
            ((BaseActionExecutorResult)result).IsSuccess = true;
            ((BaseActionExecutorResult)result).ActionType = action.NextActionType;
            // The result is cast to BaseActionExecutorResult to set IsSuccess and to copy
            // NextActionType from the action, so the caller sees the action type it dispatched.
            return result;

        }

        /// <summary>
        /// Looks the question up by PollQuestionInstanceId in the context's question list; no match
        /// yields an ErroredOut result instead of a question.
        /// </summary>
        protected virtual IActionExecuterResult ExecuteSendQuestionAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            QuestionModel pollQuestionInstance = GetQuestionById(action.PollQuestionInstanceId, context.Questions);
            if (pollQuestionInstance == null)
            {
                return new BaseActionExecutorResult()
                {
                    ActionType = ENextActionType.ErroredOut,
                    InternalErrorMessage = "NextQuestion Action set at the last Question!"
                };
            }

            // generate the question result for this poll question instance
            IActionExecuterResult result = GetQuestionResult(context, pollQuestionInstance);
            ((BaseActionExecutorResult)result).IsSuccess = true;
            ((BaseActionExecutorResult)result).ActionType = action.NextActionType;
            // Same shaping as the random send: success flag set and ActionType taken from the
            // action's NextActionType.
            return result;

        }
    }
}
