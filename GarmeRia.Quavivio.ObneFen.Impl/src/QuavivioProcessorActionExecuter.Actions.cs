/*
 * Handles each kind of survey action: every handler takes a NextAction, the survey context, the
 * current question and its language variant, and returns an IActionExecuterResult. Most handlers
 * send work to shared helpers. The min, max, multi-match and resend handlers feed
 * ExecuteGenericResendAction, and the loop and next-question handlers feed GetQuestionResult. They
 * share state through context.UserPollState, where they read and replace the current response, the
 * response list, the answer loop and the language. Order matters: a language change is read by
 * later message sends, and a resend files the current response before opening its replacement.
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
        /// <summary>
        /// Returns a failed result tagged with the action's type, so callers can see which action
        /// had no handler; the context is not changed.
        /// </summary>
        protected virtual IActionExecuterResult ExecuteUnknownAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            return new BaseActionExecutorResult() { IsSuccess = false, ActionType = action.NextActionType, InternalErrorMessage = "Executed ExecuteUnknownAction" };
        }

        /// <summary>
        /// Builds and returns a new empty dictionary; the context argument is not read, so callers
        /// always receive zero entries.
        /// </summary>
        protected static Dictionary<string, int> LoadDistributionData(QuavivioSurveyContext context)
        {
            var dictionary = new Dictionary<string, int>();
            return dictionary;
        }

        /// <summary>
        /// Gives AbortExecution false for every input, so execution is never stopped at this step;
        /// none of the arguments are read.
        /// </summary>
        protected static AbortActionResult BeforeActionExecution(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            var abortActionResult = new AbortActionResult() { AbortExecution = false };
            return abortActionResult;
        }

        /// <summary>
        /// Returns ShouldExecute true for any question; the method is virtual, so a subclass can
        /// override it to skip a question.
        /// </summary>
        protected virtual BeforeQuestionActionResult BeforeQuestionAction(QuavivioSurveyContext context, QuestionModel questionToExecute, LanguageQuestionModel languageQuestionToExecute)
        {
            return new BeforeQuestionActionResult() { ShouldExecute = true };
        }

        /// <summary>
        /// Counts earlier responses in the MinAnswersExceeded state to choose which of the
        /// ExceedMinMessages to send next.
        /// </summary>
        protected virtual IActionExecuterResult ExecuteSendExceedMinMessageAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            return ExecuteGenericResendAction(action, ResponseState.MinAnswersExceeded, action.ExceedMinMessages,
                context, pqi, lq);
        }

        /// <summary>
        /// Chooses among ExceedMaxMessages by the number of this question's responses in the
        /// Multimatched state.
        /// </summary>
        protected virtual IActionExecuterResult ExecuteSendExceedMaxMessageAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            return ExecuteGenericResendAction(action, ResponseState.Multimatched, action.ExceedMaxMessages, context, pqi, lq);
        }

        protected virtual IActionExecuterResult ExecuteSendMultiMatchMessageAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            return ExecuteGenericResendAction(action, ResponseState.Multimatched, action.MultiMatchMessages, context, pqi, lq);
        }

        /// <summary>
        /// For Numeric questions, fills the action's resend texts from the first path whose next
        /// action has resend messages. resendMessages is the same dictionary as
        /// action.ResendMessages, so these edits are what gets sent, and they stay on the action
        /// object for later calls.
        /// </summary>
        protected virtual IActionExecuterResult ExecuteResendQuaviVioQuestionAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            var resendMessages = action.ResendMessages;
            if (pqi.QuestionType == "Numeric")
            {
                // The matching path may be this very action; its entries then overwrite
                // themselves, and only empty ones take the key 0 text.
                var defaultResendMessageRule = pqi?.Paths?.FirstOrDefault(x => x.NextAction.ResendMessages?.Any() == true);
                if (defaultResendMessageRule != null && action.ResendMessages != null)
                {
                    var defaultResendMessage = defaultResendMessageRule.NextAction.ResendMessages[0];
                    // Keys 0 to Count-1 are visited. Example: the action has keys 0, 1 and 2, and
                    // the rule has {0:"A", 1:""}. Key 0 becomes "A", key 1 falls back to "A"
                    // because its text is empty, and key 2 falls back to "A" because the rule has
                    // no such key.
                    for (int i = 0; i < action.ResendMessages.Count; i++)
                    {
                        string message;
                        if (defaultResendMessageRule.NextAction.ResendMessages.TryGetValue(i, out message)
                            && !string.IsNullOrEmpty(message))
                        {
                            action.ResendMessages[i] = message;
                        }
                        else if (!string.IsNullOrEmpty(defaultResendMessage))
                        {
                            action.ResendMessages[i] = defaultResendMessage;
                        }
                    }
                }
            }

            return ExecuteGenericResendAction(action, ResponseState.Unmatched, resendMessages, context, pqi, lq);
        }

        protected virtual IActionExecuterResult ExecuteLoopQuestionAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            // Re-asks the current question by building its question result; the action itself is
            // not read.
            return GetQuestionResult(context, pqi);
        }

        protected virtual IActionExecuterResult ExecuteLoopQuestionGroupAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            // Looks up the target question by the action's PollQuestionInstanceId among all
            // context questions, so the loop can return to any question, not only the current one.
            var question = GetQuestionById(action.PollQuestionInstanceId, context.Questions);

            // The casts below assume GetQuestionResult returns a BaseActionExecutorResult; they
            // mark it as a success that carries this action's type.
            IActionExecuterResult result = GetQuestionResult(context, question);
            ((BaseActionExecutorResult)result).IsSuccess = true;
            ((BaseActionExecutorResult)result).ActionType = action.NextActionType;
            return result;
        }

        #region Maxdiff

        /// <summary>
        /// Decides whether to show another MaxDiff set. Answered sets are responses to this
        /// question name in Answered_State, limited to the current question loop when it has a loop
        /// id. Example: with NoOfSetsPerRespondent 4 and 3 sets answered, the question is asked
        /// again; at 4 the flow moves to the success action.
        /// </summary>
        protected virtual IActionExecuterResult ExecuteMaxDiffAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            var maxdiffAction = action as MaxdiffActionModel;
            IActionExecuterResult result = new BaseActionExecutorResult { IsSuccess = false, ActionType = action.NextActionType };

            string loopId = context.UserPollState.QuestionLoop?.LoopId;
            int noOfSetsAnswered = context.UserPollState.ActiveResponses
                    .Where(ur => ur.QuestionName == pqi.Name)
                    .Where(ur => ur.State == Answered_State)
                    .Where(ur => string.IsNullOrEmpty(loopId) || loopId == ur.LoopId)
                    .Count();

            var answerLoop = context.UserPollState.AnswerLoop;
            // A missing or closed answer loop is replaced by the next open one and stored in the
            // poll state, so later calls see the same loop.
            if (answerLoop == null || answerLoop.State != UserAnswerStates.Open)
            {
                context.UserPollState.AnswerLoop = answerLoop = GetNextOpenAnswerLoop(context);
            }

            // The same question is asked again while a loop is open and fewer sets are answered
            // than NoOfSetsPerRespondent, or that limit is zero or less (no limit). If the action
            // is not a MaxdiffActionModel, the comparison is false and the flow moves on.
            if (answerLoop?.State == UserAnswerStates.Open && (maxdiffAction?.NoOfSetsPerRespondent > noOfSetsAnswered || maxdiffAction?.NoOfSetsPerRespondent <= 0))
            {
                result = GetQuestionResult(context, pqi);
            }
            else
            {
                // Without a SuccessAction, the first answer's next action is used, and
                // InterceptActionForQuestionLooping may swap in another action. If it yields null,
                // the initial failed result is returned.
                var actionToInvoke = InterceptActionForQuestionLooping(context, action?.SuccessAction ?? lq.Answers?.FirstOrDefault()?.NextAction);
                if (actionToInvoke != null)
                {
                    result = ExecuteAction(actionToInvoke, context, pqi, lq);
                }
            }
            return result;
        }

        /// <summary>
        /// Mirrors ExecuteMaxDiffAction for conjoint questions, with SetsPerUser as the limit. A
        /// null or non-conjoint action makes both comparisons false, so the flow moves on.
        /// </summary>
        protected virtual IActionExecuterResult ExecuteConjointAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            var conjointAction = action as ConjointActionModel;
            IActionExecuterResult result = new BaseActionExecutorResult { IsSuccess = false, ActionType = action.NextActionType };

            string loopId = context.UserPollState.QuestionLoop?.LoopId;
            int noOfSetsAnswered = context.UserPollState.ActiveResponses
                    .Where(ur => ur.QuestionName == pqi.Name)
                    .Where(ur => ur.State == Answered_State)
                    .Where(ur => string.IsNullOrEmpty(loopId) || loopId == ur.LoopId)
                    .Count();

            var answerLoop = context.UserPollState.AnswerLoop;
            if (answerLoop == null || answerLoop.State != UserAnswerStates.Open)
            {
                context.UserPollState.AnswerLoop = answerLoop = GetNextOpenAnswerLoop(context);
            }

            if (answerLoop?.State == UserAnswerStates.Open && (conjointAction?.SetsPerUser > noOfSetsAnswered || conjointAction?.SetsPerUser <= 0))
            {
                result = GetQuestionResult(context, pqi);
            }
            else
            {
                var actionToInvoke = InterceptActionForQuestionLooping(context, action?.SuccessAction ?? lq.Answers?.FirstOrDefault()?.NextAction);
                if (actionToInvoke != null)
                {
                    result = ExecuteAction(actionToInvoke, context, pqi, lq);
                }
            }
            return result;
        }

        #endregion Maxdiff

        /// <summary>
        /// Sends the next reject message of a resend sequence or, once the messages run out, runs
        /// the first of the action's NextActions. The counter is the number of active responses to
        /// this question instance in resendResponseState.
        /// </summary>
        protected virtual IActionExecuterResult ExecuteGenericResendAction(NextAction action, string resendResponseState, Dictionary<int, string> resendMessages, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            var result = new BaseActionExecutorResult() { IsSuccess = false, ActionType = action.NextActionType };

            var resendCount = context.UserPollState.ActiveResponses.Count(r => r.PollQuestionInstanceId == pqi.PollQuestionInstanceId && r.State == resendResponseState);
            if (resendMessages != null && resendMessages.Count > 0 && resendCount <= resendMessages.Count)
            {
                // The message index is one less than the count, floored at zero. With three
                // messages, counts 0 and 1 both use key 0, count 2 uses key 1, and count 3 uses
                // key 2 and marks it as the last resend.
                var nextResendMessageId = resendCount > 0 ? resendCount - 1 : 0;
                var isLastResend = resendCount == resendMessages.Count;
                var resendMessage = resendMessages[nextResendMessageId];
                result.OutBoundMessage = CreateRejectOutMessage(context, resendMessage, pqi, isLastResend);

                // On the last resend, the message is sent and the follow-up action runs in the
                // same call; its first result is kept in AllRetriesSentActionResult.
                if (resendCount == resendMessages.Count)
                {
                    result.AllRetriesSentActionResult = InvokeActions(action.NextActions.First(), context, pqi, lq)?.FirstOrDefault() as BaseActionExecutorResult;
                }
                else
                {
                    // The current response goes into Responses before its replacement is built, so
                    // ResponseOrder, taken from Responses.Count, places the new response after it.
                    context.UserPollState.Responses.Add(context.UserPollState.CurrentUserResponse);
                    context.UserPollState.CurrentUserResponse.DeletedResponseTime = context.UserPollState.GetDeletedResponsesTime();
                    var id = ObneFenHelper.GenerateUserResponseID();

                    ContextUserResponse currentUserResponse;
                    // The replacement response is open and reuses the reject text as QuestionText.
                    // It expires after ExpirationMinutes, or after 1440 minutes when that value is
                    // zero or less.
                    context.UserPollState.CurrentUserResponse = currentUserResponse = new ContextUserResponse
                    {
                        Id = id,
                        _id = id,
                        ResponseOrder = context.UserPollState.Responses.Count,
                        QuestionGroupId = pqi.QuestionGroup?.Id,
                        IsHHIdEnabled = pqi.QuestionGroup?.IsHHIdEnabled,
                        CreatedDate = DateTime.UtcNow,
                        PollId = context.Poll.Id.ToString(),
                        UserId = context.User.UserGuid,
                        PollQuestionInstanceId = pqi.PollQuestionInstanceId,
                        QuestionId = pqi.Id,
                        QuestionOrder = pqi.Order,
                        UserPollStateId = context.UserPollState.Id,
                        QuestionName = pqi.Name,
                        QuestionType = pqi.QuestionType,
                        FormType = pqi.FormType,
                        State = UserAnswerStates.Open,
                        ModifiedDate = DateTime.UtcNow,
                        UpdatedDate = DateTime.UtcNow,
                        AskTime = DateTime.UtcNow,
                        QuestionText = result.OutBoundMessage.Message.Text,
                        ExpireTime = pqi.ExpirationMinutes > 0
                            ? DateTime.UtcNow.Add(TimeSpan.FromMinutes(pqi.ExpirationMinutes))
                            : DateTime.UtcNow.Add(TimeSpan.FromMinutes(1440)),
                        IsCallBackDemographic = IsCallBackDemographic(pqi),
                        Language = context.UserPollState.Language
                    };

                    // When the outbound message is marked as shuffled, the answers it carries are
                    // saved as JSON under the Answers metadata key of the new response.
                    if (result.OutBoundMessage.Message.MetaData.ContainsKey(MetadataKeys.IsShuffled))
                    {
                        currentUserResponse.Metadata = currentUserResponse.Metadata ?? new Dictionary<string,string>();
                        currentUserResponse.Metadata[MetadataKeys.Answers] = JsonConvert.SerializeObject(result.OutBoundMessage.Answers);
                    }
                }
            }
            else
            {
                // Reached when there are no resend messages or the count has passed them; no
                // reject message is built, and OutBoundMessage stays unset.
                result.AllRetriesSentActionResult = InvokeActions(action.NextActions.First(), context, pqi, lq)?.FirstOrDefault() as BaseActionExecutorResult;
            }

            // Success is reported on every path through this method, whether a message was sent or
            // the follow-up ran.
            result.IsSuccess = true;
            return result;
        }

        /// <summary>
        /// True only when the question's metadata has the key IsCallBackDemographic (the text
        /// nameof gives) with a value equal to "True", ignoring case; any missing piece yields
        /// false.
        /// </summary>
        private bool IsCallBackDemographic(QuestionModel question)
        {
            return question != null && question.Metadata != null &&
                question.Metadata.ContainsKey(nameof(IsCallBackDemographic)) &&
                question.Metadata[nameof(IsCallBackDemographic)] != null &&
                question.Metadata[nameof(IsCallBackDemographic)].Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds a message to the user tagged ThankYouMsg. It uses the LangMessages entry for the
        /// poll state's language when one exists, otherwise action.Message, and passes the text
        /// through UpdateText before sending.
        /// </summary>
        protected virtual IActionExecuterResult ExecuteSendQuaviVioMessageAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            var result = new BaseActionExecutorResult() { IsSuccess = false, ActionType = action.NextActionType, OutBoundMessage = new OutboundQuaviVioMessage() };

            var message = action.Message;

            if (context.UserPollState.Language != null)
            {
                if (action.LangMessages?.ContainsKey(context.UserPollState.Language) ?? false)
                {
                    message = action.LangMessages[context.UserPollState.Language];
                }
            }

            var updatedMessage = UpdateText(context, message);

            result.OutBoundMessage.ResponseType = ResponseType.ThankYouMsg;
            result.OutBoundMessage.Culture = context.UserPollState.Language;
            // The message goes from the poll state's source to the user's mobile number and
            // carries the poll state id and user id as metadata.
            result.OutBoundMessage.Message = new QuavivioOutgoingMessage()
            {
                TransactionGUID = Guid.NewGuid(),
                Text = updatedMessage,
                MetaData = new Dictionary<string, string> { { ContextConstants.UserPollStateId, context.UserPollState.Id }, { ContextConstants.UserId, context.User.UserGuid } },
                SourceAddress = context.UserPollState.Source,
                TargetAddress = context.User.MobileNumber,
                TransmitDate = DateTime.UtcNow
            };
            // ClientIdentifier is a second new GUID, separate from the message's TransactionGUID.
            result.OutBoundMessage.ClientIdentifier = Guid.NewGuid();
            result.OutBoundMessage.SubmissionDate = DateTime.UtcNow;

            result.IsSuccess = true;

            return result;
        }

        protected virtual IActionExecuterResult ExecuteInitiateUserRandomPollAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            // The handler is a settable delegate; when none is assigned, the action reports
            // failure and changes nothing.
            if (ExecuteInitiateUserRandomPollActionFunc == null)
            {
                return new BaseActionExecutorResult() { IsSuccess = false, ActionType = action.NextActionType };
            }

            return ExecuteInitiateUserRandomPollActionFunc(action, context, pqi, lq);
        }

        /// <summary>
        /// Stores the action's culture as the poll state language, which
        /// ExecuteSendQuaviVioMessageAction reads later for text choice and the outbound Culture.
        /// The value is not checked; a null culture makes message sends fall back to
        /// action.Message.
        /// </summary>
        protected virtual IActionExecuterResult ExecuteChangeLanguageAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            var result = new BaseActionExecutorResult() { IsSuccess = false, ActionType = action.NextActionType };
            //Change the language
            context.UserPollState.Language = action.Culture;
            result.IsSuccess = true;

            return result;
        }

        protected virtual IActionExecuterResult ExecuteSendNextQuestionAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq)
        {
            // GetNextQuestion takes the question that follows pqi among the poll questions.
            var nextQuestion = GetNextQuestion(context, pqi); //This gets next question from poll questions

            if (nextQuestion == null)
            {
                // When no question follows, the result carries ActionType None and an internal
                // error message instead of a question; IsSuccess is not set here.
                return new BaseActionExecutorResult() { ActionType = ENextActionType.None, InternalErrorMessage = "NextQuestion Action set at the last Question!" };
            }

            // As in the group loop, the cast assumes a BaseActionExecutorResult and stamps success
            // and this action's type onto the next question's result.
            IActionExecuterResult result = GetQuestionResult(context, nextQuestion);
            ((BaseActionExecutorResult)result).IsSuccess = true;
            ((BaseActionExecutorResult)result).ActionType = action.NextActionType;
            return result;
        }
    }
}
