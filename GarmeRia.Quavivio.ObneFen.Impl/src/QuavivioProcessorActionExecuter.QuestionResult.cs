/*
 * Decides what happens when a survey moves to its next question. A matching skip path can run
 * instead, a before-question action can run, or a new open response record is created and the
 * outbound question message is built. GetQuestionResult first files the current response into the
 * poll state and then branches on whether the question has paths. It then adds MaxDiff or Conjoint
 * answer preparation, and prefills the answer from deleted responses.
 * InterceptActionForQuestionLooping sits between a skip path and its action: it updates question
 * loop states and may replace the action so a loop repeats or its remaining entries are skipped.
 * Both methods change context.UserPollState in place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Quavivio.ObneFen.Common.Results;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    public partial class QuavivioProcessorActionExecuter : IQuavivioProcessorActionExecuter
    {
        #region "Methods"
            #region "Protected Methods"

                protected virtual IActionExecuterResult GetQuestionResult(QuavivioSurveyContext context, QuestionModel nextQuestion)
                {
                    // Default is a failed Stop result. It is returned as is when the else branch
                    // neither asks the question nor has an action to run.
                    var result = new BaseActionExecutorResult
                    {
                        IsSuccess = false,
                        ActionType = ENextActionType.Stop
                    };

                    // The outgoing response is appended before a new one replaces it, so
                    // ResponseOrder below counts it; with two stored responses plus the current
                    // one, the new response gets ResponseOrder 3.
                    context.UserPollState.Responses.Add(context.UserPollState.CurrentUserResponse);
    
                    // Stamped on the outgoing current response, using the time
                    // GetDeletedResponsesTime reports for the poll state.
                    context.UserPollState.CurrentUserResponse.DeletedResponseTime = context.UserPollState.GetDeletedResponsesTime();

                    var languageQuestion = GetLanguageQuestion(context, nextQuestion);


                    // Only a non-null question with at least one path takes this branch; null
                    // nextQuestion or null/empty Paths go to the else branch.
                    if (nextQuestion != null && (nextQuestion.Paths?.Any())  == true)
                    {
                        var questionRuleContext = PathProcessor.GetQuestionRuleContext(context);
                        // Keeps every path whose type is not All, plus All paths flagged to run
                        // before the question; All paths without that flag are not considered
                        // here.
                        var skipActions = nextQuestion.Paths
                                                    .Where(x => 
                                                        x.PathType != EPathType.All || 
                                                        x.IsBeforeQuestion
                                                    ).ToList();

                        var skipAction = PathProcessor.ProcessQuestionPath(context, questionRuleContext, skipActions);

                        // A matched path means the question is not asked: no new response is
                        // created, CurrentUserResponse still refers to the one just appended, and
                        // the MaxDiff, Conjoint and prefill steps below are bypassed.
                        if (skipAction != null)
                        {
                            result.SkipActionResult = GetSkipQuestionResult(context, nextQuestion, skipAction);

                            return result;
                        }
                    
                        // Ids here come from the helper, unlike the "gp-response" ids of the else
                        // branch.
                        var responseId = ObneFenHelper.GenerateUserResponseID();

                        // ExpireTime falls back to 1440 minutes (one day) when ExpirationMinutes
                        // is zero or negative; with 30 it is now plus 30 minutes.
                        context.UserPollState.CurrentUserResponse = new ContextUserResponse
                        {
                            Id = responseId,
                            _id = responseId,
                            ResponseOrder = context.UserPollState.Responses.Count,
                            QuestionGroupId = nextQuestion.QuestionGroup?.Id,
                            IsHHIdEnabled = nextQuestion.QuestionGroup?.IsHHIdEnabled,
                            CreatedDate = DateTime.UtcNow,
                            PollId = context.Poll.Id.ToString(),
                            UserId = context.User.UserGuid,
                            PollQuestionInstanceId = nextQuestion.PollQuestionInstanceId,
                            QuestionId = nextQuestion.Id,
                            QuestionOrder = nextQuestion.Order,
                            UserPollStateId = context.UserPollState.Id,
                            QuestionName = nextQuestion.Name,
                            QuestionType = nextQuestion.QuestionType.ToString(),
                            FormType = nextQuestion.FormType,
                            State = "Open",
                            ModifiedDate = DateTime.UtcNow,
                            UpdatedDate = DateTime.UtcNow,
                            AskTime = DateTime.UtcNow,
                            ExpireTime = nextQuestion.ExpirationMinutes <= 0 ? DateTime.UtcNow.Add(TimeSpan.FromMinutes(1440)) : DateTime.UtcNow.Add(TimeSpan.FromMinutes(nextQuestion.ExpirationMinutes)),
                            IsCallBackDemographic = IsCallBackDemographic(nextQuestion),
                            Metadata = new Dictionary<string, string>(),
                            Language = context.UserPollState.Language
                        };
                        // The question text stored on the response is taken from the built
                        // message, so it reflects whatever CreateOutMessage produced.
                        result.OutBoundMessage = CreateOutMessage(context, nextQuestion);

                        context.UserPollState.CurrentUserResponse.QuestionText = result.OutBoundMessage.Message.Text;

                        // When the message reports shuffled answers, the answer list as sent is
                        // stored as JSON under Metadata["Answers"].
                        if (result.OutBoundMessage.Message.MetaData.ContainsKey("IsShuffled")){
                            context.UserPollState.CurrentUserResponse.Metadata["Answers"] = JsonConvert.SerializeObject(result.OutBoundMessage.Answers);
                        }
                    }
                    else
                    {
                        // Reached when nextQuestion is null or has no paths; the returned flags
                        // decide between asking the question and running a replacement action.
                        var actionResult = BeforeQuestionActionFunction(context, nextQuestion, languageQuestion);

                        if (actionResult.ShouldExecute)
                        {
                            // The id is "gp-response" followed by the Guid's 32 hex digits, since
                            // the "N" format drops hyphens.
                            var responseId = "gp-response" + Guid.NewGuid().ToString("N");

                            context.UserPollState.CurrentUserResponse = new ContextUserResponse
                            {
                                Id = responseId,
                                _id = responseId,
                                ResponseOrder = context.UserPollState.Responses.Count,
                                QuestionGroupId = nextQuestion.QuestionGroup?.Id,
                                IsHHIdEnabled = nextQuestion.QuestionGroup?.IsHHIdEnabled,
                                CreatedDate = DateTime.UtcNow,
                                PollId = context.Poll.Id.ToString(),
                                UserId = context.User.UserGuid,
                                PollQuestionInstanceId = nextQuestion.PollQuestionInstanceId,
                                QuestionId = nextQuestion.Id,
                                QuestionOrder = nextQuestion.Order,
                                UserPollStateId = context.UserPollState.Id,
                                QuestionName = nextQuestion.Name,
                                QuestionType = nextQuestion.QuestionType.ToString(),
                                FormType = nextQuestion.FormType,
                                State = "Open",
                                ModifiedDate = DateTime.UtcNow,
                                UpdatedDate = DateTime.UtcNow,
                                ExpireTime = nextQuestion.ExpirationMinutes <= 0 ? DateTime.UtcNow.Add(TimeSpan.FromMinutes(1440)) : DateTime.UtcNow.Add(TimeSpan.FromMinutes(nextQuestion.ExpirationMinutes)),
                                AskTime = DateTime.UtcNow,
                                IsCallBackDemographic = IsCallBackDemographic(nextQuestion),
                                Metadata = new Dictionary<string, string>(),
                                Language = context.UserPollState.Language
                                
                            };
                            result.OutBoundMessage = CreateOutMessage(context, nextQuestion);
                            context.UserPollState.CurrentUserResponse.QuestionText = result.OutBoundMessage?.Message?.Text;

                            if (result.OutBoundMessage?.Message?.MetaData?.ContainsKey("IsShuffled") == true)
                            {
                                context.UserPollState.CurrentUserResponse.Metadata["Answers"] = JsonConvert.SerializeObject(result.OutBoundMessage.Answers);
                            }
                        }
                        else
                        {
                            if (actionResult.ActionToExecute != null)
                            {
                                var results = InvokeActions(actionResult.ActionToExecute, context, nextQuestion, languageQuestion);

                                // Prefers the first result carrying an outbound message, else the
                                // first result at all; an empty result list leaves result null,
                                // and any result that is not a BaseActionExecutorResult makes the
                                // cast throw.
                                result = (BaseActionExecutorResult)results.FirstOrDefault(x => ((BaseActionExecutorResult)x).OutBoundMessage != null);

                                if (result == null)
                                {
                                    result = (BaseActionExecutorResult)results.FirstOrDefault();
                                }
                            }
                        }
                    }


                    // Uses result.OutBoundMessage from whichever branch ran above, so a question
                    // answered by a replacement action gets that action's message.
                    if (nextQuestion?.QuestionType == "Maxdiff")
                    {
                        if (languageQuestion.MaxdiffActions?.Any(x => x != null) == true)
                        {
                            // Only the first non-null MaxdiffActions entry is applied; later
                            // entries are ignored.
                            var maxdiffQuestionAction = languageQuestion.MaxdiffActions.FirstOrDefault(x => x != null);
                            if (maxdiffQuestionAction != null)
                            {
                                PrepareMaxDiffAnswers(context, result.OutBoundMessage, maxdiffQuestionAction);
                            }
                            else
                            {
                                Logger.Log("Found no Maxdiff Action to process!!", LogSeverity.Warning);
                            }
                        }
                    }

                    if (nextQuestion?.QuestionType == "Conjoint")
                    {
                        if (languageQuestion.ConjointActions?.Any(x => x != null) == true)
                        {
                            // Only the first non-null ConjointActions entry is applied, mirroring
                            // the MaxDiff case.
                            var conjointQuestionAction = languageQuestion.ConjointActions.FirstOrDefault(x => x != null);
                            if (conjointQuestionAction != null)
                            {
                                PrepareConjointAnswers(context, result.OutBoundMessage, conjointQuestionAction);
                            }
                            else
                            {
                                Logger.Log("Found no Conjoint Action to process!!", LogSeverity.Warning);
                            }
                        }
                    }
   

                    // Deleted responses for the same question instance; the query is lazy, so the
                    // loop filters below chain onto it and nothing runs until Any is called.
                    var openResponses = context.UserPollState.DeletedResponses
                        .Where(r => r.PollQuestionInstanceId == context.UserPollState.CurrentUserResponse.PollQuestionInstanceId);
                    // Check if we have reanswered reference questions
                    if (openResponses.Any() && string.IsNullOrEmpty(context.UserPollState.CurrentUserResponse.AnswerText))
                    {
                        // Recompute loops for given loop configuration on 
                        var answerLoop = context.UserPollState.AnswerLoop  = GetNextOpenAnswerLoop(context);
                        // Both loops are written back into the poll state as well as used here for
                        // filtering.
                        var questionLoop = context.UserPollState.QuestionLoop = GetNextOpenQuestionLoop(context);

                        // Narrows to responses from the current answer loop iteration when one
                        // exists.
                        if (answerLoop?.LoopId != null)
                        {
                            openResponses = openResponses.Where(r => r.AnswerLoopId == answerLoop.LoopId);
                        }

                        // Likewise narrows to the current question loop iteration.
                        if (questionLoop?.LoopId != null)
                        {
                            openResponses = openResponses.Where(r => r.LoopId == questionLoop.LoopId);
                        }

                        if (openResponses.Any())
                        {
                            // Descending order followed by LastOrDefault picks the lowest
                            // ResponseOrder: for orders 5, 2 and 9 the sequence is 9, 5, 2 and the
                            // answer from order 2 is used.
                            openResponses = openResponses.OrderByDescending(r => r.ResponseOrder);
                            context.UserPollState.CurrentUserResponse.AnswerText = openResponses.LastOrDefault()?.AnswerText;
                        }
                    }

                    return result;
                }
            #endregion
        #endregion
        #region "Public methods"

            #region "Loop Processing"
            /// <summary>
            /// Runs between a chosen action and its execution. It syncs the current loop entry with
            /// the response state, moves to the next open loop entry, and returns either a
            /// loop-driven action or actionToIntercept unchanged.
            /// </summary>
            public NextAction InterceptActionForQuestionLooping(QuavivioSurveyContext context, NextAction actionToIntercept)
            {
                // Uses the loop stored in the poll state, else looks up the next open one.
                QuestionLoop questionLoop = context.UserPollState.QuestionLoop ?? GetNextOpenQuestionLoop(context);

                if (questionLoop != null)
                {
                    // The loop takes the response's state and the response records which loop
                    // iteration it belongs to.
                    questionLoop.State = context.UserPollState.CurrentUserResponse.State;
                    context.UserPollState.CurrentUserResponse.LoopId = questionLoop.LoopId;
                    // Only an Answered response also updates the matching entry in QuestionLoops;
                    // the search stops at the first entry with the same LoopId across all lists.
                    if (context.UserPollState?.QuestionLoops != null && context.UserPollState.CurrentUserResponse.State == Answered_State)
                    {
                        foreach (var key in context.UserPollState?.QuestionLoops)
                        {
                            var loop = key.Value.FirstOrDefault(x => x.LoopId == questionLoop.LoopId);

                            if (loop != null)
                            {
                                loop.State = context.UserPollState.CurrentUserResponse.State;
                                break;
                            }
                        }
                    }
                }

                // Recomputed after the state update above and stored back as the poll state's
                // current loop.
                var nextQuestionLoopIndex = context.UserPollState.QuestionLoop = GetNextOpenQuestionLoop(context);

                if (nextQuestionLoopIndex?.LoopId != questionLoop?.LoopId)
                {
                    Logger.Log($"Incremented QuestionLoop '{questionLoop.QuestionName}' to Index: {questionLoop?.Order} --> {nextQuestionLoopIndex?.Order}");
                }

                // With no next loop entry, or one not "Open", looping does not affect the action.
                if (nextQuestionLoopIndex == null || nextQuestionLoopIndex?.State != "Open")
                {
                    return actionToIntercept;
                }

                NextAction newNextAction = null;

                // At question level the loop's own NextAction is used, which is the current loop
                // entry's, not the next one's.
                if (nextQuestionLoopIndex?.LoopLevel == "Question")
                {
                    newNextAction = questionLoop?.NextAction;
                }
                else if (nextQuestionLoopIndex?.LoopLevel == "QuestionGroup")
                {
                    // The trial step runs on a clone so executing the intercepted action does not
                    // change the real context.
                    var cloneContext = context.Clone();
                    // Execute 1 step of the question with question group loop
                    var nextQuestion = cloneContext.Questions.FirstOrDefault(q => q.PollQuestionInstanceId == cloneContext.UserPollState.CurrentUserResponse.PollQuestionInstanceId);
                    var nextActionResult = ExecuteAction(actionToIntercept, cloneContext, nextQuestion, GetLanguageQuestion(cloneContext, nextQuestion)) as BaseActionExecutorResult;

                    // Takes the direct message, else the first non-null message among the skip
                    // results.
                    var nextQuestionLoopAction = nextActionResult.OutBoundMessage ??
                                                 nextActionResult.SkipActionResult?.Select(r => ((BaseActionExecutorResult)r).OutBoundMessage).Where(m => m != null).FirstOrDefault();
                    // A positive PollQuestionInstanceId means the trial step led to a question; a
                    // null message makes the comparison false and goes to the else branch.
                    if (nextQuestionLoopAction?.PollQuestionInstanceId > 0)
                    {
                        // Check if result has next questionLoop and we are currently not in a question group
                        if (GetQuestionById(nextQuestionLoopAction.PollQuestionInstanceId, context.Questions)?.QuestionGroup?.Id != nextQuestion?.QuestionGroup?.Id)
                        {
                            // Skip next loop question
                            questionLoop = questionLoop ?? nextQuestionLoopIndex;

                            // Marks each consecutive entry sharing the current LoopId as Skipped,
                            // stopping when no entry is returned or the LoopId changes.
                            while (nextQuestionLoopIndex != null && nextQuestionLoopIndex?.LoopId == questionLoop?.LoopId)
                            {
                                nextQuestionLoopIndex.State = "Skipped";
                                nextQuestionLoopIndex = context.UserPollState.QuestionLoop = GetNextOpenQuestionLoop(context);

                            }
                            
                            // A null here falls back to actionToIntercept at the return. If the
                            // next question is in the same group, newNextAction stays null and the
                            // intercepted action is kept.
                            newNextAction = nextQuestionLoopIndex?.NextAction;
                        }
                    }
                    else
                    {
                        Logger.Log($"No PollQuestionInstanceId. Possibly ending");
                        // Without a next question, the loop's success action is preferred, falling
                        // back to its NextAction.
                        newNextAction = questionLoop?.NextAction?.SuccessAction ?? questionLoop?.NextAction;
                    }
                }
                return newNextAction ?? actionToIntercept;

            }

            /// <summary>
            /// Returns null when questions is null or no question has that instance id.
            /// </summary>
            private QuestionModel GetQuestionById(long pollQuestionInstanceId, IEnumerable<QuestionModel> questions)
            {
                return questions?.FirstOrDefault(q => q.PollQuestionInstanceId == pollQuestionInstanceId);
            }

            /// <summary>
            /// The question that follows pqi in survey order; with no pqi, the first question.
            /// </summary>
            private QuestionModel GetNextQuestion(QuavivioSurveyContext context, QuestionModel pqi)
            {
                // Strictly greater Order: with orders 1, 3 and 5 and pqi at 3 the result is 5;
                // with pqi at 5 it is null. A question sharing pqi's Order is never returned.
                return context.Questions?.Where(q => pqi == null || q.Order > pqi.Order).OrderBy(q => q.Order).FirstOrDefault();
            }

            /// <summary>
            /// Runs the matched skip path's action in place of asking the question, after loop
            /// interception.
            /// </summary>
            private IEnumerable<IActionExecuterResult> GetSkipQuestionResult(QuavivioSurveyContext context, QuestionModel skippedQuestion, RuleModel skipPath)
            {
                // Looping may replace the skip path's action before it runs.
                var action = InterceptActionForQuestionLooping(context, skipPath.NextAction);
                // Null results are dropped, and ToList evaluates the filtered sequence at once
                // instead of on each enumeration.
                return InvokeActions(action, context, skippedQuestion, GetLanguageQuestion(context, skippedQuestion)).Where(r => r != null).ToList();
            }
            #endregion
            #endregion
    }
}
