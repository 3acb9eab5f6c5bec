/*
 * Dispatches survey actions to a handler for each action type and builds the outbound message that
 * asks a question. InvokeActions runs an optional pre-check (skipped on resume), then runs the
 * last demographic-update action before the remaining actions, each through ExecuteAction.
 * CreateOutMessage resolves the language version of a question, its text, answers and metadata,
 * and on resume swaps Maxdiff or Conjoint answers for the next open answer set. Both paths read
 * and change context.UserPollState: state, responses, aborted action, loops and the current answer
 * set. BuildQuestionText and BuildDemographicQuestionText fill placeholder tokens in question
 * text.
 */
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Quavivio.ObneFen.Common.Results;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Match = System.Text.RegularExpressions.Match;

namespace GarmeRia.Quavivio.ObneFen.Impl
{
    public partial class QuavivioProcessorActionExecuter : IQuavivioProcessorActionExecuter
    {
        private const string Deleted_State = "Deleted";
        private const string Answered_State = "Answered";
        /// <summary>
        /// Used by ExecuteAction for any action type none of its branches matches. When null,
        /// ExecuteAction returns null for such actions.
        /// </summary>
        public Func<NextAction, QuavivioSurveyContext, QuestionModel, LanguageQuestionModel, IActionExecuterResult> ExecuteUnknownActionFunc { get; set; }

        public Func<NextAction, QuavivioSurveyContext, QuestionModel, LanguageQuestionModel, IActionExecuterResult> ExecuteInitiateUserRandomPollActionFunc { get; set; }

        public Func<QuavivioSurveyContext, QuestionModel, LanguageQuestionModel, BeforeQuestionActionResult> BeforeQuestionActionFunction { get; set; }
        public IPathProcessor PathProcessor { get; set; }
        public IProcessorLogger Logger { get; set; }
        public IQuaviVioJavascriptInterpreter ScriptInterpreter { get; set; }
        public Random Rand { get; set; }
        /// <summary>
        /// Replaceable hook, defaulting to LoadDistributionData.
        /// </summary>
        public Func<QuavivioSurveyContext, Dictionary<string, int>> LoadDistributionDataFunc { get; set; } = LoadDistributionData;
        /// <summary>
        /// Called by InvokeActions before any action runs, unless it is resuming. A result with
        /// AbortExecution set stops every action in that call.
        /// </summary>
        public Func<NextAction, QuavivioSurveyContext, QuestionModel, LanguageQuestionModel, AbortActionResult> BeforeActionExecutionFunction { get; set; } = BeforeActionExecution;

        /// <summary>
        /// Wires the default handlers: ExecuteUnknownAction for unmatched types and
        /// BeforeQuestionAction as the before-question hook. The PathProcessor shares this logger
        /// and interpreter.
        /// </summary>
        public QuavivioProcessorActionExecuter(IProcessorLogger logger,
            IQuaviVioJavascriptInterpreter quaviVioJavascriptInterpreter)
        {
            Logger = logger;
            ExecuteUnknownActionFunc = ExecuteUnknownAction;
            BeforeQuestionActionFunction = BeforeQuestionAction;
            ScriptInterpreter = quaviVioJavascriptInterpreter;
            PathProcessor = new PathProcessor(logger, quaviVioJavascriptInterpreter);
            Rand = new Random();
        }

        /// <summary>
        /// Lets callers supply their own unknown-action handler and before-question hook in place
        /// of the defaults.
        /// </summary>
        public QuavivioProcessorActionExecuter(IProcessorLogger logger,
            Func<NextAction, QuavivioSurveyContext, QuestionModel, LanguageQuestionModel, IActionExecuterResult> executeUnknownActionFunc,
            Func<QuavivioSurveyContext, QuestionModel, LanguageQuestionModel, BeforeQuestionActionResult> beforeQuestionActionFunc,
            IQuaviVioJavascriptInterpreter quaviVioJavascriptInterpreter)
        {
            ExecuteUnknownActionFunc = executeUnknownActionFunc;
            BeforeQuestionActionFunction = beforeQuestionActionFunc;
            Logger = logger;
            ScriptInterpreter = quaviVioJavascriptInterpreter;
            PathProcessor = new PathProcessor(logger, quaviVioJavascriptInterpreter);
        }

        public IEnumerable<IActionExecuterResult> InvokeActions(NextAction action, QuavivioSurveyContext context, QuestionModel pqi,
            LanguageQuestionModel lq, bool isResume = false)
        {
            if (!isResume)
            {
                // Runs before the null check on action, so the pre-check can receive a null
                // action.
                var abortActionResult = BeforeActionExecutionFunction(action, context, pqi, lq);

                if (abortActionResult.AbortExecution)
                {
                    Logger.Log("Aborting Invoke Actions"); 
                    // Keeps a clone of the aborted action and its question on the poll state. The
                    // abort result is then the only entry returned.
                    context.UserPollState.AbortedAction = new ContextAbortedAction() { Action = action, Question = pqi }.Clone();
                    return new List<IActionExecuterResult>() { abortActionResult };
                }
            }

            var actionExecuterResults = new List<IActionExecuterResult>();

            if (action == null)
                return actionExecuterResults;

            // The main action always runs first among the non-demographic actions. Follow-ups are
            // appended in their listed order, and null follow-ups are skipped.
            var actions = new List<NextAction> { action };

            // Only the last UpdateDemographicAction action found is kept. The main action is checked
            // first, then each follow-up in order, so a later follow-up replaces an earlier one.
            NextAction personalisedAction = null;
            if (action.NextActionType == ENextActionType.UpdateDemographicAction)
            {
                personalisedAction = action;
            }
            if (action.NextActions != null && action.NextActions.Any())
            {
                foreach (var nextAction in action.NextActions.Where(x => x != null))
                {
                    if (nextAction.NextActionType == ENextActionType.UpdateDemographicAction)
                    {
                        personalisedAction = nextAction;
                    }
                    // Drops only Unknown follow-ups whose state ends in "Rejected" with a prefix.
                    // For example, "QuotaRejected" (13 chars) fails every test and is dropped.
                    // Plain "Rejected" (8 chars) passes the length test and is kept.
                    if (nextAction.NextActionType != ENextActionType.Unknown ||
                        nextAction.UserPollInstanceState == null ||
                        !nextAction.UserPollInstanceState.EndsWith("Rejected") ||
                        nextAction.UserPollInstanceState.Length <= "Rejected".Length)
                    {
                        actions.Add(nextAction);
                    }
                }
            }

            // The chosen demographic update runs before every other action, so its result is
            // always first in the returned list.
            if (personalisedAction != null)
                actionExecuterResults.Add(ExecuteAction(personalisedAction, context, pqi, lq));

            foreach (var a in actions)
            {
                // UpdateDemographicAction actions were handled above. Those not chosen as the
                // personalised action are never run.
                if (a.NextActionType != ENextActionType.UpdateDemographicAction)
                    actionExecuterResults.Add(ExecuteAction(a, context, pqi, lq));
            }

            // Results line up with the actions that ran. A handler that returns null still adds a
            // null entry.
            return actionExecuterResults;
        }

        public IActionExecuterResult ExecuteAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi,
            LanguageQuestionModel lq)
        {
            IActionExecuterResult ter = null;

            // Unlike InvokeActions, which returns an empty list, a null action here yields null.
            if (action == null)
                return null;

            if (action.NextActionType == ENextActionType.Unknown)
            {
                // An Unknown action is reported as failed. It still moves the poll to the action's
                // UserPollInstanceState and records the current response.
                ter = new BaseActionExecutorResult
                {
                    IsSuccess = false,
                    ActionType = action.NextActionType
                };
                context.UserPollState.State = action.UserPollInstanceState;
                // The current response is added to Responses before its DeletedResponseTime is set
                // from the poll state.
                context.UserPollState.Responses.Add(context.UserPollState.CurrentUserResponse);
                context.UserPollState.CurrentUserResponse.DeletedResponseTime =
                    context.UserPollState.GetDeletedResponsesTime();
            }
            else if (action.NextActionType == ENextActionType.UpdateDemographicAction)
            {
                ter = ExecuteUpdateDemographicAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.SendQuestion)
            {
                ter = ExecuteSendQuestionAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.SendRandomQuestion)
            {
                ter = ExecuteSendRandomQuestionAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.SendNextQuestion)
            {
                ter = ExecuteSendNextQuestionAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.ChangeLanguage)
            {
                ter = ExecuteChangeLanguageAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.InitiateUserRandomPoll)
            {
                ter = ExecuteInitiateUserRandomPollAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.SendQuaviVioMessage)
            {
                ter = ExecuteSendQuaviVioMessageAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.ResendMessages)
            {
                ter = ExecuteResendQuaviVioQuestionAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.SendMultiMatchMessages)
            {
                ter = ExecuteSendMultiMatchMessageAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.SendExceedMaxMessageAction)
            {
                ter = ExecuteSendExceedMaxMessageAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.SendExceedMinMessageAction)
            {
                ter = ExecuteSendExceedMinMessageAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.Maxdiff)
            {
                ter = ExecuteMaxDiffAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.Conjoint)
            {
                ter = ExecuteConjointAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.LoopQuestion)
            {
                ter = ExecuteLoopQuestionAction(action, context, pqi, lq);
            }
            else if (action.NextActionType == ENextActionType.LoopQuestionGroup)
            {
                ter = ExecuteLoopQuestionGroupAction(action, context, pqi, lq);
            }
            else
            {
                // Any type without a branch goes to the replaceable delegate. A null delegate
                // gives a null result.
                ter = ExecuteUnknownActionFunc?.Invoke(action, context, pqi, lq);
            }

            return ter;
        }

        public OutboundQuaviVioMessage CreateOutMessage(QuavivioSurveyContext context, QuestionModel nextQuestion, bool isResume = false)
        {
            // No message is built when the question, or its version for the user's language, is
            // missing.
            if (nextQuestion == null)
            {
                return null;
            }

            var langQuestion = GetLanguageQuestion(context, nextQuestion);
            
            if (langQuestion == null)
            {
                return null;
            }

            var currentLoop = string.Empty;
            // Loop text is looked up only while a named question loop is active. Otherwise
            // currentLoop stays empty, and GetCurrentLoop may itself return null.
            if (context.UserPollState?.QuestionLoop?.QuestionName != null)
            {
                currentLoop = GetCurrentLoop(nextQuestion, context);
            }

            var questiontextResult = BuildQuestionText(langQuestion, nextQuestion, context, currentLoop);

            // Shuffled answers from BuildQuestionText win when there are any. Otherwise the
            // language answers are used, minus those with the Reject discriminator.
            var questionAnswers = questiontextResult.ShuffledAnswers?.Any() != true
                ? langQuestion?.Answers?.Where(p => p.Discriminator != ERuleType.Reject).ToList()
                : questiontextResult.ShuffledAnswers;

            var formType = nextQuestion.FormType;
            // A "Maxdiff" question type sets form type "MaxDiff", with a different case.
            // "Conjoint" maps to itself. Any other type keeps the question's FormType.
            if (nextQuestion.QuestionType == "Maxdiff")
                formType = "MaxDiff";

            if (nextQuestion.QuestionType == "Conjoint")
                formType = "Conjoint";

            var questionMetaData = nextQuestion.Metadata.Clone() ?? new Dictionary<string, string>();
            // The answer count limits are written as strings and overwrite any same-named keys
            // copied from the question metadata.
            questionMetaData["MinAnswerCount"] = nextQuestion.MinAnswerCount.ToString();
            questionMetaData["MaxAnswerCount"] = nextQuestion.MaxAnswerCount.ToString();

            var outMessage = new OutboundQuaviVioMessage
            {
                Culture = context.UserPollState.Language,
                PollQuestionInstanceId = nextQuestion.PollQuestionInstanceId,
                Answers = CreateAnswers(questionAnswers, nextQuestion),
                ResponseType = "QuestionText",
                QuestionType = nextQuestion.QuestionType,
                QuestionName = nextQuestion.Name,
                BinaryMetadata = langQuestion.BinaryMetadata ?? new Dictionary<string, string>(),
                QuestionMetadata = questionMetaData,
                FormType = formType
            };

            var message = new QuavivioOutgoingMessage
            {
                TransactionGUID = Guid.NewGuid(),
                SourceAddress = context.UserPollState.Source,
                TargetAddress = context.User.MobileNumber,
                TransmitDate = DateTime.UtcNow,
                Text = questiontextResult.Text
            };

            outMessage.Message = message;
            // isOptin is "True" only for the question with Order 1.
            outMessage.Message.MetaData = new Dictionary<string, string>()
            {
                ["isOptin"] = (nextQuestion.Order == 1).ToString(),
                ["UserPollStateId"] = context.UserPollState.Id,
                ["UserId"] = context.User.UserGuid,
                ["IsShuffled"] = questiontextResult.IsShuffled.ToString(),
            };
            outMessage.ClientIdentifier = Guid.NewGuid();
            outMessage.SubmissionDate = DateTime.UtcNow;
            // Going back is offered only in interviewer surveys and only from Order 3 on. For
            // example, Order 2 gives false and Order 3 gives true.
            outMessage.EnablePrevious = IsInterviewerSurvey(context) && nextQuestion.Order > 2;

            var returnOutMessage = outMessage;
            // On resume, Maxdiff and Conjoint answers are replaced in place by those of the next
            // open answer set. The same message instance comes back.
            if (nextQuestion?.QuestionType == "Maxdiff" && isResume)
                returnOutMessage = PrepareMaxDiffAnswers(context, returnOutMessage);

            if (nextQuestion?.QuestionType == "Conjoint" && isResume)
                returnOutMessage = PrepareConjointAnswers(context, returnOutMessage);

            if (nextQuestion?.QuestionGroup?.IsSharedView == true)
                returnOutMessage.GroupResponses = GetGroupResponses(context, nextQuestion.QuestionGroup);

            // Progress is computed last, after answers and group responses are final.
            returnOutMessage.Message.MetaData["Progress"] = GetProgress(context, returnOutMessage).ToString();

            if (context.UserPollState.CurrentUserResponse != null)
            {
                // The ask time is stamped when the message is built, not when it is sent.
                context.UserPollState.CurrentUserResponse.AskTime = DateTime.UtcNow;
            }

            return returnOutMessage;
        }

        /// <summary>
        /// Only the first entry of QuestionLoops is examined, because the loop body always returns.
        /// An empty dictionary gives null.
        /// </summary>
        private string GetCurrentLoop(QuestionModel nextQuestion, QuavivioSurveyContext context)
        {
            foreach (var op in context.UserPollState.QuestionLoops)
            {
                // Takes the first open loop item for this question. Any open items ordered before
                // it are marked "Skipped".
                var qtnText = op.Value.FirstOrDefault(y => y.QuestionName == nextQuestion.Name && y.State == "Open");
                // When no item matches, qtnText is null, so the comparison is false for every
                // item. Nothing is skipped and null is returned.
                var filterOpenLoops = op.Value
                    .Where(y => y?.Order < qtnText?.Order && y?.State == "Open");
                foreach (var loop in filterOpenLoops)
                    loop.State = "Skipped";
                
                context.UserPollState.QuestionLoops[op.Key] = op.Value;
                return qtnText?.QuestionText;
            }
            return null;
        }

        private OutboundQuaviVioMessage PrepareMaxDiffAnswers(QuavivioSurveyContext context, OutboundQuaviVioMessage outMessage)
        {
            // The question is looked up again by the message's PollQuestionInstanceId. Only the
            // first non-null MaxdiffAction of its language version is applied.
            var maxdiffQuestion = GetQuestionById(outMessage.PollQuestionInstanceId, context.Questions);
            if (maxdiffQuestion != null)
            {
                var langMaxdiffQuestion = GetLanguageQuestion(context, maxdiffQuestion);

                if (langMaxdiffQuestion?.MaxdiffActions?.Any(x => x != null) == true)
                {
                    var maxdiffAction = langMaxdiffQuestion.MaxdiffActions?.FirstOrDefault(x => x != null);

                    if (maxdiffAction != null)
                    {
                        PrepareMaxDiffAnswers(context, outMessage, maxdiffAction);
                    }
                    else
                    {
                        Logger.Log("Found no Maxdiff Action to process!!", LogSeverity.Error);
                    }

                }
            }
            // Returns the same instance it was given. Any changes are made on that object.
            return outMessage;
        }

        private OutboundQuaviVioMessage PrepareConjointAnswers(QuavivioSurveyContext context, OutboundQuaviVioMessage outMessage)
        {
            // Mirrors the Maxdiff path, using the first non-null ConjointAction instead.
            var maxdiffQuestion = GetQuestionById(outMessage.PollQuestionInstanceId, context.Questions);
            if (maxdiffQuestion != null)
            {
                var langMaxdiffQuestion = GetLanguageQuestion(context, maxdiffQuestion);

                if (langMaxdiffQuestion?.ConjointActions?.Any(x => x != null) == true)
                {
                    var conjointAction = langMaxdiffQuestion.ConjointActions?.FirstOrDefault(x => x != null);
                    
                    if (conjointAction != null)
                    {
                        PrepareConjointAnswers(context, outMessage, conjointAction);
                    }
                    else
                    {
                        Logger.Log("Found no Conjoint Action to process!!", LogSeverity.Error);
                    }

                }
            }
            return outMessage;
        }

        /// <summary>
        /// Shows the next open max-diff set of the question: its items become the answers. With no
        /// open set the message is left as it is.
        /// </summary>
        private void PrepareMaxDiffAnswers(QuavivioSurveyContext context, OutboundQuaviVioMessage outMessage, MaxdiffActionModel maxdiffAction)
        {
            // A null message or a null next answer set leaves everything unchanged, including the
            // poll state's AnswerLoop.
            var answerLoop = outMessage == null ? null : GetNextOpenAnswerLoop(context, GetQuestionById(outMessage.PollQuestionInstanceId, context.Questions));
            if (answerLoop?.Answers == null)
            {
                return;
            }
            // Records the set being shown on the poll state.
            context.UserPollState.AnswerLoop = answerLoop;
            // Each set item becomes an answer, numbered from 1 in set order, with Category and
            // ResultCategory both set to the item. For example, items A, B, C give Orders 1, 2, 3.
            outMessage.Answers = answerLoop.Answers.Select((a, i) => new Answer { Order = i + 1, Category = a, ResultCategory = a }).ToList();
            outMessage.QuestionMetadata = outMessage.QuestionMetadata ?? new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(maxdiffAction.Style))
            {
                outMessage.QuestionMetadata["Style"] = maxdiffAction.Style;
            }
            if (maxdiffAction.LabelTexts?.Any() == true)
            {
                // Labels are flattened to "key:value" pairs joined by "|". For example, {Best:
                // Most, Worst: Least} becomes "Best:Most|Worst:Least".
                outMessage.QuestionMetadata["LabelTexts"] = string.Join("|", maxdiffAction.LabelTexts.Select(l => l.Key + ":" + l.Value));
            }
        }

        /// <summary>
        /// Shows the next open conjoint set of the question: every answer carries the set's cards.
        /// With no open set the message is left as it is.
        /// </summary>
        private void PrepareConjointAnswers(QuavivioSurveyContext context, OutboundQuaviVioMessage outMessage, ConjointActionModel conjointAction)
        {
            // Needs AnswerSets on the loop. Without them the message and poll state stay as they
            // are.
            var answerLoop = outMessage == null ? null : GetNextOpenAnswerLoop(context, GetQuestionById(outMessage.PollQuestionInstanceId, context.Questions));
            if (answerLoop?.AnswerSets == null)
            {
                return;
            }
            context.UserPollState.AnswerLoop = answerLoop;
            var answers = outMessage.Answers?.ToList();
            // With no existing answers, a single placeholder answer with Order 1 is made so the
            // sets have a carrier.
            if (answers?.Any() != true)
            {
                answers = new List<Answer> { new Answer { Order = 1 } };
            }
            // Every answer gets the same AnswerSets reference.
            answers.ForEach(a => a.AnswerSets = answerLoop.AnswerSets);
            outMessage.Answers = answers;
        }

        public string BuildQuestionText(string questionText, string languageCulture, IEnumerable<string> answerCategories,
            int randomCategoryCount)
        {
            IEnumerable<string> answerArray = answerCategories;

            // A positive count keeps only the first n categories. Zero or a negative count keeps
            // all of them.
            if (randomCategoryCount > 0)
            {
                answerArray = answerCategories.Take(randomCategoryCount);
            }

            // Options are numbered from 1 in "n)text" form. For example, "Pick #OPTIONS#" with
            // Red, Blue, Green and count 2 gives "Pick 1)Red 2)Blue".
            var strClauses = answerArray.Select((c, i) => $"{i + 1}){c}").ToList();
            // Without the #OPTIONS# token, the numbered options are appended after a single space.
            if (!questionText.Contains("#OPTIONS#"))
            {
                return questionText + " " + string.Join(" ", strClauses);
            }

            return questionText.Replace("#OPTIONS#", string.Join(" ", strClauses));
        }

        public string BuildDemographicQuestionText(string questionText, Dictionary<string,string> demograhics)
        {
            var processedText = questionText;
            // Skips the regex entirely when the text has no '#'.
            if (questionText.Contains("#"))
            {
                MatchCollection matchCollection;
                // Matches #name# tokens whose name holds no '#', quotes, ';', ',', '.', '~', '`',
                // '=' or backslash.
                var regex = new Regex(@"#([^#""';,.~`=\\]+)#");
                matchCollection = regex.Matches(questionText);
                var excludedList = new string[] { "#OPTINLINK#", "#TOPUP#", "#CLOSETIME#", "#UPSID#", "#UUSERID#" };
                foreach (Match match in matchCollection)
                {
                    // Reserved tokens are never replaced. Other tokens match a demographic key
                    // case-insensitively, after trimming spaces and '#' from both. For example,
                    // "From #city#?" with key "City" = "Lagos" gives "From Lagos?".
                    if (!excludedList.Contains(match.Value) &&
                        demograhics.Any(x => x.Key.Trim(' ', '#').ToUpper() == match.Value.Trim(' ', '#').ToUpper()))
                    {
                        // When several keys match, the first in dictionary order is used. Replace
                        // swaps every occurrence of the token text, not just this match.
                        var excludedResult = demograhics.FirstOrDefault(x => x.Key.Trim(' ', '#').ToUpper() == match.Value.Trim(' ', '#').ToUpper());
                        processedText = processedText.Replace(match.Value, excludedResult.Value);
                    }
                }
            }

            return processedText;
        }
    }
}
