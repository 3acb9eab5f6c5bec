/*
 * Turns a respondent's inbound survey answer into the next outbound message, passing one
 * QuavivioSurveyContext through its steps. ProcessAnswer checks expiry and stale submissions and
 * resolves the current question from UserPollState.CurrentUserResponse. It then matches the text
 * against the question's rule paths (GetMatchedQuestionPaths, GetMatchedPath) and lets
 * GetMatchedAction pick a NextAction by question type. The Handle*Sync methods write state, answer
 * text and matches onto CurrentUserResponse before ActionExecuter.InvokeActions runs the action,
 * and ParseActionResult folds the results into one message carrying end, progress and redirect
 * metadata. ProcessPrevious and ChangeLanguage rewind responses or switch language and re-render
 * the question, and InterceptForAutoAnswer skips or auto-answers questions, re-entering
 * ProcessAnswer, so call order on the shared context matters.
 */
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Quavivio.ObneFen.Common.Results;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Match = GarmeRia.Quavivio.ObneFen.Common.Client.Match;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    public class QuavivioProcessor : IQuavivioProcessor
    {
        /// <summary>
        /// Optional sign, optional whitespace, optional digits with at most one comma group, then
        /// an optional fraction. Every part after the sign is optional, so the pattern also yields
        /// empty matches between characters, and ParseResponse discards those. For example, "abc
        /// 42" gives empty matches up to the space, then " 42", which becomes "42" once spaces are
        /// removed.
        /// </summary>
        private const string FloatingPointRegex = "[+-]?(\\s*(\\d+(,(\\d+){3})?)?(\\.\\d+)?)";

        public IProcessorLogger Logger { get; set; }
        public IPathProcessor PathProcessor { get; set; }
        public IQuavivioProcessorActionExecuter ActionExecuter { get; set; }
        /// <summary>
        /// Used by GetComputedValue for formulas containing "evaluateScript". Only the second
        /// constructor or the public setter assigns it.
        /// </summary>
        public IQuaviVioJavascriptInterpreter ScriptInterpreter { get; set; }
        public Random Rand { get; set; }

        /// <summary>
        /// Constructor for injected collaborators. ScriptInterpreter is left unassigned here, so
        /// script-based computed answers need it set through the property.
        /// </summary>
        public QuavivioProcessor(IProcessorLogger logger, IQuavivioProcessorActionExecuter actionExecuter, IPathProcessor pathProcessor)
        {
            Logger = logger;
            PathProcessor = pathProcessor;
            ActionExecuter = actionExecuter;
            Rand = new Random();
        }

        /// <summary>
        /// Builds the default PathProcessor and action executer around the same logger and script
        /// interpreter, so path evaluation, actions and computed answers share one interpreter
        /// instance.
        /// </summary>
        public QuavivioProcessor(IProcessorLogger logger, IQuaviVioJavascriptInterpreter scriptInterpreter)
        {
            Logger = logger;
            PathProcessor = new PathProcessor(logger, scriptInterpreter);
            ActionExecuter = new QuavivioProcessorActionExecuter(logger, scriptInterpreter);
            ScriptInterpreter = scriptInterpreter;
            Rand = new Random();
        }


        /// <summary>
        /// Re-runs the action stored when an earlier step aborted. It passes true as the executer's
        /// final flag, where ProcessAnswer passes false, and shapes the results the same way as a
        /// normal answer. It returns null after logging when no aborted action is stored.
        /// </summary>
        public OutboundQuaviVioMessage ResumeAbortedAction(QuavivioSurveyContext context)
        {
            if (context.UserPollState.AbortedAction != null)
            {
                // fetch the languages associated with the question
                var languageQuestionModel = GetLanguageQuestion(context, context.UserPollState.AbortedAction.Question.PollQuestionInstanceId);

                // The language question is resolved from the aborted question's instance id, using
                // the same fallback chain as a normal answer, so the resumed action renders in the
                // respondent's current language.
                var result = ActionExecuter.InvokeActions(context.UserPollState.AbortedAction.Action, context, context.UserPollState.AbortedAction.Question, languageQuestionModel, true);

                // Stamps the poll state before parsing, matching the order in ProcessAnswer, so
                // the modification time reflects the action run even if parsing returns null.
                context.UserPollState.ModifiedDate = DateTime.UtcNow;
                return ParseActionResult(result, false, context);
            }
            Logger.Log("Aborted Action is missing context.UserPollState.AbortedAction.", LogSeverity.Error);
            return null;
        }
        /// <summary>Processes user's answer and responds with the next question to be asked. This is the core of the processor.</summary>
        /// <param name="message">The inbound message from the user.</param>
        /// <param name="context">Contextual survey data.</param>
        /// <returns>Outbound data or an empty instance when the survey ends or not instance for pretty much every other scenario.</returns>
        public OutboundQuaviVioMessage ProcessAnswer(InboundQuaviVioMessage message, QuavivioSurveyContext context)
        {
            // The null-conditional guards only this log line. Later steps dereference message
            // directly, so a null message throws inside the try block and is logged and rethrown.
            Logger.Log("Entering ProcessAnswer! MessageText:" + message?.Text);
            // This default message with an empty metadata dictionary is what the caller receives
            // when no branch replaces it, for example when the current question has no language
            // question for any language.
            OutboundQuaviVioMessage outMessage = new OutboundQuaviVioMessage();
            outMessage.QuestionMetadata = new Dictionary<string, string>();
            try
            {
                // Expiry is checked before anything else, so an expired survey never records an
                // answer. IsSurveyExpired returns text only for end-user app contexts whose
                // ExpireDate has passed, and the closing message sets the poll state to "Expired".
                var expireMessgae = IsSurveyExpired(context);
                if (!String.IsNullOrEmpty(expireMessgae))
                {
                    outMessage = CreateOutboundMessageFromMessage(context, outMessage, "Expired", expireMessgae);
                    return outMessage;
                }

                // A null result here yields a null return, not the empty default message, so
                // callers must handle both.
                var currentQuestion = GetCurrentQuestion(context);
                if (currentQuestion == null)
                {
                    Logger.Log("Current Question is null returning null for ups {0}", context?.UserPollState?.Id);
                    return null;
                }

                // If optin question message text is not available need to assign message text as optin
                if (currentQuestion.Order == 1 && String.IsNullOrEmpty(message.Text))
                {
                    // The first question (Order 1) arriving with no text is treated as the answer
                    // "Optin", so the opt-in question can be answered by an empty inbound message.
                    message.Text = "Optin";
                    Logger.Log("Answering first Optin question for a user with answer {0}, mobilenumber={1}", LogSeverity.Critical, message.Text, message.SourceAddress);
                }

                // HACK : Handle case in which user is posting data for wrong question
                if (context.Poll.PollMethod == "MobileWeb" && currentQuestion.Order != 1)
                {
                    // For MobileWeb polls past the first question, a submission with no question
                    // id or one that doesn't match the current question has its text cleared. The
                    // block below then re-sends the current question instead of recording a stale
                    // answer. For example, a user at question 7 posting a form for question 5 gets
                    // question 7 again.
                    if (message.PollQuestionInstanceId == 0)
                    {
                        // Return the same question to the user but don't process old data
                        message.Text = "";
                        Logger.Log("We don't have question id so we are returning question: {0}, mobilenumber: {1}", LogSeverity.Critical, message.Text, message.SourceAddress);
                    }
                    else if(message.PollQuestionInstanceId != currentQuestion.PollQuestionInstanceId ||
                        context.Questions.FirstOrDefault(x => x.PollQuestionInstanceId == message.PollQuestionInstanceId) == null)
                    {
                        // Return the same question to the user but don't process old data
                        message.Text = "";
                        Logger.Log("We have question id but it is not matching with current question so we are returning question: {0}, mobilenumber: {1}", LogSeverity.Critical, message.Text, message.SourceAddress);                   
                    }
                }

                // if user has not responded for the current question, show the current question
                if (string.IsNullOrEmpty(message.Text) && IsAppOrWeb(context))
                {
                    // An empty answer on app or web re-renders the current question with the same
                    // flag used by the other re-render paths. On other channels an empty text goes
                    // through matching and the type handlers instead.
                    outMessage = ActionExecuter.CreateOutMessage(context, currentQuestion, true);
                }
                else
                {
                    // The language question supplies the action lists (default, exceed,
                    // multi-match, maxdiff, conjoint) that the handlers fall back on. Before
                    // matching, an open question loop takes on the state of the current response.
                    LanguageQuestionModel languageQuestionModel = GetLanguageQuestion(context, currentQuestion.PollQuestionInstanceId);
                    // close the open question loop if exists
                    if (context.UserPollState.QuestionLoop?.State == "Open")
                        context.UserPollState.QuestionLoop.State = context.UserPollState.CurrentUserResponse.State;

                    // Without a language question no matching or action happens, and the default
                    // outbound message from the top is kept.
                    if (languageQuestionModel != null)
                    {
                        // get paths for the question
                        List<RuleModel> questionPaths = PathProcessor.GetUserQuestionPaths(context, languageQuestionModel, currentQuestion);

                        // Processes question paths and and gets a path that matches a user's answer and no other action needed other than what is in the context object
                        List<MatchedPathResult> matchedQuestionPaths = GetMatchedQuestionPaths(currentQuestion, languageQuestionModel, context, message, questionPaths);
                        // GetMatchedAction records the answer on CurrentUserResponse as a side
                        // effect, so InvokeActions below sees the updated state when it decides
                        // what comes next.
                        NextAction nextAction = GetMatchedAction(message, currentQuestion, languageQuestionModel, matchedQuestionPaths, context, questionPaths);

                        // False is passed as the final flag here, unlike ResumeAbortedAction,
                        // which passes true.
                        var result = ActionExecuter.InvokeActions(nextAction, context, currentQuestion, languageQuestionModel, false);
                        context.UserPollState.ModifiedDate = DateTime.UtcNow;
                        // Normal answers are never top-ups, so isTopup is false and an ending
                        // result records IsTopup as "False" unless a nested result already set it.
                        outMessage = ParseActionResult(result, false, context);
                    }
                }

                // Post-processing runs only when there is text to show. An abort-only message
                // built by ParseActionResult has no Message, and the null-conditional chain skips
                // it.
                if (!string.IsNullOrEmpty(outMessage?.Message?.Text))
                {
                    if (outMessage.PollQuestionInstanceId > 0)
                    {
                        // Only messages tied to a real question (positive instance id) can be
                        // auto-skipped or auto-answered. InterceptForAutoAnswer may call
                        // ProcessAnswer recursively and returns the message for the first question
                        // that needs the user.
                        outMessage = InterceptForAutoAnswer(context, outMessage);
                    }

                    // UpdateText runs once on the final message text, after any auto-answer chain,
                    // so substitutions reflect all answers recorded during this call.
                    outMessage.Message.Text = ActionExecuter.UpdateText(context, outMessage.Message.Text);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with message and stack trace, then passed to the caller.
                Logger.Log("Error in the ProcessAnswer of ObneFen. " + ex.Message + ". " + ex.StackTrace + ".", ex);
                throw ex;
            }
            return outMessage;
        }

        public OutboundQuaviVioMessage GetOutboundQuaviVioMessage(QuavivioSurveyContext context, int questionOrder)
        {
            // Renders the question whose Order equals questionOrder. When none matches it falls
            // back to the first question, and First throws if the question list is empty.
            QuestionModel oldQuestion = context.Questions.FirstOrDefault(x => x.Order == questionOrder) ?? context.Questions.First();
            OutboundQuaviVioMessage outMessage = ActionExecuter.CreateOutMessage(context, oldQuestion, true);
            return outMessage;
        }
        /// <summary>
        /// Goes back one question. The order of steps is required: the previous answered response
        /// is first cloned into a new open CurrentUserResponse, then that response and all later
        /// active ones are marked Deleted. The clone is "Open", so the second call to
        /// GetPreviousResponse skips it and finds the same previous response.
        /// </summary>
        public OutboundQuaviVioMessage ProcessPrevious(QuavivioSurveyContext context)
        {
            UpdateCurrentUserResponseToPrevious(context);
            InvalidateAnsweredResponses(context);
            // The current question is resolved from the clone's PollQuestionInstanceId, which is
            // the previously answered question.
            QuestionModel question = GetCurrentQuestion(context);
            OutboundQuaviVioMessage outMessage = ActionExecuter.CreateOutMessage(context, question, true);
            // Randomized questions, or those flagged IsReverseRandomizable in metadata, restore
            // the answer order stored in the response's "Answers" metadata when
            // RandomCategoryCount is positive, so the respondent sees the options in the same
            // order as before.
            if (question.IsRandomizable || (question.Metadata?.ContainsKey("IsReverseRandomizable") ?? false))
            {
                if (question.RandomCategoryCount > 0 && context != null)
                {
                    if (context.UserPollState?.CurrentUserResponse?.Metadata?.ContainsKey("Answers") == true)
                    {
                        string json = context.UserPollState.CurrentUserResponse.Metadata["Answers"];
                        
                        try
                        {
                            // A parse failure is logged and the answers produced by
                            // CreateOutMessage are kept.
                            var answerList = JsonConvert.DeserializeObject<List<Answer>>(json);
                            outMessage.Answers = answerList;
                        } catch(Exception ex)
                        {
                            Logger.Log("ProcessPrevious:Failed to parse Answers from metadata", ex);
                        }                        
                    }
                }
            }

            // Decrements the even-distribution counters that were raised when this question was
            // answered. For randomized answers the decrement uses the categories in the current
            // response's matches.
            IncrementEvenDistribution(context, question, -1);

            return outMessage;
        }

        public OutboundQuaviVioMessage ChangeLanguage(string culture, QuavivioSurveyContext context)
        {
            // Only the language changes. The current question is re-rendered and no answer is
            // processed, so the response state stays as it was.
            context.UserPollState.Language = culture;
            QuestionModel question = GetCurrentQuestion(context);
            OutboundQuaviVioMessage outMessage = ActionExecuter.CreateOutMessage(context, question, true);
            return outMessage;
        }

        private void InvalidateAnsweredResponses(QuavivioSurveyContext context)
        {
            // Marks as "Deleted" every active response whose ResponseOrder is at or after the last
            // answered, non-automatic response, and reopens the loops those responses belonged to.
            // For example, with order 4 Answered (single choice), 5 Answered (ComputedAnswer) and
            // 6 Open, the previous response is 4, so 4, 5 and 6 are deleted and the computed
            // answer is produced again later.
            var previousResponse = GetPreviousResponse(context);
            var responsesToInvalidate = context.UserPollState.ActiveResponses.Where(ur => ur.ResponseOrder >= previousResponse.ResponseOrder).ToArray();

            // Answer loops are flattened out of their dictionary values. Question loops include
            // one level of ChildrenLoops, so a response in a child loop can reopen it.
            var answerLoops = context.UserPollState.AnswerLoops.SelectMany(d => d.Value);
            var questionLoops = context.UserPollState.QuestionLoops.SelectMany(d => d.Value.Concat(d.Value.SelectMany(l => l.ChildrenLoops ?? new List<QuestionLoop>())));

            foreach (var ur in responsesToInvalidate)
            {
                ur.State = "Deleted";
                ur.UpdatedDate = DateTime.UtcNow;

                // An answer loop is identified by both its parent question-loop id and its own id.
                // It is reopened and its id removed from the answered-loop set so the loop runs
                // again.
                if (!string.IsNullOrEmpty(ur.AnswerLoopId))
                {
                    var loop = answerLoops?.FirstOrDefault(x => x.QuestionLoopId == ur.LoopId && x.LoopId == ur.AnswerLoopId);
                    if (loop != null)
                    {
                        loop.State = "Open";
                        context.UserPollState.AnsweredLoops.RemoveWhere(x => x == loop.LoopId);
                    }
                }

                if (!string.IsNullOrEmpty(ur.LoopId))
                {
                    // A question loop is matched by LoopId alone and reopened the same way. A
                    // response can reopen both an answer loop and a question loop.
                    var loop = questionLoops.FirstOrDefault(l => l.LoopId == ur.LoopId);
                    if (loop != null)
                    {
                        loop.State = "Open";
                        context.UserPollState.AnsweredLoops.RemoveWhere(x => x == loop.LoopId);
                    }
                }
            }

            // reset the current question loop when user goes back to previous
            context.UserPollState.QuestionLoop = null;

            // reset the current answer loop when user goes back to previous
            context.UserPollState.AnswerLoop = null;
        }

        private void UpdateCurrentUserResponseToPrevious(QuavivioSurveyContext context)
        {
            // The clone becomes the new open response for the earlier question. It gets a fresh
            // id, the current poll and user ids, and a ResponseOrder equal to the number of
            // responses, which places it after all existing ones. For example, with 8 responses
            // the clone gets order 8.
            var clonedResponse = GetPreviousResponse(context).Clone();
            clonedResponse.State = "Open";
            clonedResponse.Id = ObneFenHelper.GenerateUserResponseID();
            clonedResponse.PollId = context.Poll.Id.ToString();
            clonedResponse.UserId = context.User.UserGuid;
            clonedResponse.ResponseOrder = context.UserPollState.Responses.Count;
            clonedResponse.CreatedDate = DateTime.UtcNow;
            clonedResponse.ModifiedDate = DateTime.UtcNow;
            clonedResponse.UpdatedDate = DateTime.UtcNow;
            clonedResponse.AskTime = DateTime.UtcNow;
            // The response expires 1440 minutes (24 hours) after being re-asked.
            clonedResponse.ExpireTime = DateTime.UtcNow.Add(TimeSpan.FromMinutes(1440));
            context.UserPollState.CurrentUserResponse = clonedResponse;
        }
                
        // gets the last answered user response for the question to go back to. if no responses, gets current user response
        private ContextUserResponse GetPreviousResponse(QuavivioSurveyContext context)
        {
            // Question types answered without user input are excluded, so going back lands on the
            // last question the user actually answered; the excluded ones are deleted and redone
            // automatically.
            string[] autoAnswerQuestionType = new string[] { "OsType", "GetLocation", "ValidateLocation", "GetPhoneType", "OpenUrl", "ExternalSurvey", "OpenApplication", "ComputedAnswer" };
            var previousResponse = context.UserPollState.ActiveResponses
                .Where(x => x.State == "Answered")
                .Where(x => !autoAnswerQuestionType.Contains(x.QuestionType))
                .OrderBy(x => x.ResponseOrder)
                .LastOrDefault();

            // Falls back to the current response when nothing was answered yet, so going back on
            // the first question re-shows that question.
            return previousResponse ?? context.UserPollState.CurrentUserResponse;
        }

        /// <summary>
        /// Folds executer results, in order, into one outbound message. A later result with a
        /// message replaces an earlier one, nested Skip and QuotaReached result lists are folded
        /// recursively, and an EndPoll result, or a retry result whose action is EndPoll, marks the
        /// survey as ended. Each result is read through its BaseActionExecutorResult view.
        /// </summary>
        protected virtual OutboundQuaviVioMessage ParseActionResult(IEnumerable<IActionExecuterResult> results, bool isTopup, QuavivioSurveyContext context)
        {
            bool end = false;
            string abortReason = null;
            string redirectUrl = String.Empty;
            OutboundQuaviVioMessage outMsg = null;

            foreach (var result in results)
            {
                var baseResult = result as BaseActionExecutorResult;

                if (result is AbortActionResult ar)
                {
                    // The abort reason of the last aborting result wins and is copied onto the
                    // final message, or onto a bare message when no result carried one.
                    abortReason = ar.AbortReason;
                }

                switch (baseResult.ActionType)
                {
                    case ENextActionType.InvokeDetail:
                    case ENextActionType.InvokeApi:
                        {
                            if (baseResult.OutBoundMessage != null)
                            {
                                outMsg = baseResult.OutBoundMessage ?? outMsg;
                            }

                            // When all retries of an API or detail call are spent and the fallback
                            // is EndPoll, the survey ends even though this result carries no
                            // EndPoll type.
                            if (baseResult.AllRetriesSentActionResult != null && baseResult.AllRetriesSentActionResult.ActionType == ENextActionType.EndPoll)
                                end = true;

                            break;
                        }
                    case ENextActionType.QuotaReached:
                        {
                            // The nested call stamps its own End, Progress and IsTopup metadata on
                            // the message it returns. Because End is only written below when
                            // absent, the nested value stands. An end inside the quota results is
                            // not copied into this call's end flag.
                            outMsg = ParseActionResult(baseResult.QuotaReachedActionResult, isTopup, context) ?? outMsg;
                            break;
                        }
                    case ENextActionType.EndPoll:
                        {
                            outMsg = baseResult.OutBoundMessage ?? outMsg;
                            end = true;
                            break;
                        }
                    case ENextActionType.RedirectToUrl:
                        // The URL is only remembered here. It is written to metadata once a
                        // message exists, and the last redirect result wins.
                        redirectUrl = baseResult.RedirectToUrl;
                        break;
                    case ENextActionType.InvokeHttpPost:
                        {
                            outMsg = baseResult.OutBoundMessage ?? outMsg;
                            break;
                        }
                    case ENextActionType.CreateUsers:
                        {
                            if (baseResult.SkipActionResult != null && baseResult.SkipActionResult.Any())
                            {
                                // Skip results take precedence over this result's own message.
                                // Unlike QuotaReached, the nested result replaces outMsg even when
                                // it is null.
                                outMsg = ParseActionResult(baseResult.SkipActionResult, isTopup, context);
                                break;
                            }

                            if (baseResult.OutBoundMessage != null)
                            {
                                outMsg = baseResult.OutBoundMessage ?? outMsg;
                            }
                            break;
                        }
                    case ENextActionType.WriteToDataSource:
                        {
                            if (baseResult.SkipActionResult != null && baseResult.SkipActionResult.Any())
                            {
                                outMsg = ParseActionResult(baseResult.SkipActionResult, isTopup, context);
                                break;
                            }

                            if (baseResult.OutBoundMessage != null)
                            {
                                outMsg = baseResult.OutBoundMessage ?? outMsg;
                            }
                            break;
                        }

                    // Intent results carry nothing to show, so processing moves on to the
                    // remaining results.
                    case ENextActionType.IntentSent: // do nothing so we can process the other actions
                        break;

                    // Empty results and every loop open, close and reset result share one rule:
                    // nested skip results first, otherwise this result's own message, plus the
                    // retries-exhausted end check.
                    case ENextActionType.Empty:

                    case ENextActionType.OpenQuestionLoop:
                    case ENextActionType.CloseQuestionLoop:
                    case ENextActionType.ResetQuestionLoop:

                    case ENextActionType.OpenAnswerLoop:
                    case ENextActionType.CloseAnswerLoop:
                    case ENextActionType.ResetAnswerLoop:
                        {
                            if (baseResult.SkipActionResult != null && baseResult.SkipActionResult.Any())
                            {
                                outMsg = ParseActionResult(baseResult.SkipActionResult, isTopup, context);
                            }                            
                            else if(baseResult.OutBoundMessage != null)
                            {
                                outMsg = baseResult.OutBoundMessage ?? outMsg;
                            }

                            if (baseResult.AllRetriesSentActionResult != null && baseResult.AllRetriesSentActionResult.ActionType == ENextActionType.EndPoll)
                                end = true;

                            break;
                        }

                    case ENextActionType.InterceptLoopQuestion: 
                        // Loop interception follows the same rule as the loop results above, so
                        // the message for the looped question comes from the skip results when
                        // present.
                        if (baseResult.SkipActionResult != null && baseResult.SkipActionResult.Any())
                        {
                            outMsg = ParseActionResult(baseResult.SkipActionResult, isTopup, context);
                        }
                        else if (baseResult.OutBoundMessage != null)
                        {
                            outMsg = baseResult.OutBoundMessage ?? outMsg;
                        }

                        if (baseResult.AllRetriesSentActionResult != null && baseResult.AllRetriesSentActionResult.ActionType == ENextActionType.EndPoll)
                            end = true;

                        break;

                    default:
                        {
                            // Any other action type follows the same skip-first rule, so new
                            // action types get that behavior without a dedicated case.
                            if (baseResult.SkipActionResult != null && baseResult.SkipActionResult.Any())
                            {
                                outMsg = ParseActionResult(baseResult.SkipActionResult, isTopup, context);
                            }
                            else if (baseResult.OutBoundMessage != null)
                            {
                                outMsg = baseResult.OutBoundMessage ?? outMsg;
                            }

                            if (baseResult.AllRetriesSentActionResult != null && baseResult.AllRetriesSentActionResult.ActionType == ENextActionType.EndPoll)
                                end = true;
                        }
                        break;
                }
            }
            
            if (outMsg != null)
            {
                // PollState is stamped on every produced message. End is written only when absent,
                // so a value from a nested call is not overwritten.
                outMsg.Message.MetaData["PollState"] = context?.UserPollState?.State;
                if (!outMsg.Message.MetaData.ContainsKey("End"))
                    outMsg.Message.MetaData["End"] = end.ToString();
                if (end)
                {
                    // An ending result marks the message as a thank-you response and forces
                    // progress to 100. IsTopup is recorded only if a nested call didn't already
                    // set it.
                    outMsg.ResponseType = "ThankYouMsg";
                    //Assume this is the end of the survey so set progress at 100. ThankYou message will override anything but is only used by the controller when we do not send back an OutboundQuavivioMessage.
                    outMsg.Message.MetaData["Progress"] = "100";
                    if (!outMsg.Message.MetaData.ContainsKey("IsTopup"))
                        outMsg.Message.MetaData["IsTopup"] = isTopup.ToString();
                }

                if (!String.IsNullOrEmpty(redirectUrl))
                    outMsg.Message.MetaData["RedirectUrl"] = redirectUrl;

                // The abort reason is assigned even when null, which clears any reason already on
                // the message.
                outMsg.AbortReason = abortReason;
            }

            // An abort without any message still produces a minimal message carrying only the
            // reason and empty question metadata. Its Message stays null.
            if (outMsg == null && !String.IsNullOrEmpty(abortReason))
            {
                // No message, but Abort reason is present
                outMsg = new OutboundQuaviVioMessage()
                {
                    QuestionMetadata = new Dictionary<string, string>(),
                    AbortReason = abortReason,
                };
            }

            // Household data is refreshed after every action run, whether or not a message was
            // produced.
            PrepHouseHoldData(context);

            if (context.UserPollState.CurrentUserResponse != null)
            {
                // AskTime is reset to now because the question being shown, if any, was just
                // asked.
                context.UserPollState.CurrentUserResponse.AskTime = DateTime.UtcNow;
            }            

            return outMsg;
        }

        private string GetResultCategory(RuleModel ruleModel, string answerText)
        {
            // ResultCategory overrides Category when set. Otherwise the path's own category is the
            // result.
            string category = ruleModel?.Category;
            if (!String.IsNullOrEmpty(ruleModel?.ResultCategory))
            {
                category = ruleModel?.ResultCategory;
            }

            //If answer has multiple levels and path has cascading data, return final result
            if (!String.IsNullOrEmpty(answerText) && answerText.Contains(":")
                && ruleModel.Metadata != null && ruleModel.Metadata.ContainsKey("CascadingData"))
            {
                try
                {
                    List<string> resultStrings = new List<string>();

                    CascadingData cascadingData = JsonConvert.DeserializeObject<CascadingData>(ruleModel.Metadata["CascadingData"]);
                    if (cascadingData != null)
                    {
                        resultStrings.Add(cascadingData.ResultData);

                        var levelStrings = answerText.Split(':').ToList();
                        for (var i = 0; i < levelStrings.Count; i++)
                        {
                            if (i > 0 && cascadingData != null && cascadingData.Children != null && cascadingData.Children.Any())
                            {
                                cascadingData = cascadingData.Children.FirstOrDefault(x => x.Data == levelStrings[i]);
                                if (cascadingData != null)
                                    resultStrings.Add(cascadingData.ResultData);
                            }
                        }
                    }

                    if (resultStrings.Any())
                        category = String.Join(":", resultStrings);
                }
                catch (Exception ex)
                {
                    //Just log error and go on                    
                    Logger.Log($"Failed to Parse CascadingData Object to get result category. Ignoring the error ", ex);
                }
            }

            return category;
        }

        private bool IsAppOrWeb(QuavivioSurveyContext context)
        {
            // Exact, case-sensitive comparison, so only the "MobileWeb" and "App" poll methods
            // count as app or web.
            return (context.Poll.PollMethod == "MobileWeb" || context.Poll.PollMethod == "App");
        }

        protected virtual NextAction GetMatchedAction(InboundQuaviVioMessage message, QuestionModel currentQuestion, LanguageQuestionModel lq, List<MatchedPathResult> questionPaths, QuavivioSurveyContext context, List<RuleModel> currentQuestionPaths)
        {
            // Validation paths run before any type-specific logic. If ProcessQuestionPath returns
            // a fired rule, the answer is unmatched whatever the question type.
            if (currentQuestion.Paths != null && currentQuestion.Paths.Any(x => x.PathType == EPathType.QuestionValidation || x.PathType == EPathType.ValidationPath))
            {
                var rulePaths = currentQuestion.Paths.Where(x => x.PathType == EPathType.QuestionValidation || x.PathType == EPathType.ValidationPath);
                var qrContext = PathProcessor.GetQuestionRuleContext(context, message.Text);
                var validationPath = PathProcessor.ProcessQuestionPath(context, qrContext, rulePaths.ToList());

                if (validationPath != null)
                {
                    return HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                }
            }

            if (questionPaths != null)
            {
                // The log line shows every matched value separated by '|', which helps trace why a
                // type handler chose unmatched, multi-match or exceed.
                Logger.Log("Answer is " + message.Text + "., QType:" + currentQuestion.QuestionType + " MatchedQuestionPath values are: " + String.Join("|", questionPaths.Select(x => x.Value)));
            }

            //MinAnswerCount=-2, by backend means total question path count
            var maxAnswerCount = (currentQuestion.MaxAnswerCount == -2 ? currentQuestionPaths.Count : currentQuestion.MaxAnswerCount);
            // A count of -2 stands for the number of paths the question has, for both limits. For
            // example, with 5 paths and MinAnswerCount -2 the user must match all 5, while 0 or a
            // negative other than -2 disables the limit because each check below requires a
            // positive value.
            var minAnswerCount = (currentQuestion.MinAnswerCount == -2 ? currentQuestionPaths.Count : currentQuestion.MinAnswerCount);

            NextAction nextAction = null;

            switch (currentQuestion.QuestionType)
            {
                // Conjoint answers can't be matched from text. GetMatchedQuestionPaths returns one
                // result holding the top path for any non-empty text, and its path is used here.
                case "Conjoint":
                    {
                        if (string.IsNullOrEmpty(message.Text))
                        {
                            nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                        }
                        else
                        {
                            nextAction = HandleConjointSync(context, message.Text, currentQuestion, lq, questionPaths.First().Path);
                        }
                        break;
                    }
                case "Maxdiff":
                    {
                        // Maxdiff answers need at least two '|' separated parts, for example
                        // "A|B". A single part such as "A" is treated as unmatched.
                        if (string.IsNullOrEmpty(message.Text) || message.Text.Split('|').Length == 1)
                        {
                            nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                        }
                        else
                        {
                            nextAction = HandleMaxdiffSync(context, message.Text, currentQuestion, lq, questionPaths.First().Path);
                        }
                        break;
                    }
                case "OpenEnded":
                    {
                        // Open-ended text containing the literal marker in this check is rejected
                        // as unmatched before any length rules apply.
                        if (message.Text.Contains("shortlink.example"))
                        {
                            nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                        }
                        else if (currentQuestion.FormType == "TextList")
                        {
                            // TextList open-ended questions produce one result per entry, and all
                            // of them are recorded together. No result at all is unmatched.
                            if (questionPaths.Count == 0)
                            {
                                nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                            }
                            else
                            {
                                nextAction = HandleMatchedAllSync(context, message.Text, currentQuestion, lq, questionPaths);
                            }
                        }
                        else
                        {
                            // An any-string rule is preferred as the path to check. Its MaxLength
                            // and MinLength bound the raw text length: with MaxLength 10, a
                            // 12-character answer goes to the exceed-max handler.
                            var firstmatch = questionPaths.FirstOrDefault(qp => qp.Path.Discriminator == ERuleType.AnyStringRule) ?? questionPaths.FirstOrDefault();
                            if (firstmatch?.Path == null)
                            {
                                nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                            }
                            else if (message.Text.Length > firstmatch.Path.MaxLength)
                            {
                                nextAction = HandleMaxAnswersExceedSync(context, message.Text, currentQuestion, lq);
                            }
                            else if (message.Text.Length < firstmatch.Path.MinLength)
                            {
                                nextAction = HandleMinAnswersExceedSync(context, message.Text, currentQuestion, lq);
                            }
                            else
                            {
                                nextAction = HandleMatchedSync(context, message.Text, currentQuestion, lq, firstmatch);
                            }
                        }
                        break;
                    }
                case "InstallApplication":
                case "OpenEndedMultiChoice":
                    {
                        // These types accept the answer as given, with no rule check. The first
                        // matched path is used, or the first configured path when nothing matched,
                        // and the raw text is the value.
                        RuleModel path = questionPaths.FirstOrDefault()?.Path ?? currentQuestionPaths.FirstOrDefault();
                        nextAction = HandleMatchedSync(context, message.Text, currentQuestion, lq, new MatchedPathResult { Path = path, Value = message.Text });
                        break;
                    }
                case "OpenEndedChooseAllThatApply":
                case "ChooseAllThatApply":
                    {
                        // For choose-all types the result with the lowest Prioriy, the numeric
                        // AnswerType, decides. When that path is an open answer, the count limits
                        // below are not applied.
                        if (questionPaths.Count == 0)
                        {
                            nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                        }
                        else if (questionPaths.OrderBy(x => x.Prioriy).First().Path.AnswerType == EAnswerType.Open)
                        {
                            //if there are multiple open answers in a question, handle multimatch instead of breaking to not match else block
                            if (questionPaths.Count <= 1 || lq.MultiMatchActions == null || !lq.MultiMatchActions.FirstOrDefault()?.MultiMatchMessages?.Any() == true)
                            {
                                // All results are recorded when there is at most one, when
                                // MultiMatchActions is null, or when the first multi-match action
                                // has an empty MultiMatchMessages list. Two or more results with a
                                // first action that has non-empty messages go to the multi-match
                                // handler.
                                nextAction = HandleMatchedAllSync(context, message.Text, currentQuestion, lq, questionPaths);
                            }
                            else
                            {
                                nextAction = HandleMultiMatchedSync(context, message.Text, currentQuestion, lq);
                            }
                        }
                        else if (maxAnswerCount > 0 && questionPaths.Count > maxAnswerCount)
                        {
                            // Counts are checked against matched results. For example, with
                            // maxAnswerCount 3, selecting 4 options goes to the exceed-max
                            // handler.
                            nextAction = HandleMaxAnswersExceedSync(context, message.Text, currentQuestion, lq);
                        }
                        else if (minAnswerCount > 0 && questionPaths.Count() < minAnswerCount)
                        {
                            nextAction = HandleMinAnswersExceedSync(context, message.Text, currentQuestion, lq);
                        }
                        else
                        {
                            nextAction = HandleMatchedAllSync(context, message.Text, currentQuestion, lq, questionPaths);
                        }
                        break;
                    }
                case "NumericChooseAllThatApply":
                    {
                        // With both MinSUM and MaxSUM positive, the numbers entered across the
                        // results must sum into that range unless some value is one of its path's
                        // triggers. For example, MinSUM 100 and MaxSUM 100 with entries 40 and 50
                        // sum to 90, which is unmatched. Metadata that doesn't parse leaves 0 and
                        // disables the check.
                        if (currentQuestion.Metadata is var metadata && metadata != null && metadata.ContainsKey("MinSUM") && metadata.ContainsKey("MaxSUM"))
                        {
                            var minSum = 0;
                            var maxSum = 0;
                            int.TryParse(metadata["MinSUM"], out minSum);
                            int.TryParse(metadata["MaxSUM"], out maxSum);
                            if (minSum > 0 && maxSum > 0)
                            {
                                decimal sumCounter = 0;
                                bool hasExplicitnon0 = false;
                                foreach (var qp in questionPaths)
                                {
                                    if (qp.Path?.Triggers?.Contains(qp.Value) == true)
                                    {
                                        hasExplicitnon0 = true;
                                    }
                                    else if (decimal.TryParse(qp.Value, out var number))
                                    {
                                        sumCounter += number;
                                    }
                                }

                                if (!hasExplicitnon0 && (sumCounter > maxSum || sumCounter < minSum))
                                {
                                    nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                                }
                            }
                        }

                        // The sum check has already decided, so the count checks below are
                        // skipped.
                        if (nextAction != null)
                        {
                            break;
                        }

                        // Count limits and the empty case follow the same order as the choose-all
                        // types. Any remaining results are all recorded.
                        if (maxAnswerCount > 0 && questionPaths.Count > maxAnswerCount)
                        {
                            nextAction = HandleMaxAnswersExceedSync(context, message.Text, currentQuestion, lq);
                        }
                        else if (minAnswerCount > 0 && questionPaths.Count() < minAnswerCount)
                        {
                            nextAction = HandleMinAnswersExceedSync(context, message.Text, currentQuestion, lq);
                        }
                        else if (questionPaths.Count == 0)
                        {
                            nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                        }
                        else
                        {
                            nextAction = HandleMatchedAllSync(context, message.Text, currentQuestion, lq, questionPaths);
                        }
                        break;
                    }
                case "MatrixTable":
                    {
                        // Matrix limits count distinct rows (path categories), not cells. For
                        // example, results A:x, A:y and B:x count as 2 rows. The row and column
                        // rules in metadata are checked afterwards.
                        if (questionPaths.Count == 0)
                        {
                            nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                        }
                        else
                        {
                            // determine if we have too many or too few matches
                            if (maxAnswerCount > 0)
                            {
                                if (questionPaths.DistinctBy(p => p.Path.Category).Count() > maxAnswerCount)
                                {
                                    nextAction = HandleMaxAnswersExceedSync(context, message.Text, currentQuestion, lq);
                                    // Break leaves the whole switch, so the min check and the
                                    // matrix rules are skipped once the max is exceeded.
                                    break;
                                }
                            }
                            if (minAnswerCount > 0)
                            {
                                if (questionPaths.DistinctBy(p => p.Path.Category).Count() < minAnswerCount)
                                {
                                    nextAction = HandleMinAnswersExceedSync(context, message.Text, currentQuestion, lq);
                                    break;
                                }
                            }

                            // Per-row and per-column rules come from question metadata and are
                            // checked against all of the question's paths, not just the matched
                            // ones.
                            if (!IsMatrixQuestionMatched(message.Text, currentQuestion.Metadata, currentQuestionPaths))
                            {
                                nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                                break;
                            }


                            // TextBox matrices and single-result matrices record through the
                            // single-match handler with the first result; otherwise every cell
                            // result is recorded.
                            if (currentQuestion.FormType == "TextBox")
                            {
                                nextAction = HandleMatchedSync(context, message.Text, currentQuestion, lq, questionPaths[0]);
                            }
                            else if (questionPaths.Count == 1)
                            {
                                nextAction = HandleMatchedSync(context, message.Text, currentQuestion, lq, questionPaths[0]);
                            }
                            else
                            {
                                nextAction = HandleMatchedAllSync(context, message.Text, currentQuestion, lq, questionPaths);
                            }
                        }
                        break;
                    }

                case "DragAndDrop":
                    {
                        // Drag-and-drop needs at least one placed item, and the count limits apply
                        // to the placed items.
                        if (questionPaths.Count == 0)
                        {
                            nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                        }
                        else
                        {
                            // determine if we have too many or too few matches
                            if (maxAnswerCount > 0 && questionPaths.Count > maxAnswerCount)
                            {
                                nextAction = HandleMaxAnswersExceedSync(context, message.Text, currentQuestion, lq);
                            }
                            else if (minAnswerCount > 0 && questionPaths.Count() < minAnswerCount)
                            {
                                nextAction = HandleMinAnswersExceedSync(context, message.Text, currentQuestion, lq);
                            }
                            else
                            {
                                nextAction = HandleMatchedAllSync(context, message.Text, currentQuestion, lq, questionPaths);
                            }
                        }
                        break;
                    }
                case "MediaCollection":
                case "VideoCollection":
                    {
                        // Media questions treat exceeded limits and no results alike as unmatched,
                        // with no exceed handlers. On app the first result is accepted directly;
                        // elsewhere the text must contain an http or https URL, otherwise the
                        // multi-match action runs.
                        if (maxAnswerCount > 0 && questionPaths.Count() > maxAnswerCount)
                        {
                            nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                        }
                        else if (minAnswerCount > 0 && questionPaths.Count() < minAnswerCount)
                        {
                            nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                        }
                        else if(questionPaths.Count() == 0)
                        {
                            nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                        }
                        else if(questionPaths.Any())
                        {
                            string matchedValue;
                            if (context.IsApp() || IsValidMediaCollection(message.Text, questionPaths[0], lq, out matchedValue))
                                nextAction = HandleMatchedSync(context, message.Text, currentQuestion, lq, questionPaths[0]);
                            else
                                nextAction = HandleMultiMatchedSync(context, message.Text, currentQuestion, lq);
                        } else
                        {
                            nextAction = HandleMultiMatchedSync(context, message.Text, currentQuestion, lq);
                        }
                        break;
                    }
                case "MobileNumberIncentive":
                    {
                        // Exactly one result is recorded as matched. With two or more results no
                        // action is chosen and null is returned.
                        if (questionPaths.Count() == 0)
                        {
                            nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                        }
                        else if (questionPaths.Count() == 1)
                        {
                            nextAction = HandleMatchedSync(context, message.Text, currentQuestion, lq, questionPaths[0]);

                            // A temporary user id is replaced by one built from the answer. For
                            // example, "temp-user-abc" answering "12345" becomes
                            // "temp-user-12345". The old-to-new change is noted in ClientData
                            // under the next free key, and every response, plus a temporary user
                            // guid, takes the new id.
                            if (!string.IsNullOrEmpty(context.UserPollState.UserId) && context.UserPollState.UserId.StartsWith("temp-user-"))
                            {
                                var newuserid = $"temp-user-{message.Text}";

                                context.UserPollState.ClientData?.AddIfNotExists(context.UserPollState.ClientData?.GetNextAvailableKey("MobileNumberIncentiveUserIdUpdate"), $"from {context.UserPollState.UserId} to {newuserid}");
                                context.UserPollState.UserId = newuserid;
                                context.UserPollState.Responses?.ForEach(r => r.UserId = newuserid);

                                if (context.User != null && !string.IsNullOrEmpty(context.User.UserGuid) && context.User.UserGuid.StartsWith("temp-user-"))
                                    context.User.UserGuid = newuserid;
                            }
                        }
                        break;
                    }
                default:
                    {
                        // Count limits here apply only when the type string equals one of these
                        // listed names exactly.
                        var isMultiChoice = new string[] { "Choose All That Apply", "OpenEnded-Choose All That Apply", "MatrixTable", "Multiple Choice", "OpenEnded-MultiChoice", "Rating" }.Contains(currentQuestion.QuestionType);

                        if (isMultiChoice && maxAnswerCount > 0 && questionPaths.Count > maxAnswerCount)
                        {
                            nextAction = HandleMaxAnswersExceedSync(context, message.Text, currentQuestion, lq);
                        }
                        else if (isMultiChoice && minAnswerCount > 0 && questionPaths.Count() < minAnswerCount)
                        {
                            nextAction = HandleMinAnswersExceedSync(context, message.Text, currentQuestion, lq);
                        }
                        else if (questionPaths.Count() == 0)
                        {
                            nextAction = HandleUnmatchedSync(context, message.Text, currentQuestion, lq);
                        }
                        else if(questionPaths.Count() == 1)
                        {
                            // A numeric answer with several in-range numbers, such as "3 or 5"
                            // against a range of 1 to 10, is treated as multi-matched so the user
                            // can be asked to pick one.
                            if (currentQuestion.QuestionType == "Numeric" && questionPaths[0].Values?.Count > 1)
                            {
                                nextAction = HandleMultiMatchedSync(context, message.Text, currentQuestion, lq);
                            }
                            else
                            {
                                nextAction = HandleMatchedSync(context, message.Text, currentQuestion, lq, questionPaths[0]);
                            }
                        }
                        else if (context.IsSMSOrWhatsApp())
                        {
                            // For IsSMSOrWhatsApp contexts with several results, a result whose
                            // value equals the whole text wins; otherwise the multi-match action
                            // runs.
                            var mathedNoode = questionPaths.FirstOrDefault(x => x.Value == message.Text);

                            if (mathedNoode != null)
                            {
                                nextAction = HandleMatchedSync(context, message.Text, currentQuestion, lq, mathedNoode);
                            }
                            else
                            {
                                nextAction = HandleMultiMatchedSync(context, message.Text, currentQuestion, lq);
                            }
                        }
                        else
                        {
                            nextAction = HandleMultiMatchedSync(context, message.Text, currentQuestion, lq);
                        }

                        break;
                    }
            }

            return nextAction;
        }

        private bool IsValidMediaCollection(string text, MatchedPathResult matchedPathResult, LanguageQuestionModel lq, out string matchedValue)
        {            
            var rg = new Regex(@"https?://([\w+?\.\w+])+([a-zA-Z0-9\~\!\@\#\$\%\^\&amp;\*\(\)_\-\=\+\\\/\?\.\:\;\'\,]*)?", RegexOptions.IgnoreCase);
            var matchedValues = new List<string>();
            foreach (System.Text.RegularExpressions.Match match in rg.Matches(text))
            {
                matchedValues.Add(match.Value);
            }

            // All found URLs are joined with '|' into the out value; the caller in
            // GetMatchedAction does not use it.
            matchedValue = String.Join("|", matchedValues);

            if(!matchedValues.Any())
            {
                Logger.Log($"Text:'{text}' is not a valid MediaCollection response!");
            }

            return matchedValues.Any();
        }

        protected virtual bool RunQuestionValidationRules(QuavivioSurveyContext context, QuestionRuleContext qRulecontext, string text, QuestionModel currentQuestion, LanguageQuestionModel lq, out NextAction nextAction)
        {
            // Returns true when no ValidationPath rule fires. A fired rule normally produces the
            // unmatched action and false. A fired ContainsRule whose own action is
            // WriteToDataSource instead falls through and returns that rule's action, so the
            // validation can route to an outcome step.
            nextAction = null;

            if (currentQuestion?.Paths != null)
            {
                var rules = currentQuestion.Paths.Where(x => x.PathType == EPathType.ValidationPath).ToList();

                if (rules.Any())
                {
                    var rm = PathProcessor.ProcessQuestionPath(context, qRulecontext, rules);

                    bool fail = rm != null;

                    if (fail)
                    {
                        //This handles edge-case where validation question is to show an outcome page instead of the actual question. Eg: Thanks but you don't qualify for the survey!
                        if (rm.Discriminator == ERuleType.ContainsRule && rm.NextAction?.NextActionType == ENextActionType.WriteToDataSource)
                        {
                            
                        }
                        else
                        {
                            // HandleUnmatchedSync has already set the response to "Unmatched". If
                            // it returns null because no default actions exist, the caller carries
                            // on with its normal action.
                            nextAction = HandleUnmatchedSync(context, text, currentQuestion, lq);
                            return false;
                        }

                        if (rm.NextAction != null)
                        {
                            nextAction = rm.NextAction;
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        private string GetResultColumn(List<RuleColumn> columns, string text)
        {
            // Maps a matrix column name to its ResultColumn when one is defined. For example,
            // Column "Good" with ResultColumn "3" yields "3", and an unknown column returns the
            // text unchanged.
            var column = text;
            if (columns != null && columns.Any())
            {
                var rc = columns.FirstOrDefault(x => x.Column == text && !String.IsNullOrEmpty(x.ResultColumn));
                if (rc != null)
                    column = rc.ResultColumn;
            }
            return column;
        }

        private static bool IsValidJson(string jsonString, out JToken jsonObject)
        {
            try
            {
                // Any JSON token counts, including a bare number or a quoted string. Callers only
                // use the result to tell arrays apart from single values.
                jsonObject = JToken.Parse(jsonString);
                return true;
            }
            catch (Exception)
            {
                jsonObject = null;
                return false;
            }
        }

        private string GetComputedValue(QuavivioSurveyContext context, QuestionModel currentQuestion, string text)
        {
            // Only ComputedAnswer questions with a non-null ComputedFormula in metadata produce a
            // value. Everything else returns null, and the caller keeps the raw text.
            if (currentQuestion.QuestionType != "ComputedAnswer")
                return null;

            string formula = null;
            if (currentQuestion.Metadata?.TryGetValue("ComputedFormula", out formula) != true || formula == null)
                return null;

            // Formulas mentioning "evaluateScript" go to the script interpreter with a JS context
            // built from the answer text. Others are evaluated by the path processor.
            if (formula.Contains("evaluateScript"))
            {
                try
                {
                    return ScriptInterpreter.EvaluateString(formula, context.ToQuaviVioJSContext(text));
                }
                catch (Exception ex)
                {
                    // Evaluation errors are logged and swallowed. The method returns null, so the
                    // answer is recorded from the raw text.
                    Logger.Log("Error while evaluating " + currentQuestion.QuestionType, ex);
                }
            }
            else
            {
                try
                {
                    return PathProcessor.EvaluateExpression(context, formula);
                }
                catch (Exception ex)
                {
                    Logger.Log("Error while evaluating " + currentQuestion.QuestionType, ex);
                }
            }
            return null;
        }

        /// <summary>
        /// Records a single matched answer. The response becomes "Answered" with text, language and
        /// one Match, even-distribution counters rise, and validation rules may still redirect. The
        /// path's action, or the first default action, then passes through question-loop
        /// interception. The counters are raised before validation runs and are not reduced when
        /// validation fails.
        /// </summary>
        private NextAction HandleMatchedSync(QuavivioSurveyContext context, string text, QuestionModel currentQuestion, LanguageQuestionModel lq, MatchedPathResult pathResult)
        {
            var columns = new List<RuleColumn>();

            var qRuleContext = PathProcessor.GetQuestionRuleContext(context, text);

            // only be a value if it is a matrixTable otherwise it will pass as null and we will use the rawtext along with matchedQuestion.Path.Column
            // flip values around and add them to columns
            if (currentQuestion.QuestionType == "MatrixTable")
            {
                if (pathResult.Path?.RuleColumns?.Any() == true)
                {
                    columns = pathResult.Path.RuleColumns;
                }
            }

            context.UserPollState.CurrentUserResponse.State = "Answered";
            context.UserPollState.CurrentUserResponse.ModifiedDate = DateTime.UtcNow;
            context.UserPollState.CurrentUserResponse.UpdatedDate = DateTime.UtcNow;
            context.UserPollState.CurrentUserResponse.AnswerText = text;
            context.UserPollState.CurrentUserResponse.Language = context?.UserPollState?.Language;
            // Values gathered during matching win. Otherwise one value is stored: the mapped
            // column for matrices, or the raw text. For example, a matrix result with Value "Good"
            // and a column mapped to "3" stores "3".
            var matchedValues = pathResult.Values?.ToArray();
            if (matchedValues == null || !matchedValues.Any())
            {
                matchedValues = new string[] { columns.Any() ? GetResultColumn(columns, pathResult.Value ?? text) : text };
            }

            // A computed answer replaces both AnswerText and the values. A JSON array expands to
            // one value per element, so '["a","b"]' gives two values, while '5' or plain text
            // gives one.
            var computedValue = GetComputedValue(context, currentQuestion, text);
            if (!string.IsNullOrEmpty(computedValue))
            {
                context.UserPollState.CurrentUserResponse.AnswerText = computedValue;
                if (IsValidJson(computedValue, out JToken jtoken))
                {
                    if (jtoken is JArray array)
                    {
                        matchedValues = array.Select(x => x.ToString()).ToArray();
                    }
                    else
                    {
                        matchedValues = new string[] { computedValue };
                    }
                }
                else
                {
                    matchedValues = new string[] { computedValue };
                }
            }

            // The match list is replaced, not appended to, so re-answering a question leaves only
            // the latest match.
            context.UserPollState.CurrentUserResponse.Matches = new List<Match>
            {
                new Match
                {
                    // GetResultCategory applies ResultCategory or cascading results. The path's
                    // own category stays in OriginalCategory for reporting.
                    Category = GetResultCategory(pathResult.Path, text) ?? pathResult.Path.Category,
                    OriginalCategory = pathResult.Path.Category,
                    OriginalQuestionName = ( pathResult.Path.AnswerType == EAnswerType.Open ? pathResult.Path.OriginalQuestionName : null), // only need to store this for open answers
                    MatchedAnswerType = pathResult.Path.AnswerType.ToString(),
                    MatchedValues = matchedValues.Select(v => new MatchedValue { Value = v }).ToList()
                }
            };
            // Counters are keyed by question name and by the match categories just stored, so this
            // call must follow the Matches assignment.
            IncrementEvenDistribution(context, currentQuestion);

            // process validation paths
            if (!RunQuestionValidationRules(context, qRuleContext, computedValue ?? text, currentQuestion, lq, out NextAction newNextAction))
            {
                // A failed validation that produced an action overrides the path's action. A
                // failure with a null action falls through to the normal action.
                if (newNextAction != null)
                {
                    return newNextAction;
                }
            }

            // The path's own action takes priority. The first default action is the fallback.
            var nextAction = pathResult.Path.NextAction ?? lq.DefaultActions?.FirstOrDefault();

            // When IsConsentQuestion is "True" (case-insensitive) and a match category equals
            // ConsentAnswer, the poll-state demographics get ConsentAnswer = "YES". No branch
            // writes any other value.
            if (currentQuestion.Metadata != null && currentQuestion.Metadata.ContainsKey("IsConsentQuestion") && currentQuestion.Metadata.ContainsKey("ConsentAnswer")
                && currentQuestion.Metadata["IsConsentQuestion"].Equals("True", StringComparison.CurrentCultureIgnoreCase)
                && context.UserPollState.CurrentUserResponse.Matches.FirstOrDefault(x => currentQuestion.Metadata["ConsentAnswer"].Equals(x.Category, StringComparison.CurrentCultureIgnoreCase)) != null)
            {
                if (context.UserPollState.UserPollStateDemographics == null)
                    context.UserPollState.UserPollStateDemographics = new Dictionary<string, string>();

                context.UserPollState.UserPollStateDemographics["ConsentAnswer"] = "YES";
            }

            // The executer may replace the action with one that continues an open question loop.
            return ActionExecuter.InterceptActionForQuestionLooping(context, nextAction);
        }

        /// <summary>
        /// Records several matches at once, ordered by Index, the position of each value in the
        /// typed text, so matches follow the user's order. AnswerText keeps the raw text, and the
        /// next action comes from the first result in that order.
        /// </summary>
        private NextAction HandleMatchedAllSync(QuavivioSurveyContext context, string text, QuestionModel currentQuestion, LanguageQuestionModel lq, List<MatchedPathResult> questionPaths)
        {
            var columns = new List<RuleColumn>();
            var qRuleContext = PathProcessor.GetQuestionRuleContext(context, text);

            var matches = questionPaths.OrderBy(x => x.Index).Select(m =>
            {
                // only be a value if it is a matrixTable otherwise it will pass as null and we will use the rawtext along with matchedQuestion.Path.Column
                // flip values around and add them to columns
                if (currentQuestion.QuestionType == "MatrixTable")
                {
                    if (m.Path?.RuleColumns?.Any() == true)
                    {
                        // The columns variable is captured by the lambda, so once a matrix result
                        // with RuleColumns sets it, later results without columns reuse the same
                        // mapping.
                        columns = m.Path.RuleColumns;
                    }
                }

                var matchedValues = new string[] { columns.Any() ? GetResultColumn(columns, m.Value) : m.Value };

                // The computed value is evaluated from the whole text for each result, so with a
                // ComputedAnswer every match carries the same computed values.
                var computedValue = GetComputedValue(context, currentQuestion, text);
                if (!string.IsNullOrEmpty(computedValue))
                {
                    if (IsValidJson(computedValue, out JToken jtoken))
                    {
                        if (jtoken is JArray array)
                        {
                            matchedValues = array.Select(x => x.ToString()).ToArray();
                        }
                        else
                        {
                            matchedValues = new string[] { computedValue };
                        }
                    }
                    else
                    {
                        matchedValues = new string[] { computedValue };
                    }
                }

                return new Match
                {
                    Category = GetResultCategory(m.Path, text) ?? m.Path.Category,
                    OriginalCategory = m.Path.Category,
                    OriginalQuestionName = (m.Path.AnswerType == EAnswerType.Open ? m.Path.OriginalQuestionName : null), // only need to store this for open answers
                    MatchedAnswerType = m.Path.AnswerType.ToString(),
                    MatchedValues = matchedValues.Select(v => new MatchedValue { Value = v }).ToList()
                };
            }).ToList();

            context.UserPollState.CurrentUserResponse.Matches = matches;
            context.UserPollState.CurrentUserResponse.State = "Answered";
            context.UserPollState.CurrentUserResponse.ModifiedDate = DateTime.UtcNow;
            context.UserPollState.CurrentUserResponse.UpdatedDate = DateTime.UtcNow;
            context.UserPollState.CurrentUserResponse.AnswerText = text;
            context.UserPollState.CurrentUserResponse.Language = context?.UserPollState?.Language;

            // The consent flag is set the same way as for a single match: any stored match whose
            // category equals ConsentAnswer counts.
            if (currentQuestion.Metadata != null && currentQuestion.Metadata.ContainsKey("IsConsentQuestion") && currentQuestion.Metadata.ContainsKey("ConsentAnswer")
                && currentQuestion.Metadata["IsConsentQuestion"].Equals("True", StringComparison.CurrentCultureIgnoreCase)
                && context.UserPollState.CurrentUserResponse.Matches.FirstOrDefault(x => currentQuestion.Metadata["ConsentAnswer"].Equals(x.Category, StringComparison.CurrentCultureIgnoreCase)) != null)
            {
                if (context.UserPollState.UserPollStateDemographics == null)
                    context.UserPollState.UserPollStateDemographics = new Dictionary<string, string>();

                context.UserPollState.UserPollStateDemographics["ConsentAnswer"] = "YES";
            }

            IncrementEvenDistribution(context, currentQuestion);

            // process validation paths
            if (!RunQuestionValidationRules(context, qRuleContext, text, currentQuestion, lq, out NextAction newNextAction))
            {
                if (newNextAction != null)
                {
                    return newNextAction;
                }
            }

            // The executer may substitute a question-loop action for the action of the first
            // result.
            return ActionExecuter.InterceptActionForQuestionLooping(context, questionPaths.OrderBy(x => x.Index).First().Path.NextAction);
        }

        /// <summary>
        /// Records a maxdiff answer, then advances the answer loop when maxdiff actions exist. The
        /// open answer loop takes the response state and ids, the next open loop becomes current,
        /// and the maxdiff action repeats while a loop stays open. For example, with loops 1 to 3,
        /// answering loop 1 marks it Answered and makes loop 2 current, and after loop 3 the
        /// success action runs.
        /// </summary>
        protected virtual NextAction HandleMaxdiffSync(QuavivioSurveyContext context, string text, QuestionModel currentQuestion, LanguageQuestionModel lq, RuleModel path)
        {
            // record maxdiff answers somewhere
            context.UserPollState.CurrentUserResponse.State = "Answered";
            context.UserPollState.CurrentUserResponse.ModifiedDate = DateTime.UtcNow;
            context.UserPollState.CurrentUserResponse.UpdatedDate = DateTime.UtcNow;
            context.UserPollState.CurrentUserResponse.AnswerText = text;
            context.UserPollState.CurrentUserResponse.Language = context?.UserPollState?.Language;
            IncrementEvenDistribution(context, currentQuestion);

            // With no maxdiff actions the path's own action is returned, which may be null.
            NextAction nextAction = path?.NextAction;

            // similar to ScorecardActions
            if (lq.MaxdiffActions?.Any(x => x != null) == true)
            {
                var maxDiffAction = lq.MaxdiffActions?.FirstOrDefault(x => x != null);
                // will return either currentQuestion or AnswerLoop if there are any open ones. if both are open then it will return the AnswerLoop. will clone existing version of ups
                var answerLoop = ActionExecuter.GetNextOpenAnswerLoop(context, null, null);
                // Fetched before the state change so the response can record the question loop it
                // belongs to.
                var questionLoop = ActionExecuter.GetNextOpenQuestionLoop(context, null, null);

                if (answerLoop != null)
                {
                    answerLoop.State = context.UserPollState.CurrentUserResponse.State;
                    context.UserPollState.CurrentUserResponse.AnswerLoopId = answerLoop.LoopId;
                    context.UserPollState.CurrentUserResponse.LoopId = questionLoop?.LoopId;
                }

                // Called again after the current loop took the "Answered" state, so it yields the
                // following open loop or null.
                context.UserPollState.AnswerLoop = ActionExecuter.GetNextOpenAnswerLoop(context, null, null);

                if(context.UserPollState.AnswerLoop?.LoopId != answerLoop?.LoopId)
                    Logger.Log($"Incremented AnswerLoop '{currentQuestion.Name}' to Index: {answerLoop?.Order} --> {context.UserPollState.AnswerLoop?.Order}");

                if (context.UserPollState.AnswerLoop?.State == "Open" && maxDiffAction != null)
                {
                    // if we need to loop then forget about the success action in the HandleMatched method
                    nextAction = maxDiffAction;
                }
                else
                {
                    // When looping ends, the maxdiff action's SuccessAction, or the first default
                    // action, passes through question-loop interception.
                    var sucessAction = ((NextAction)maxDiffAction)?.SuccessAction ?? lq.DefaultActions?.FirstOrDefault();
                    if (sucessAction != null)
                    {
                        nextAction = ActionExecuter.InterceptActionForQuestionLooping(context, sucessAction);
                    }
                }
            }
            return nextAction;
        }

        /// <summary>
        /// Mirrors the maxdiff handler with ConjointActions: the answer is recorded, the answer
        /// loop advances, the conjoint action repeats while a loop is open, and its success action
        /// or the default runs afterwards.
        /// </summary>
        protected virtual NextAction HandleConjointSync(QuavivioSurveyContext context, string text, QuestionModel currentQuestion, LanguageQuestionModel lq, RuleModel path)
        {
            // record conjoint answers somewhere
            context.UserPollState.CurrentUserResponse.State = "Answered";
            context.UserPollState.CurrentUserResponse.ModifiedDate = DateTime.UtcNow;
            context.UserPollState.CurrentUserResponse.UpdatedDate = DateTime.UtcNow;
            context.UserPollState.CurrentUserResponse.AnswerText = text;
            context.UserPollState.CurrentUserResponse.Language = context?.UserPollState?.Language;
            IncrementEvenDistribution(context, currentQuestion);

            NextAction nextAction = path?.NextAction;

            // similar to ScorecardActions
            if (lq.ConjointActions?.Any(x => x != null) == true)
            {
                var conjointAction = lq.ConjointActions?.FirstOrDefault(x => x != null);
                // will return either currentQuestion or AnswerLoop if there are any open ones. if both are open then it will return the AnswerLoop. will clone existing version of ups
                var answerLoop = ActionExecuter.GetNextOpenAnswerLoop(context, null, null);
                var questionLoop = ActionExecuter.GetNextOpenQuestionLoop(context, null, null);

                if (answerLoop != null)
                {
                    // The finished answer loop takes the response's "Answered" state before the
                    // next open loop is looked up, so the lookup moves past it.
                    answerLoop.State = context.UserPollState.CurrentUserResponse.State;
                    context.UserPollState.CurrentUserResponse.AnswerLoopId = answerLoop.LoopId;
                    context.UserPollState.CurrentUserResponse.LoopId = questionLoop?.LoopId;
                }

                context.UserPollState.AnswerLoop = ActionExecuter.GetNextOpenAnswerLoop(context, null, null);

                if (context.UserPollState.AnswerLoop?.LoopId != answerLoop?.LoopId)
                    Logger.Log($"Incremented AnswerLoop '{currentQuestion.Name}' to Index: {answerLoop?.Order} --> {context.UserPollState.AnswerLoop?.Order}");

                if (context.UserPollState.AnswerLoop?.State == "Open" && conjointAction != null)
                {
                    // if we need to loop then forget about the success action in the HandleMatched method
                    nextAction = conjointAction;
                }
                else
                {
                    var sucessAction = ((NextAction)conjointAction)?.SuccessAction ?? lq.DefaultActions?.FirstOrDefault();
                    if (sucessAction != null)
                    {
                        nextAction = ActionExecuter.InterceptActionForQuestionLooping(context, sucessAction);
                    }
                }
            }
            
            return nextAction;
        }

        protected virtual NextAction HandleMinAnswersExceedSync(QuavivioSurveyContext context, string text, QuestionModel currentQuestion, LanguageQuestionModel lq)
        {
            // Marks the response "MinAnswersExceeded" without matches. The exceed-min action is
            // used, or the first default action when none is configured.
            Logger.Log("Executing HandleMinAnswersExceedSync. " + text);
            context.UserPollState.CurrentUserResponse.State = "MinAnswersExceeded";
            context.UserPollState.CurrentUserResponse.AnswerText = text;
            context.UserPollState.CurrentUserResponse.Language = context?.UserPollState?.Language;
            return lq.ExceedMinActions?.FirstOrDefault() ?? lq.DefaultActions?.FirstOrDefault();
        }

        protected virtual NextAction HandleMaxAnswersExceedSync(QuavivioSurveyContext context, string text, QuestionModel currentQuestion, LanguageQuestionModel lq)
        {
            // Marks the response "MaxAnswersExceeded" without matches. The exceed-max action is
            // used, or the first default action.
            Logger.Log("Executing HandleMaxAnswersExceedSync. " + text);
            context.UserPollState.CurrentUserResponse.State = "MaxAnswersExceeded";
            context.UserPollState.CurrentUserResponse.AnswerText = text;
            context.UserPollState.CurrentUserResponse.Language = context?.UserPollState?.Language;
            return lq.ExceedMaxActions?.FirstOrDefault() ?? lq.DefaultActions?.FirstOrDefault();
        }

        protected virtual NextAction HandleMultiMatchedSync(QuavivioSurveyContext context, string text, QuestionModel currentQuestion, LanguageQuestionModel lq)
        {
            // Marks the response "Multimatched" and returns the multi-match action or the default.
            // Unlike the other handlers, it leaves the response's Language as it was.
            Logger.Log("Executing HandleMultiMatchedSync. " + text);
            context.UserPollState.CurrentUserResponse.State = "Multimatched";
            context.UserPollState.CurrentUserResponse.AnswerText = text;
            return lq.MultiMatchActions?.FirstOrDefault() ?? lq.DefaultActions?.FirstOrDefault();
        }

        protected virtual NextAction HandleUnmatchedSync(QuavivioSurveyContext context, string text, QuestionModel currentQuestion, LanguageQuestionModel lq)
        {
            // Unmatched answers have only the default action, so a language question without
            // defaults yields null.
            Logger.Log("Executing HandleUnmatchedSync. " + text);
            context.UserPollState.CurrentUserResponse.State = "Unmatched";
            context.UserPollState.CurrentUserResponse.AnswerText = text;
            context.UserPollState.CurrentUserResponse.Language = context?.UserPollState?.Language;
            return lq.DefaultActions?.FirstOrDefault();
        }

        // all the sync methods may submit multiple answers at a time if MultiChoice. If method is async the the extra answers will be discounted because they assume whole answer string is a valid answer
        // each MatchedPath has a value property. this is used to determine if the response is Single MultiChoice and should pass through only Paths that match value == text.
        protected virtual List<MatchedPathResult> GetMatchedQuestionPaths(QuestionModel currentQuestion, LanguageQuestionModel lq, QuavivioSurveyContext context, InboundQuaviVioMessage message, List<RuleModel> questionPaths)
        {
            // Matches the answer text against each path and returns one result per path, or one
            // per value in multi-match mode. Each result carries its Value, Prioriy (the numeric
            // AnswerType) and Index (the value's position in the text, used for ordering). How the
            // text is split depends on question type and form type.
            var messageText = message.Text;

            // special case: if maxdiff or conjoint question type, there's no guessing the answer from the text, so just return the top Path
            if (!String.IsNullOrEmpty(messageText))
            {
                // Maxdiff and conjoint answers are opaque, so non-empty text returns a single
                // result with the top path, the whole text as value and Prioriy 3.
                if (currentQuestion.QuestionType == "Maxdiff" || currentQuestion.QuestionType == "Conjoint")
                {
                    return new List<MatchedPathResult>()
                    {
                        new MatchedPathResult() { Value = messageText, Path = questionPaths.FirstOrDefault(), Prioriy = 3 }
                    };
                }
            }
            
            var pathOrder = 0;
            var matchedPathResults = new List<MatchedPathResult>();
            // Multi-match types keep every path that matches and add one result per value. Other
            // types stop at the first qualifying match.
            var handlingMultimatch = ShouldHandleMultiMatch(currentQuestion);



            // reorder question paths to previous order
            if (context.UserPollState.CurrentUserResponse != null && context.UserPollState.CurrentUserResponse.Metadata != null && context.UserPollState.CurrentUserResponse.Metadata.ContainsKey("Answers") && currentQuestion.IsRandomizable)
            {
                // For randomized questions with stored "Answers", paths are reordered to the order
                // the user saw, and paths not shown are pushed to the end and cut. For example,
                // Answers [C, A], paths A, B, C and RandomCategoryCount 2 give A=2, C=1, B=1000,
                // sorted C, A, B, then trimmed to C, A. Invalid JSON here throws to ProcessAnswer.
                var json = context.UserPollState.CurrentUserResponse.Metadata["Answers"];
                var answers = JsonConvert.DeserializeObject<IEnumerable<Answer>>(json).ToList();
                foreach (var qp in questionPaths)
                {
                    // Declared inside the loop, so each unseen path gets 1000. The stable OrderBy
                    // keeps unseen paths in their existing relative order.
                    var recordOrdernumber = 1000; // used to to store temporary index new answers

                    var index = answers.FindIndex(x => x.Category == qp.Category);
                    if (index > -1)
                    {
                        // Order is written on the RuleModel objects themselves, as a 1-based
                        // position in the stored answer list.
                        qp.Order = index + 1;
                    }
                    else
                    {
                        if (currentQuestion.IsRandomizable && currentQuestion.RandomCategoryCount > 0)
                        {
                            if (questionPaths.Count > currentQuestion.RandomCategoryCount)
                            {
                                qp.Order = recordOrdernumber; // add records to the end of the matchable recordset
                                recordOrdernumber++;
                            }
                        }
                    }
                }
                questionPaths = questionPaths.OrderBy(x => x.Order).ToList();
                
                if (currentQuestion.IsRandomizable && currentQuestion.RandomCategoryCount > 0)
                {
                    if (questionPaths.Count > currentQuestion.RandomCategoryCount)
                    {
                        questionPaths = questionPaths.Take(currentQuestion.RandomCategoryCount).ToList();
                    }
                }
            }


            // Any-string rules get an Order after all other rules when both kinds are present, so
            // specific rules are considered ahead of the catch-all.
            MoveAnyStringRuleTypeToTheEnd(questionPaths);

            foreach (var path in questionPaths)
            {
                // pathOrder is the 1-based position in the sequence walked here. GetMatchedPath
                // uses it as the option number for dynamic or randomized options on text channels.
                pathOrder++;
                List<string> matchedValues = new List<string>();
                RuleModel matchedQuestion = null;

                if (currentQuestion.FormType == "TextList")
                {
                    // TextList answers are "category:value" pairs separated by '|'.
                    // canMatchAnswerString is false when the extracted value is itself a path
                    // category, so an any-string rule can't capture it. For example, with
                    // categories A and B, a value of "B" blocks any-string matching.
                    var pathValue = GetAnswerCategoryValue(messageText, path.Category);
                    bool canMatchAnswerString = !questionPaths.Any(x => pathValue?.Split('|', ':').Any(y => y == x.Category) == true);
                    var matchedPath = GetMatchedPath(context, pathValue, path, lq.Language, matchedValues, currentQuestion, pathOrder, questionPaths.Count, canMatchAnswerString);

                    if (currentQuestion.QuestionType == "OpenEnded")
                    {
                        // Open-ended text lists accept whatever the rule accepts for that entry.
                        if (matchedPath.SatisfiesRule)
                        {
                            matchedValues = matchedPath.MatchedValues;
                            matchedQuestion = path;
                        }
                    }
                    else
                    {
                        // A non-empty entry is checked against the rule first. A numeric entry
                        // that fails the rule is kept as-is for numeric sum questions.
                        if (pathValue is string dispatch && !String.IsNullOrEmpty(dispatch))
                        {
                            if (matchedPath.SatisfiesRule)
                            {
                                matchedValues = matchedPath.MatchedValues;
                                matchedQuestion = path;
                            }
                            //NumericChooseAllThatApply with MinSum and MaxSum metadata
                            else if(decimal.TryParse(dispatch, out decimal number))
                            {
                                // A numeric entry is accepted when MinSUM and MaxSUM both parse
                                // and MaxSUM is positive. GetMatchedAction checks the range of the
                                // sum later.
                                if (currentQuestion.Metadata != null)
                                {
                                    if (currentQuestion.Metadata.ContainsKey("MinSUM") && currentQuestion.Metadata.ContainsKey("MaxSUM"))
                                    {
                                        var minSum = 0;
                                        var maxSum = 0;
                                        //If number is a possible answer value, set path so it is included in the results
                                        if (int.TryParse(currentQuestion.Metadata["MinSUM"], out minSum) && int.TryParse(currentQuestion.Metadata["MaxSUM"], out maxSum) && maxSum > 0)
                                        {
                                            matchedQuestion = path;
                                            matchedValues = new List<string> { dispatch };
                                        }
                                    }
                                }
                            }
                        }
                        else if(path.Triggers?.Any(t => t == pathValue) == true)
                        {
                            // Reached when the entry is empty, so a path with an empty-string
                            // trigger counts as matched even without an entry.
                            matchedValues = matchedPath.MatchedValues;
                            matchedQuestion = path;
                        }
                    }
                }
                else if (currentQuestion.QuestionType == "DragAndDrop")
                {
                    // Every drag-and-drop path with a placed value becomes a result. Paths with
                    // nothing placed are skipped with continue.
                    matchedQuestion = path;
                    string answercategoryvalue = GetAnswerCategoryValue(messageText, path.Category);
                    if (String.IsNullOrEmpty(answercategoryvalue))
                        continue;
                    matchedValues = new List<string> { answercategoryvalue };
                }
                else if (currentQuestion.QuestionType == "MatrixTable")
                {
                    if (currentQuestion.FormType == "RadioList")
                    {
                        // Radio-list matrices need an answer for every row. One row without a
                        // value aborts with an empty list, which GetMatchedAction treats as
                        // unmatched.
                        var answercategoryvalues = GetAnswerCategoryValues(messageText, path);
                        if (answercategoryvalues != null && answercategoryvalues.Any())
                        {
                            matchedValues = answercategoryvalues.ToList();
                            matchedQuestion = path;
                        }
                        else
                        {
                            return new List<MatchedPathResult>();
                        }
                    }
                    
                    else if (currentQuestion.FormType == "Checklist")
                    {
                        // Checklist and text-box matrices skip rows with no values rather than
                        // failing the whole answer.
                        var answercategoryvalue = GetAnswerCategoryValues(messageText, path);
                        if (answercategoryvalue != null && answercategoryvalue.Any())
                        {
                            matchedValues = answercategoryvalue.ToList();
                            matchedQuestion = path;
                        }
                    }
                    else if (currentQuestion.FormType == "TextBox")
                    {
                        var answercategoryvalue = GetAnswerCategoryValues(messageText, path);
                        if (answercategoryvalue != null && answercategoryvalue.Any())
                        {
                            matchedValues = answercategoryvalue.ToList();
                            matchedQuestion = path;
                        }
                    }
                }
                else if (currentQuestion.QuestionType == "FollowUpRating")
                {
                    // Follow-up ratings take the chosen category from the second '|' part, for
                    // example "Rating:4|Choice:Fast" gives "Fast" for category Fast.
                    var answercategoryvalue = GetAnswerCategoryValue(currentQuestion.QuestionType, messageText, path.Category);
                    if (!string.IsNullOrEmpty(answercategoryvalue))
                    {
                        matchedQuestion = path;
                        matchedValues = new List<string>() { answercategoryvalue };
                    }
                }
                else
                {
                    if (currentQuestion.QuestionType == "MobileNumberReferral" || currentQuestion.QuestionType == "MobileNumberIncentive")
                    {
                        // A mobile number answer containing '|' matches no path, so these question
                        // types can't be answered as a group.
                        if (!string.IsNullOrEmpty(messageText) && messageText.Contains("|"))
                        {
                            // don't set up as a group answer
                            matchedValues = new List<string>();
                            continue;
                        }
                    }

                    // Ranking answers of the form "category:rank" take every rank given for this
                    // path's category.
                    if (currentQuestion.QuestionType == "NumericChooseAllThatApply" && currentQuestion.FormType == "Ranking" && !string.IsNullOrEmpty(messageText) && messageText.Contains(":"))
                    {
                        var answercategoryvalue = GetAnswerCategoryValues(messageText, path);
                        if (answercategoryvalue != null && answercategoryvalue.Any())
                        {
                            matchedValues = answercategoryvalue.ToList();
                            matchedQuestion = path;
                        }
                    }
                    else
                    {
                        //question->Paths may contain triggers that match for answers even though text does not contain them
                        //If a match is made for path that contains Triggers, the triggers are returned in MatchedPath.MatchedValues
                        bool canMatchAnswerString = !questionPaths.Any(x => messageText?.Split('|', ':').Any(y => y == x.Category) == true);
                        // canMatchAnswerString blocks the any-string rule when the text, split on
                        // '|' or ':', contains any path category, so a selected option isn't also
                        // captured as free text.
                        var matchedPath = GetMatchedPath(context, messageText, path, lq.Language, matchedValues, currentQuestion, pathOrder, questionPaths.Count, canMatchAnswerString);

                        if (matchedPath.SatisfiesRule)
                        {
                            matchedValues = matchedPath.MatchedValues;
                            if (currentQuestion.QuestionType == "OpenEndedChooseAllThatApply")
                            {
                                // Removing matched values leaves only free text for later paths.
                                // For example, with categories A and an any-string path after it,
                                // "A|my words" becomes "my words" once A matches, and the
                                // any-string rule then records that.
                                messageText = RemoveMatchedValuesFromAnswer(messageText, matchedValues);
                            }
                            matchedQuestion = path;
                        }
                    }
                }

                if (matchedQuestion != null)
                {
                    if (!handlingMultimatch)
                    {
                        // only first match is sufficient
                        var mv = matchedValues.FirstOrDefault();
                        // Index is the position of the value in the original text, for example 4
                        // for "blue" in "red|blue". It is 500 when the text is empty, the category
                        // is "open" or there is no value, which sorts such results last.
                        matchedPathResults.Add(new MatchedPathResult { Path = matchedQuestion, Value = mv, Prioriy = (int)matchedQuestion.AnswerType, Values = matchedValues, Index = string.IsNullOrEmpty(message.Text) || matchedQuestion.Category.ToLower() == "open" || mv == null ? 500 : message.Text.IndexOf(mv, StringComparison.OrdinalIgnoreCase), IsOpen = matchedQuestion.Discriminator == ERuleType.AnyStringRule });
                        // MultiChoice keeps scanning when the match isn't the whole text, and
                        // TextList open-ended and drag-and-drop need every entry. Any other
                        // single-match type stops at the first match.
                        if (currentQuestion.QuestionType == "MultiChoice" && matchedValues.FirstOrDefault() != messageText)
                        {
                            Logger.Log("Will continue because message does not match answer pathid {0} ,UserResponse{1},MatchedValue{2}", LogSeverity.Critical, matchedQuestion.Id, context.UserPollState.CurrentUserResponse.Id, matchedValues.FirstOrDefault());
                        }
                        else if(currentQuestion.FormType == "TextList" && currentQuestion.QuestionType == "OpenEnded")
                        {
                            Logger.Log("Will continue because we need answers for all message texts in TextList", LogSeverity.Critical, matchedQuestion.Id, context.UserPollState.CurrentUserResponse.Id, matchedValues.FirstOrDefault());
                        }
                        else if (currentQuestion.QuestionType == "DragAndDrop")
                        {
                            Logger.Log("Will continue because we need answers for all message texts in DragAndDrop", LogSeverity.Critical, matchedQuestion.Id, context.UserPollState.CurrentUserResponse.Id, matchedValues.FirstOrDefault());
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        // Multi-match types add one result per matched value, all sharing the same
                        // path.
                        foreach (var mv in matchedValues)
                        {
                            matchedPathResults.Add(new MatchedPathResult { Path = matchedQuestion, Value = mv, Prioriy = (int)matchedQuestion.AnswerType, Index = string.IsNullOrEmpty(message.Text) || matchedQuestion.Category.ToLower() == "open" || mv == null ? 500 : message.Text.IndexOf(mv, StringComparison.OrdinalIgnoreCase), IsOpen = matchedQuestion.Discriminator == ERuleType.AnyStringRule });
                        }
                    }
                }

                // Checked on every pass. Several MultiChoice results collapse to the one whose
                // value equals the whole text, or to the first, unless IsSMSOrWhatsApp is true and
                // multi-match actions exist to ask the user.
                if (currentQuestion.QuestionType == "MultiChoice" && matchedPathResults.Count > 1)
                {
                    // For SMS and WhatsApp let MultiMatchActions handle multiple matches
                    if (lq.MultiMatchActions != null && lq.MultiMatchActions.Any() && context.IsSMSOrWhatsApp())
                    {
                        Logger.Log("Continuing to allow MultiMatchActions handle it");
                    }
                    else
                    {
                        var openChoice = matchedPathResults.FirstOrDefault(x => x.Value == messageText) ?? matchedPathResults.First();

                        //Reset matchedPathResults
                        matchedPathResults = new List<MatchedPathResult> { openChoice };
                    }
                }
            }

            return matchedPathResults;
        }

        private void PrepHouseHoldData(QuavivioSurveyContext context)
        {
            // Builds household data from active responses in household-enabled groups. Each
            // mobile-number-referral response without a Household dictionary gets one holding
            // "HHMobileNumber" and every DemographicField answer from the same loop. For example,
            // a referral answered "12345" in loop L1, alongside an Age response "30" in L1, gets
            // {HHMobileNumber: 12345, Age: 30}.
            var houseHoldResponses = context?.UserPollState?.ActiveResponses?.Where(r => r?.IsHHIdEnabled == true).ToList();
            if (houseHoldResponses is null || !houseHoldResponses.Any())
            {
                return;
            }

            var mobileNumberReferralResponses = houseHoldResponses.Where(r => r?.QuestionType == "MobileNumberReferral");
            // The Household null check builds each dictionary once, so later answers in the loop
            // don't update an already built household.
            foreach (var hhNumRes in mobileNumberReferralResponses.Where(hr => hr != null && hr?.Household == null))
            {
                hhNumRes.Household = new Dictionary<string, string>();

                var responsesForLoop = houseHoldResponses.Where(r => r?.DemographicField != null && r?.LoopId == hhNumRes.LoopId);
                hhNumRes.Household["HHMobileNumber"] = hhNumRes.AnswerText;
                foreach (var ur in responsesForLoop)
                {
                    hhNumRes.Household[ur.DemographicField] = ur.AnswerText;
                }
            }

            // ClientData gains "HasHHIdEnabled" = "True" while any referral response exists and
            // loses it otherwise. The early return above leaves the flag untouched when there are
            // no household responses.
            context.UserPollState.ClientData = context.UserPollState.ClientData ?? new Dictionary<string, object>();
            if(mobileNumberReferralResponses.Any())
            {
                context.UserPollState.ClientData["HasHHIdEnabled"] = "True";
            }
            else if(context.UserPollState.ClientData.ContainsKey("HasHHIdEnabled"))
            {
                context.UserPollState.ClientData.Remove("HasHHIdEnabled");
            }
        }

        /// <summary>
        /// Keeps two kinds of counters in EvenDistributionData: one per question name when its
        /// group is evenly distributed, and one per "Name_Category" for randomized answers, built
        /// from the current response's distinct match categories. For example, question Q5 matching
        /// A and B raises Q5_A and Q5_B. A missing key starts at 0, and ProcessPrevious passes -1
        /// to undo.
        /// </summary>
        private void IncrementEvenDistribution(QuavivioSurveyContext context, QuestionModel currentQuestion, int increment=1)
        {
            //Update Even Distribution data for question group
            if(currentQuestion != null)
            {
                if (currentQuestion.QuestionGroup?.IsEvenDistribution == true)
                {
                    var qvKey = currentQuestion.Name;
                    context.EvenDistributionData.TryGetValue(qvKey, out int value);
                    context.EvenDistributionData[qvKey] = (value + increment);
                }
            }

            //Update for randomized answers
            if (currentQuestion?.IsRandomizable == true && currentQuestion?.RandomCategoryCount > 0)
            {
                var categories = context?.UserPollState?.CurrentUserResponse?.Matches?.DistinctBy(m => m?.Category);
                if (categories is null || !categories.Any())
                {
                    return;
                }

                foreach (var c in categories)
                {
                    if (c is object)
                    {
                        var qvKey = string.Join("_", new[] { currentQuestion.Name, c?.Category ?? "" });
                        context.EvenDistributionData.TryGetValue(qvKey, out int value);
                        context.EvenDistributionData[qvKey] = (value + increment);
                    }
                }
            }
            
        }

        /// <summary>
        /// Adds the path count to the Order of each any-string rule, but only when both rule kinds
        /// are present. For example, 4 paths with the catch-all at Order 2 give it Order 6, after
        /// the others' original orders.
        /// </summary>
        private void MoveAnyStringRuleTypeToTheEnd(List<RuleModel> questionPaths)
        {
            // give any_stringMatch rules an order after all the other rules
            if (questionPaths.Any(q => q.Discriminator != ERuleType.AnyStringRule) && questionPaths.Any(q => q.Discriminator == ERuleType.AnyStringRule))
            {
                foreach (var q in questionPaths)
                {
                    if (q.Discriminator == ERuleType.AnyStringRule)
                    {
                        q.Order = (questionPaths.Count() + q.Order);
                    }
                }
                questionPaths = questionPaths.OrderBy(x => x.Order).ToList();
            }
        }

        /// <summary>
        /// Removes '|' tokens that exactly equal a matched value and rejoins the rest. For example,
        /// "A|B|note" with [A] matched gives "B|note".
        /// </summary>
        protected string RemoveMatchedValuesFromAnswer(string text, List<string> matchedValues)
        {
            var answers = text.Split('|').ToList();
            answers.RemoveAll(x => matchedValues.Contains(x));
            return string.Join("|", answers);
        }

        protected virtual bool IsMatrixQuestionMatched(string text, Dictionary<string, string> metadata, List<RuleModel> currentQuestionPaths)
        {
            // -1 means the limit is unset. Values in metadata are read with int.Parse, so a
            // non-numeric entry throws.
            int responsesPerColumn = -1;
            int maxResponsesPerColumn = -1;
            int minResponsesPerColumn = -1;
            int responsesPerRow = -1;
            int minResponsesPerRow = -1;
            int maxResponsesPerRow = -1;

            if (metadata is IDictionary<string, string> dic)
            {
                if (dic.ContainsKey("ResponsesPerColumn"))
                {
                    responsesPerColumn = int.Parse(dic["ResponsesPerColumn"]);
                }
                if (dic.ContainsKey("MinResponsesPerColumn"))
                {
                    minResponsesPerColumn = int.Parse(dic["MinResponsesPerColumn"]);
                }
                if (dic.ContainsKey("MaxResponsesPerColumn"))
                {
                    maxResponsesPerColumn = int.Parse(dic["MaxResponsesPerColumn"]);
                }

                if (dic.ContainsKey("ResponsesPerRow"))
                {
                    responsesPerRow = int.Parse(dic["ResponsesPerRow"]);
                }
                if (dic.ContainsKey("MinResponsesPerRow"))
                {
                    minResponsesPerRow = int.Parse(dic["MinResponsesPerRow"]);
                }
                if (dic.ContainsKey("MaxResponsesPerRow"))
                {
                    maxResponsesPerRow = int.Parse(dic["MaxResponsesPerRow"]);
                }
            }

            bool matches = true;
            // The answer is "row:column" cells joined by '|', with '#' also accepted as the
            // separator, and counts are taken per row and per column name.
            var rowCounts = GetRowResponseCounts(text);
            var columnCounts = GetColumnResponseCounts(text);

            var rows = currentQuestionPaths.Select(r => r.Category).Where(n => !String.IsNullOrEmpty(n)).ToArray();
            // Column names come from the first path's RuleColumns, and row names from the paths'
            // categories.
            var columns = currentQuestionPaths.Any() && currentQuestionPaths[0].RuleColumns.Any() ? currentQuestionPaths[0].RuleColumns.Select(c => c.Column).Where(n => !String.IsNullOrEmpty(n)) : new string[] { };

            // Checks for ResponsesPerColumn
            if (matches && responsesPerColumn > 0)
            {
                // An exact per-column count needs every counted column to equal it, and every
                // configured column to appear, because a missing column means zero responses.
                if (columnCounts.Any(c => c.Value != responsesPerColumn))
                {
                    matches = false;
                }
                else if (columns.Any(c => !columnCounts.ContainsKey(c)))
                {
                    // There are some zero responses
                    matches = false;
                }
            }

            // Checks for MinResponsesPerColumn
            if (matches && minResponsesPerColumn > 0)
            {
                // A minimum fails on a low count and also on any configured column with no
                // response.
                if (columnCounts.Any(c => c.Value < minResponsesPerColumn))
                {
                    matches = false;
                }
                else if (columns.Any(c => !columnCounts.ContainsKey(c)))
                {
                    // There are some zero responses
                    matches = false;
                }
            }

            // Checks for MaxResponsesPerColumn
            if (matches && maxResponsesPerColumn > 0)
            {
                // A maximum checks only the columns present, since an absent column has zero
                // responses.
                if (columnCounts.Any(c => c.Value > maxResponsesPerColumn))
                {
                    matches = false;
                }
            }
            // Checks for ResponsesPerRow/MinResponsesPerRow/MaxResponsesPerRow
            if (matches && responsesPerRow > 0)
            {
                // Row checks mirror the column checks. For example, ResponsesPerRow 1 with rows A
                // and B accepts "A:x|B:y" but rejects "A:x|A:y", where A has 2 and B has none.
                if (rowCounts.Any(c => c.Value != responsesPerRow))
                {
                    matches = false;
                }
                else if (rows.Any(c => !rowCounts.ContainsKey(c)))
                {
                    // There are some zero responses
                    matches = false;
                }
            }

            if (matches && minResponsesPerRow > 0)
            {
                if (rowCounts.Any(c => c.Value < minResponsesPerRow))
                {
                    matches = false;
                }
                else if (rows.Any(c => !rowCounts.ContainsKey(c)))
                {
                    // There are some zero responses
                    matches = false;
                }
            }

            if (matches && maxResponsesPerRow > 0)
            {
                if (rowCounts.Any(c => c.Value > maxResponsesPerRow))
                {
                    matches = false;
                }
            }
            return matches;
        }

        private Dictionary<string, int> GetColumnResponseCounts(string text)
        {
            var colCounts = new Dictionary<string, int>();

            var optionTexts = text.Split('|');
            foreach (var optionText in optionTexts)
            {
                // The column is the second token after splitting on ':' or '#'. A cell without a
                // separator is not counted.
                var colName = optionText.Split(':', '#').ElementAtOrDefault(1);
                if (colName != null)
                {
                    if (!colCounts.ContainsKey(colName))
                    {
                        colCounts.Add(colName, 1);
                    }
                    else
                    {
                        colCounts[colName] += 1;
                    }
                }
            }

            return colCounts;
        }

        private Dictionary<string, int> GetRowResponseCounts(string text)
        {
            var rowCounts = new Dictionary<string, int>();

            var optionTexts = text.Split('|');
            foreach (var optionText in optionTexts)
            {
                // Split always yields at least one token, so every cell counts toward a row. An
                // empty text gives one row named "" with count 1.
                var rowName = optionText.Split(':', '#').ElementAtOrDefault(0);
                if (rowName != null)
                {
                    if (!rowCounts.ContainsKey(rowName))
                    {
                        rowCounts.Add(rowName, 1);
                    }
                    else
                    {
                        rowCounts[rowName] += 1;
                    }
                }
            }

            return rowCounts;
        }

        private string GetAnswerCategoryValue(string message, string category)
        {
            // Returns the value of the first '|' entry containing "category:", taking the text
            // after the first colon up to the next one. For example, "Q1:4|Q2:5" with category Q2
            // gives "5". The result is an empty string when nothing matches.
            var answerCategoryValue = string.Empty;
            if (message.Contains(category) && message.Contains(":"))
            {
                var arr = message.Split('|');
                foreach (var ans in arr)
                {
                    if (ans.Contains(category + ":"))
                    {
                        var vals = ans.Split(':');
                        if (vals.Count() > 1)
                        {
                            answerCategoryValue = vals[1];
                        }

                        break;
                    }
                }
            }

            return answerCategoryValue;
        }

        private string IsSurveyExpired(QuavivioSurveyContext context)
        {
            // Only end-user app contexts expire. An ExpireDate of null or DateTime.MinValue counts
            // as no expiry.
            if (context == null || !context.IsEndUserApp()) return null;

            if (context.UserPollState != null && context.UserPollState.ExpireDate != null && context.UserPollState.ExpireDate != DateTime.MinValue && context.UserPollState.ExpireDate < DateTime.UtcNow)
            {
                string endMessage = $"You're out of time. The survey you're taking has expired.";
                var endMessageCategory = context.Poll?.PollMessages?.FirstOrDefault(x => x.PollMessageEvent == PollMessageEvent.OutsideTimeWindow);
                if (endMessageCategory != null)
                {
                    // A poll message for the OutsideTimeWindow event replaces the built-in closing
                    // text.
                    endMessage = context.Poll?.PollMessages?.First(x => x.PollMessageEvent == PollMessageEvent.OutsideTimeWindow).MessageText;
                }
                return endMessage;
            }
            return null;
        }
        private string GetAnswerCategoryValue(string questionType, string message, string category)
        {
            var answerCategoryValue = string.Empty;
            if (questionType == "FollowUpRating")
            {
                if (message.Contains("Choice") && message.Contains(category))
                {
                    var array = message.Split('|');
                    if (array.Length > 1)
                    {
                        // The answer format is "ChoiceType:Choice", with the chosen category in
                        // the second '|' part.
                        var choice = array[1]; // get 2nd part of answer in format: ChoiceType:Choice
                        if (choice.Contains("Choice:" + category))
                        {
                            answerCategoryValue = choice.Split(':')[1];
                        }
                    }
                }
            }

            return answerCategoryValue;
        }

        private IEnumerable<string> GetAnswerCategoryValues(string message, RuleModel path)
        {
            var category = path.Category;
            var answerCategoryValues = new List<string>();

            // Collects every value whose first token equals the category, ignoring case. For
            // example, "A:1|A:3|B:2" with category a gives ["1", "3"].
            if (message.Contains(category) && message.Contains(":"))
            {
                var values = message.Split('|');
                foreach (var value in values)
                {
                    if (value.Contains(category, StringComparison.OrdinalIgnoreCase))
                    {
                        var vals = value.Split(':');
                        if (vals.Count() > 1 && vals[0].Equals(category, StringComparison.OrdinalIgnoreCase))
                        {
                            answerCategoryValues.Add(vals[1]);
                        }
                    }
                }
            }
            return answerCategoryValues;
        }

        protected class MatchedPath
        {
            /// <summary>
            /// Match satisfy the rule ?
            /// </summary>
            public bool SatisfiesRule { get; set; }
            /// <summary>
            /// the matched text
            /// </summary>
            public List<string> MatchedValues { get; set; }
        }

        protected class MatchedPathResult
        {
            public RuleModel Path { get; set; }
            public string Value { get; set; }
            public List<string> Values { get; set; }
            /// <summary>
            /// The numeric value of the path's AnswerType. GetMatchedAction sorts by it to find the
            /// deciding result for choose-all questions.
            /// </summary>
            public int Prioriy { get; set; }
            /// <summary>
            /// Position of the value in the typed text, or 500 when no position applies. Results
            /// are recorded in this order.
            /// </summary>
            public int Index { get; set; }
            public bool IsOpen { get; set; }
        }

        private MatchedPath GetMatchedPath(QuavivioSurveyContext context, string text, RuleModel path, string language, List<string> matchedValues, QuestionModel currentQuestion, int pathOrder, int pathCount, bool canMatchAnswerString = true)
        {
            // Tests one path against the text with the rule that its Discriminator selects. The
            // result says whether the rule is satisfied and which values matched, with duplicates
            // and empty values removed.
            var matchedPath = new MatchedPath { SatisfiesRule = false, MatchedValues = new List<string>() };

            // find the options that match order (if we can't find it use 0 as the number).
            // these were randomised so first answer option is not odd
            var order = 0;

            // Evaluates as (app or web and not ExternalSurvey) or any type containing "Numeric".
            // Only then may path triggers match.
            bool canUseResponseIndexesAsStrings = (IsAppOrWeb(context) && currentQuestion.QuestionType != "ExternalSurvey" || currentQuestion.QuestionType?.Contains("Numeric") == true);

            // The option number for a path is its 1-based position in the stored randomized order.
            // For example, with [C, A, B], path A is option 2, so "2" matches A. Without that
            // order, dynamic or text-channel randomized questions use pathOrder, and 0 disables
            // number matching.
            if (context.UserPollState?.CurrentUserResponse?.RandomizedAnswerCategories?.Any() == true)
            {
                var answerIndex = context.UserPollState.CurrentUserResponse.RandomizedAnswerCategories.IndexOf(path.Category);
                if (answerIndex > -1)
                {
                    order = answerIndex + 1;
                }
            }
            else
            {
                if (currentQuestion.IsDynamicAnswers || (!IsAppOrWeb(context) && currentQuestion.IsRandomizable))
                {
                    order = pathOrder;
                }
            }

            // A null category is written back as "" on the path object itself.
            path.Category = path.Category ?? "";
            switch (path.Discriminator)
            {
                case ERuleType.ContainsRule: // categoryId
                    {
                        Logger.Log($"Text:{text}, Category:{path.Category}");
                        // Tries, in turn: the whole text equals the category (case-insensitive),
                        // the text equals the option number, or one token equals the category.
                        // Tokens come from ':' for Ranking text without '|', from '|' otherwise,
                        // and from ':' levels for Cascading forms.
                        if (path.Category?.ToLower() == text.ToLower())
                        {
                            matchedPath.SatisfiesRule = true;
                            matchedPath.MatchedValues.Add(path.Category);
                        }
                        else if (order > 0 && order.ToString() == text)
                        {
                            matchedPath.SatisfiesRule = true;
                            matchedPath.MatchedValues.Add(order.ToString());
                        }
                        else
                        {
                            string[] texts = new string[] { };
                            if (text.Contains(':'))
                                if (currentQuestion.FormType == "Ranking")
                                    if (!text.Contains('|'))
                                        texts = text.Split(':');

                            if (text.Contains('|')) //Texts are all about random choice positions, i want to match pattern variable number|category
                                texts = text.Split('|');

                            if (texts != null && texts.Any())
                            {
                                foreach (var t in texts)
                                {
                                    Logger.Log($"TextCompo:{t}, Category:{path.Category}");
                                    if (t.ToLower() == path.Category?.ToLower())
                                    {
                                        matchedPath.SatisfiesRule = true;
                                        matchedPath.MatchedValues.Add(path.Category);
                                        break;
                                    }
                                }
                            }

                            if (currentQuestion.FormType == "Cascading")
                            {
                                //text is formatted with ':' separated levels for cascading lists
                                var cascadingItems = text.Split(':');
                                if (cascadingItems != null && cascadingItems.Any())
                                {
                                    foreach (var cItem in cascadingItems)
                                    {
                                        if (cItem.ToLower() == path.Category?.ToLower())
                                        {
                                            matchedPath.SatisfiesRule = true;
                                            matchedPath.MatchedValues.Add(path.Category);
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                        //path Triggers
                        if (!matchedPath.SatisfiesRule)
                        {
                            // Each trigger that equals the text or appears inside it is added,
                            // with no break, so "yes please" matches a trigger "yes" and may match
                            // several triggers.
                            if (path.Triggers != null && path.Triggers.Any() && canUseResponseIndexesAsStrings)
                            {
                                foreach (var t in path.Triggers)
                                {
                                    if (text.ToLower() == t.ToLower())
                                    {
                                        matchedPath.SatisfiesRule = true;
                                        matchedPath.MatchedValues.Add(t);
                                    }
                                    else if (IsMatch(text.ToLower().Trim(), t.ToLower().Trim()))
                                    {
                                        matchedPath.SatisfiesRule = true;
                                        matchedPath.MatchedValues.Add(t);
                                    }
                                }
                            }
                            else if (context.IsSMSOrWhatsApp())
                            {
                                //For SMS and maybe USSD a short path category is sent as the trigger and 1,2,3 values are sent as dispatch
                                //Workaround to update Questions that had this use case
                                if (currentQuestion.IsDynamicAnswers || currentQuestion.IsRandomizable)
                                {
                                    // On IsSMSOrWhatsApp channels, dynamic or randomized questions
                                    // are answered by option number. Choose-all types accept any
                                    // text containing the number, while other types need it as a
                                    // whole word.
                                    if (currentQuestion.QuestionType == "OpenEndedChooseAllThatApply" || currentQuestion.QuestionType == "ChooseAllThatApply")
                                    {
                                        if (IsMatch(text.ToLower().Trim(), order.ToString()))
                                        {
                                            if (currentQuestion.QuestionType == "OpenEndedChooseAllThatApply")
                                            {
                                                //Open choice can be an empty string
                                                matchedPath.SatisfiesRule = true;
                                                matchedPath.MatchedValues.Add(order.ToString());
                                            }
                                            else
                                            {
                                                // Plain choose-all numbers must be distinct digits
                                                // from 1 to the path count. For example, with 4
                                                // paths "1,3" is accepted, while "1,5" and "11" are
                                                // rejected. With 10 or more paths the digit check is
                                                // skipped.
                                                var allNumbers = true;
                                                var txtMatches = Regex.Matches(text, @"[0-9]+");
                                                string numbersString = String.Empty;
                                                foreach (System.Text.RegularExpressions.Match txtMath in txtMatches)
                                                {
                                                    numbersString += txtMath.Value;
                                                }

                                                var numberSet = new HashSet<int>();
                                                if (pathCount < 10)
                                                {
                                                    foreach (var ch in numbersString)
                                                    {
                                                        var intVal = 0;
                                                        var isInt = int.TryParse(ch.ToString(), out intVal);
                                                        if (isInt)
                                                        {
                                                            if (intVal < 1 || intVal > pathCount)
                                                            {
                                                                allNumbers = false;
                                                            }
                                                            if (!numberSet.Add(intVal))
                                                            {
                                                                allNumbers = false;
                                                            }
                                                        }
                                                    }
                                                }

                                                if (allNumbers)
                                                {
                                                    matchedPath.SatisfiesRule = true;
                                                    matchedPath.MatchedValues.Add(order.ToString());
                                                }
                                            }
                                        }
                                    }
                                    else if (IsMatchStrict(text.ToLower().Trim(), order.ToString()).Success || text.ToLower().Trim() == order.ToString())
                                    {
                                        matchedPath.SatisfiesRule = true;
                                        matchedPath.MatchedValues.Add(order.ToString());
                                    }
                                }
                            }
                        }
                    }
                    break;

                case ERuleType.AnyStringRule: // any_stringMatch
                    // Free text can't be captured while the text contains a path category. With
                    // empty text the rule is still satisfied only when MinLength is explicitly 0,
                    // and the empty value is removed later, leaving no values.
                    if (canMatchAnswerString)
                    {
                        if (!String.IsNullOrEmpty(text))
                        {
                            matchedPath.SatisfiesRule = true;
                            if (currentQuestion.QuestionType == "OpenEndedChooseAllThatApply")
                            {
                                // For open choose-all answers only the last '|' part is free text.
                                text = text.Split('|').Last();
                            }
                            matchedPath.MatchedValues.Add(text);
                        }
                        else if((path.MinLength ?? 1) == 0)
                        {
                            matchedPath.SatisfiesRule = true;
                            matchedPath.MatchedValues.Add("");
                        }
                    }
                    break;

                case ERuleType.BetweenRule: // numericExpression
                    {
                        try
                        {
                            #region Values matching

                            double? response = null;

                            // Raw message ca contain temperatures and other non numerical inputs
                            var numericValues = ParseResponse(text, language);

                            if (numericValues != null && numericValues.Any())
                            {
                                var numericValuesList = numericValues as List<double> ?? numericValues.ToList();

                                if (numericValuesList.Any())
                                {
                                    foreach (var number in numericValuesList)
                                    {
                                        if (number >= path.MinimumValue && number <= path.MaximumValue)
                                        {
                                            response = number;
                                            matchedValues.Add(response.ToString());
                                        }
                                    }
                                }
                            }

                            if (response != null && response >= path.MinimumValue && response <= path.MaximumValue)
                            {
                                matchedPath.SatisfiesRule = true;
                                matchedPath.MatchedValues = matchedValues;
                            }
                            else if (path.Category.ToLower() == text.ToLower()) // when there's only one path for this path type. Sending exactly the value as text will match
                            {
                                matchedPath.SatisfiesRule = true;
                                matchedPath.MatchedValues.Add(path.Category);
                            }
                            else if (path.Triggers?.Any(t => t == response.ToString()) == true)
                            {
                                matchedPath.SatisfiesRule = true;
                                matchedPath.MatchedValues.Add(path.Category);
                            }
                            #endregion
                        }
                        catch (FormatException ex)
                        {
                            // ParseResponse throws when text that starts with a number-like match
                            // converts to nothing. The path is then unmatched, and a warning is
                            // logged.
                            Logger.Log(ex, LogSeverity.Warning);
                        }
                    }
                    break;
            }

            if (matchedPath != null && matchedPath.MatchedValues?.Any() == true)
            {
                // Duplicates and empty values are removed, so a satisfied rule can end with no
                // values.
                matchedPath.MatchedValues = matchedPath.MatchedValues.Distinct().Where(v => !string.IsNullOrEmpty(v)).ToList();
            }

            return matchedPath;
        }

        /// <returns>A collection of doubles, parsed from the raw response string</returns>
        private IEnumerable<double> ParseResponse(string rawResponse, string language)
        {
            // Walks all regex matches, removes spaces and converts each using the language's
            // culture. The FormatException arises only when the first match, at position 0, is
            // non-empty: "-" or "-x" gives "-", which converts to nothing and throws, while "abc"
            // starts with an empty match and returns an empty list. For example, "12 kg and 3.5"
            // in English gives [12, 3.5].
            double numericValue;
            var values = new List<double>();

            var match = Regex.Match(rawResponse ?? "", FloatingPointRegex);
            bool hadnumbers = match?.Success == true && !String.IsNullOrEmpty(match.Value);
            while (match?.Success == true)
            {
                var n = match.Value?.Replace(" ", "");
                if (!String.IsNullOrEmpty(n) && TryConvert(n, out numericValue, language))
                {
                    values.Add(numericValue);
                }

                match = match.NextMatch();
            }

            if (hadnumbers)
            {
                if (values == null || !values.Any())
                {
                    throw new FormatException($"Could not parse raw response: '{rawResponse}' into a valid double");
                }
            }

            if (values != null && values.Any())
            {
                Logger.Log($"Parsed raw response: '{rawResponse}' into '{string.Join(",", values)}'");
            }

            return values;
        }

        private void GetMatch(string language, System.Text.RegularExpressions.Match nextMatch, List<double> list)
        {
            // Recursively collects later matches with spaces and '-' removed. It stops at the
            // first empty or unconvertible one.
            var recursive = nextMatch.NextMatch();
            if (recursive.Value != string.Empty)
            {
                var n = recursive.Value.Replace(" ", "").Replace("-", "");
                var numericValue = 0d;
                if (TryConvert(n, out numericValue, language))
                {
                    list.Add(numericValue);
                    GetMatch(language, recursive, list);
                }
            }
        }

        /// <summary>
        /// Converts a string to an equivalent number
        /// </summary>
        private bool TryConvert(string input, out double numericValue, string lanaguge)
        {
            // The culture comes from the language code, falling back to "en" when that code can't
            // build a culture.
            var cultureInfo = GetCultureByLanguage(lanaguge);
            var match = this.TryConvertByCulture(input, cultureInfo, out numericValue);
            if (match)
            {
                return true;
            }

            numericValue = 0d;
            return false;
        }

        private bool TryConvertByCulture(string input, CultureInfo cultureInfo, out double numericValue)
        {
            // Comma-decimal cultures get '.' turned into ',' first, so "3.5" under such a culture
            // parses as 3.5.
            if (cultureInfo.NumberFormat.NumberDecimalSeparator == ",")
            {
                if (input.Contains("."))
                {
                    input = input.Replace(".", cultureInfo.NumberFormat.NumberDecimalSeparator);
                }
            }

            // Each native digit is replaced by its index, turning locale digits into ASCII before
            // parsing. Thousands separators and leading or trailing signs are accepted.
            for (var n = 0; n < cultureInfo.NumberFormat.NativeDigits.Length; n++)
            {
                input = input.Replace(cultureInfo.NumberFormat.NativeDigits[n], n.ToString());
            }

            return
                double.TryParse(input, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands | NumberStyles.AllowTrailingSign, cultureInfo, out numericValue);
        }

        private System.Globalization.CultureInfo GetCultureByLanguage(string lanaguge)
        {
            System.Globalization.CultureInfo cultureInfo = new CultureInfo("en");
            try
            {
                // A null or unknown code throws and is logged as a warning, keeping the English
                // culture.
                cultureInfo = new CultureInfo(lanaguge);
            }
            catch (Exception ex)
            {
                Logger.Log(ex, LogSeverity.Warning);
            }
            return cultureInfo;
        }

        private System.Text.RegularExpressions.Match IsMatchStrict(string rawResponse, string trigValue)
        {
            // Word-boundary match on the escaped, lower-cased value, so "option 2 please" matches
            // "2" but "12" does not.
            Regex checkResponse = new Regex("\\b" + Regex.Escape(trigValue.Trim().ToLowerInvariant()) + "\\b");
            return checkResponse.Match(rawResponse.ToLowerInvariant());
        }

        // case insensitive Contains
        private bool IsMatch(string rawResponse, string trigValue)
        {
            // Plain substring test, so the value "1" also matches "10".
            return rawResponse.ToLower().Contains(trigValue.ToLower());
        }

        protected bool ShouldHandleMultiMatch(QuestionModel question)
        {
            var result = false;

            // Only these four type names keep every matching path in GetMatchedQuestionPaths.
            if (question.QuestionType == "ChooseAllThatApply"
                || question.QuestionType == "NumericChooseAllThatApply"
                || question.QuestionType == "OpenEndedChooseAllThatApply"
                || question.QuestionType == "MatrixTable"
            )
            {
                result = true;
            }

            return result;
        }

        private bool CanAutoSkip(QuavivioSurveyContext context, OutboundQuaviVioMessage outMessage)
        {
            var question = GetQuestionModel(context, outMessage?.PollQuestionInstanceId);

            if (outMessage == null)
            {
                return false;
            }

            if (question == null)
            {
                return false;
            }

            if (question?.IsEvokeEnabled == true)
            {
                // Auto-skip needs Evoke enabled, zero answer options and a real question id.
                // Matrix types, types containing "numeric", form types containing "text", and a
                // null form type or answer list all prevent it.
                if (outMessage?.Answers?.Count() == 0 && outMessage?.PollQuestionInstanceId > 0 && !question.QuestionType.StartsWith("MatrixTable") && question.QuestionType?.Contains("numeric", StringComparison.OrdinalIgnoreCase) == false && question.FormType?.Contains("text", StringComparison.OrdinalIgnoreCase) == false)
                {
                    return true;
                }
            }

            return false;
        }

        private OutboundQuaviVioMessage CreateOutboundMessageFromMessage(QuavivioSurveyContext context, OutboundQuaviVioMessage omsg, string finalState, string endSurveyMessage)
        {
            // Sets the final poll state and builds a thank-you message addressed to the user's
            // mobile number, marked as ended with progress 100.
            context.UserPollState.State = finalState;
            context.UserPollState.ModifiedDate = DateTime.UtcNow;
            omsg.ResponseType = "ThankYouMsg";
            omsg.Culture = context.UserPollState.Language;
            omsg.Message = new QuavivioOutgoingMessage
            {
                TransactionGUID = Guid.NewGuid(),
                Text = endSurveyMessage,
                MetaData = new Dictionary<string, string> { { "UserPollStateId", context.UserPollState.Id }, { "UserId", context.User.UserGuid } },
                SourceAddress = context.UserPollState.Source,
                TargetAddress = context.User.MobileNumber,
                TransmitDate = DateTime.UtcNow,
            };
            omsg.ClientIdentifier = Guid.NewGuid();
            omsg.SubmissionDate = DateTime.UtcNow;

            omsg.Message.MetaData["End"] = true.ToString();
            omsg.Message.MetaData["Progress"] = "100";
            omsg.Message.MetaData["PollState"] = context?.UserPollState?.State;
            return omsg;
        }

        private bool CanAutoAnswer(QuavivioSurveyContext context, OutboundQuaviVioMessage outMessage)
        {
            var question = GetQuestionModel(context, outMessage?.PollQuestionInstanceId);

            if (outMessage == null)
            {
                return false;
            }

            if (question == null)
            {
                return false;
            }

            // Computed-answer questions are always auto-answered, since the value comes from the
            // formula, not the user.
            if (question.QuestionType == "ComputedAnswer")
            {
                return true;
            }

            if (question?.IsEvokeEnabled == true)
            {
                // With Evoke, exactly one remaining answer option is answered automatically, under
                // the same type and form exclusions as auto-skip.
                if (outMessage?.Answers?.Count() == 1 && outMessage?.PollQuestionInstanceId > 0 && !question.QuestionType.StartsWith("MatrixTable") && question.QuestionType?.Contains("numeric", StringComparison.OrdinalIgnoreCase) == false && question.FormType?.Contains("text", StringComparison.OrdinalIgnoreCase) == false)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Alternates between auto-skipping and auto-answering until the message is for a question
        /// the user must answer. Each auto-answer re-enters ProcessAnswer, which runs this method
        /// again on its own result. Any exception is logged, and the last message reached is
        /// returned.
        /// </summary>
        protected virtual OutboundQuaviVioMessage InterceptForAutoAnswer(QuavivioSurveyContext context, OutboundQuaviVioMessage outMessage)
        {
            try
            {
                //Process all skips first then process all auto answer questions, and repeat while the outmessage matches either criteria
                while (CanAutoSkip(context, outMessage) || CanAutoAnswer(context, outMessage))
                {
                    while (CanAutoSkip(context, outMessage))
                    {
                        var question = GetQuestionModel(context, outMessage.PollQuestionInstanceId);
                        // The language question follows the user's language, then the poll
                        // default, then the first available.
                        var languageQuestion = question.LanguageQuestions.FirstOrDefault(x => x.Language == context.UserPollState.Language)
                            ?? question.LanguageQuestions.FirstOrDefault(x => x.Language == context.Poll.DefaultLanguage)
                            ?? question.LanguageQuestions.FirstOrDefault();

                        // A skipped question still gets a fresh response with state "Skipped" and
                        // an AutoSkipped note. Its expiry is the question's ExpirationMinutes or,
                        // by default, 1440 minutes.
                        context.UserPollState.CurrentUserResponse = new ContextUserResponse
                        {
                            Id = ObneFenHelper.GenerateUserResponseID(),
                            ResponseOrder = context.UserPollState.Responses.Count,
                            QuestionGroupId = question.QuestionGroup?.Id,
                            IsHHIdEnabled = question.QuestionGroup?.IsHHIdEnabled,
                            CreatedDate = DateTime.UtcNow,
                            PollId = context.Poll.Id.ToString(),
                            UserId = context.User.UserGuid,
                            PollQuestionInstanceId = question.PollQuestionInstanceId,
                            QuestionId = question.Id, // To be deprecated
                            QuestionOrder = question.Order,
                            UserPollStateId = context.UserPollState.Id,
                            QuestionText = languageQuestion.QuestionText,
                            QuestionName = question.Name,
                            QuestionType = question.QuestionType,
                            FormType = question.FormType,
                            State = "Skipped",
                            ModifiedDate = DateTime.UtcNow,
                            UpdatedDate = DateTime.UtcNow,
                            ExpireTime = question.ExpirationMinutes > 0 ? DateTime.UtcNow.Add(TimeSpan.FromMinutes(question.ExpirationMinutes)) : DateTime.UtcNow.Add(TimeSpan.FromMinutes(1440)),
                            Metadata = new Dictionary<string, string> { { "AutoSkipped", "Evoke resulted to no answer options!!!" } },
                            Language = context.UserPollState.Language
                        };
                        // An open question loop is marked skipped along with the question.
                        if (context.UserPollState.QuestionLoop is object)
                        {
                            context.UserPollState.QuestionLoop.State = "Skipped";
                        }

                        // The action comes from the Evoke answer or the first answer, but the
                        // first question path's action overrides it when paths exist.
                        var nextAction = (languageQuestion.Answers.FirstOrDefault(x => x.Discriminator == ERuleType.Evoke) ?? languageQuestion.Answers.FirstOrDefault()).NextAction;
                        if (question.Paths is List<RuleModel> && question.Paths.Any())
                        {
                            nextAction = question.Paths.First().NextAction;
                        }

                        var result = ActionExecuter.InvokeActions(nextAction, context, question, languageQuestion, false);

                        // A null result ends the skip loop, since CanAutoSkip rejects a null
                        // message.
                        outMessage = ParseActionResult(result, false, context);                    
                    }

                    // This will handle user will not have the option to answer a question with only one Answer. Like OsType question.
                    while (CanAutoAnswer(context, outMessage))
                    {
                        // The evoked answer is preferred, otherwise the single remaining one, and
                        // its category is submitted as if the user had typed it.
                        var answer = (outMessage.Answers.FirstOrDefault(a => a.IsEvoked) ?? outMessage.Answers.First()).Category;
                        var autoAnsweredMessage = new InboundQuaviVioMessage { PollId = context.Poll.Id, PollQuestionInstanceId = outMessage.PollQuestionInstanceId, Text = answer };
                        context.UserPollState.CurrentUserResponse.Metadata = context.UserPollState.CurrentUserResponse.Metadata ?? new Dictionary<string, string>();
                        context.UserPollState.CurrentUserResponse.Metadata["AutoAnswered"] = "Evoke resulted to no answer then to only one answer option!!!";
                        outMessage = ProcessAnswer(autoAnsweredMessage, context);

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Error while doing InterceptForAutoAnswer!", ex);
            }

            return outMessage;
        }

        // Returns the current question as context.UserPollState.CurrentUserResponse.QuestionName points to
        protected QuestionModel GetCurrentQuestion(QuavivioSurveyContext context)
        {
            // Looks up by the response's PollQuestionInstanceId first, then by QuestionName. When
            // the name lookup finds a question whose id differs, the response's id is rewritten to
            // match, so later lookups by id succeed.
            var question = GetQuestionModel(context, context.UserPollState?.CurrentUserResponse?.PollQuestionInstanceId) ?? GetQuestionModel(context, context.UserPollState?.CurrentUserResponse?.QuestionName);

            if (question is object)
            {
                // maintain consistency with PollQuestionInstanceId
                if (context.UserPollState?.CurrentUserResponse != null && context.UserPollState.CurrentUserResponse.PollQuestionInstanceId != question.PollQuestionInstanceId)
                {
                    Logger.Log($"'context.UserPollState.CurrentUserResponse.PollQuestionInstanceId' does not match 'question.PollQuestionInstanceId'! PollQuestionInstanceId must have changed! Resetting 'context.UserPollState.CurrentUserResponse.PollQuestionInstanceId' => {question.PollQuestionInstanceId}");
                    context.UserPollState.CurrentUserResponse.PollQuestionInstanceId = question.PollQuestionInstanceId;
                }
            }

            return question;
        }

        protected QuestionModel GetQuestionModel(QuavivioSurveyContext context, string questionName)
        {
            // With no name match and a null name, the first question is returned only while there
            // are no active responses, which covers a survey that hasn't started.
            QuestionModel question = context.Questions?.FirstOrDefault(q => q.Name == questionName);

            if (question is null && questionName is null)
            {
                //Avoid returning first question if there are active responses which there shouldn't be cause it shouldn't call this method with null question and active responses are not zero. Used by javascript InvokeMethodNode and GetResponsiveText.
                if (!(context.UserPollState?.ActiveResponses?.Any() == true))
                {
                    question = context.Questions?.FirstOrDefault();
                }
            }

            return question;
        }

        protected QuestionModel GetQuestionModel(QuavivioSurveyContext context, long? pollQuestionInstanceId)
        {
            // Same fallback as the name lookup: a null id returns the first question only before
            // any active response exists, and an unknown non-null id returns null.
            QuestionModel question = context.Questions?.FirstOrDefault(q => q.PollQuestionInstanceId == pollQuestionInstanceId);

            if (question is null && pollQuestionInstanceId == null)
            {
                //Avoid returning first question if there are active responses which there shouldn't be cause it shouldn't call this method with null question and active responses are not zero. Used by javascript InvokeMethodNode and GetResponsiveText.
                if (!(context.UserPollState?.ActiveResponses?.Any() == true))
                {
                    question = context.Questions?.FirstOrDefault();
                }
            }
            return question;
        }

        // get the pertinent language question
        protected LanguageQuestionModel GetLanguageQuestion(QuavivioSurveyContext context, long? pollQuestionInstanceId)
        {
            // Tries the user's exact language, then the same base language (for example "fr-CA"
            // for "fr-FR"), then the poll default exactly and by base, then the first language. It
            // returns null when the question isn't found.
            var question = GetQuestionModel(context, pollQuestionInstanceId);
            var languageQuestion = question?.LanguageQuestions?.FirstOrDefault(x => x.Language == context.UserPollState.Language)
                ?? question?.LanguageQuestions?.FirstOrDefault(x => x.Language?.Split('-')[0] == context.UserPollState.Language?.Split('-')[0])
                ?? question?.LanguageQuestions?.FirstOrDefault(x => x.Language == context.Poll.DefaultLanguage)
                ?? question?.LanguageQuestions?.FirstOrDefault(x => x.Language?.Split('-')[0] == context.Poll.DefaultLanguage?.Split('-')[0])
                ?? question?.LanguageQuestions?.FirstOrDefault();
            return languageQuestion;
        }
    }
}
