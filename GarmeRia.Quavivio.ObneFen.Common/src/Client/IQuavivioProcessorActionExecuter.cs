/*
 * Executes survey actions and builds outbound messages. Behaviour is extended through delegate
 * properties that callers assign: handlers for unknown actions and random poll initiation, checks
 * run before a question or before an action, and a loader of distribution counts keyed by string.
 * Loop helpers look for the next open question or answer loop.
 */
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Quavivio.ObneFen.Common.Results;
using System;
using System.Collections.Generic;

namespace GarmeRia.Quavivio.ObneFen.Common.Client
{
    public interface IQuavivioProcessorActionExecuter
    {
        /// <summary>
        /// Action hooks take the action, the context, the question and its language version, in
        /// that order.
        /// </summary>
        Func < NextAction, QuavivioSurveyContext, QuestionModel, LanguageQuestionModel, IActionExecuterResult > ExecuteUnknownActionFunc { get; set; }
        Func<NextAction, QuavivioSurveyContext, QuestionModel, LanguageQuestionModel, IActionExecuterResult> ExecuteInitiateUserRandomPollActionFunc { get; set; }
        Func<QuavivioSurveyContext, QuestionModel, LanguageQuestionModel, BeforeQuestionActionResult> BeforeQuestionActionFunction { get; set; }
        Func<NextAction, QuavivioSurveyContext, QuestionModel, LanguageQuestionModel, AbortActionResult> BeforeActionExecutionFunction { get; set; }
        Func<QuavivioSurveyContext, Dictionary<string, int>> LoadDistributionDataFunc { get; set; }

        /// <summary>
        /// Returns a sequence, so one action may produce several results; isResume is false unless
        /// a caller passes true.
        /// </summary>
        IEnumerable<IActionExecuterResult> InvokeActions(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq, bool isResume = false);
        IActionExecuterResult ExecuteAction(NextAction action, QuavivioSurveyContext context, QuestionModel pqi, LanguageQuestionModel lq);
        OutboundQuaviVioMessage CreateOutMessage(QuavivioSurveyContext context, QuestionModel nextQuestion, bool isResume = false);
        NextAction InterceptActionForQuestionLooping(QuavivioSurveyContext context, NextAction possibleExitAction);
        /// <summary>
        /// The question and current loop default to null, so callers can ask for the next open loop
        /// without giving a starting point.
        /// </summary>
        AnswerLoop GetNextOpenAnswerLoop(QuavivioSurveyContext context, QuestionModel question = null, AnswerLoop currentLoop = null);
        QuestionLoop GetNextOpenQuestionLoop(QuavivioSurveyContext context, QuestionModel question = null, QuestionLoop currentLoop = null);
        string UpdateText(QuavivioSurveyContext context, string text);

    }
}
