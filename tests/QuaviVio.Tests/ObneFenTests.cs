/*
 * Exercises the survey engine in process. Helpers build questions whose answers are contains-rules
 * with next actions, wrap them in a survey context whose respondent sits on the first question,
 * and push a reply through a new processor that has the JavaScript interpreter. Routing tests read
 * the question id of the returned message, or the context, which ProcessAnswer changes in place.
 * The other tests call the processor's ActionExecuter directly to build outgoing messages and
 * loops. Where a context's state must not carry over, a test builds a new context from the same
 * questions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using GarmeRia.Quavivio.ObneFen.Common.Models;
using GarmeRia.Quavivio.ObneFen.Impl;
using GarmeRia.Quavivio.ObneFen.JavaScriptInterpreter;
using Xunit;

namespace QuaviVio.Tests
{
    /// <summary>
    /// The survey engine driven as GarmeRia.Package.Survey's SurveyProcessor drives it: a
    /// QuavivioProcessor with the JavaScript interpreter, fed the reply to the current question.
    /// </summary>
    public class ObneFenTests
    {
        /// <summary>
        /// Discards every log call, so the processor and interpreter can be built without a real
        /// log sink.
        /// </summary>
        private class NoLogger : IProcessorLogger
        {
            public string Name => "test";
            public void Log(string message) { }
            public void Log(string message, LogSeverity logSeverity) { }
            public void Log(string message, Exception exception) { }
            public void Log(string message, Exception exception, LogSeverity logSeverity) { }
            public void Log(Exception exception) { }
            public void Log(Exception exception, LogSeverity logSeverity) { }
            public void Log(string format, params object[] args) { }
            public void Log(string format, LogSeverity logSeverity, params object[] args) { }
            public void Log(string format, LogSeverity logSeverity, Exception exception, params object[] args) { }
            public void Log(string message, IDictionary<string, object> extendedProperties) { }
        }

        /// <summary>
        /// One shared instance is enough because NoLogger keeps no state.
        /// </summary>
        private static readonly IProcessorLogger Logger = new NoLogger();

        /// <summary>
        /// Builds a new processor on each call, so nothing in a processor carries over between
        /// answers or messages; the interpreter is what lets ScriptRule paths run.
        /// </summary>
        private static QuavivioProcessor Processor() => new QuavivioProcessor(Logger, new QuaviVioJavascriptInterpreter(Logger));

        /// <summary>
        /// An answer option matched by containment on its category that leads to action; action may
        /// be null for questions no test answers.
        /// </summary>
        private static RuleModel Choice(string category, NextAction action) =>
            new RuleModel { Category = category, Discriminator = ERuleType.ContainsRule, AnswerType = EAnswerType.RegualarType, NextAction = action };

        /// <summary>
        /// Id, PollQuestionInstanceId and Order all take id, so question n sits at position n; the
        /// single English language entry holds the answers in the order given.
        /// </summary>
        private static QuestionModel Question(int id, params RuleModel[] answers) => new QuestionModel
        {
            Id = id, PollQuestionInstanceId = id, Order = id, Name = "Q" + id, QuestionType = "SingleChoice", FormType = "Radio",
            Metadata = new Dictionary<string, string>(),
            QuestionGroup = new QuestionGroupModel { Id = 1, Name = "G1" },
            LanguageQuestions = new List<LanguageQuestionModel> { new LanguageQuestionModel { Language = "en", QuestionText = "Question " + id, Answers = answers.ToList() } }
        };

        /// <summary>
        /// Only SendQuestion calls pass a question id here; SendNextQuestion calls keep the default
        /// 0.
        /// </summary>
        private static NextAction Next(ENextActionType type, long questionId = 0) => new NextAction { NextActionType = type, PollQuestionInstanceId = questionId };

        /// <summary>
        /// An app survey whose respondent is on the first question.
        /// </summary>
        private static QuavivioSurveyContext Survey(params QuestionModel[] questions) => new QuavivioSurveyContext
        {
            Poll = new Poll { Id = 7, PollMethod = "App", DefaultLanguage = "en" },
            Questions = questions.ToList(),
            User = new ContextUser { UserGuid = "u1", MobileNumber = "+100" },
            UserPollState = new ContextUserPollState
            {
                Id = "ups1", Language = "en", Source = "app",
                UserPollStateDemographics = new Dictionary<string, string>(),
                UserExistingDemographics = new Dictionary<string, string>(),
                ClientData = new Dictionary<string, object>(),
                CurrentUserResponse = new ContextUserResponse { Id = "r1", PollQuestionInstanceId = questions[0].PollQuestionInstanceId, QuestionName = questions[0].Name }
            }
        };

        /// <summary>
        /// Addresses the reply to the question the context's current response points at, which is
        /// question 1 for a context straight from Survey.
        /// </summary>
        private static OutboundQuaviVioMessage Answer(QuavivioSurveyContext context, string text) =>
            Processor().ProcessAnswer(new InboundQuaviVioMessage { Text = text, PollQuestionInstanceId = context.UserPollState.CurrentUserResponse.PollQuestionInstanceId }, context);

        [Fact]
        public void AnsweredPathSendsTheQuestionItsActionNames()
        {
            // Yes jumps past question 2 to question 3, while No falls through to the next question
            // by order.
            var context = Survey(
                Question(1, Choice("Yes", Next(ENextActionType.SendQuestion, 3)), Choice("No", Next(ENextActionType.SendNextQuestion))),
                Question(2, Choice("A", Next(ENextActionType.SendNextQuestion))),
                Question(3, Choice("B", Next(ENextActionType.SendNextQuestion))));

            var yes = Answer(context, "Yes");

            Assert.Equal(3, yes.PollQuestionInstanceId);
            // The answered response ends the context's response list with state Answered.
            Assert.Equal("Answered", context.UserPollState.Responses.Last().State);
            // A new context from the same questions puts the respondent back on question 1, so the
            // No reply does not depend on what the Yes reply left behind.
            Assert.Equal(2, Answer(Survey(context.Questions.ToArray()), "No").PollQuestionInstanceId);
        }

        [Fact]
        public void ScreenOutActionEndsTheStepWithItsState()
        {
            // This action names no question to send and carries only a poll state; question 2
            // exists so the Yes branch has a target.
            var screenOut = new NextAction { NextActionType = ENextActionType.Unknown, UserPollInstanceState = "ScreenedOut" };
            var context = Survey(Question(1, Choice("Yes", Next(ENextActionType.SendNextQuestion)), Choice("No", screenOut)), Question(2, Choice("A", null)));

            Answer(context, "No");

            // The action's UserPollInstanceState ends up as the respondent's poll state.
            Assert.Equal("ScreenedOut", context.UserPollState.State);
        }

        [Fact]
        public void SkipPathOfTheNextQuestionSendsItsTarget()
        {
            var q2 = Question(2, Choice("A", Next(ENextActionType.SendNextQuestion)));
            // The path sits on question 2, which both answers lead to: when the Q1 response equals
            // No, question 3 is sent in place of question 2.
            q2.Paths = new List<RuleModel> { new RuleModel { ExpressionRule = new Rule { MemberName = "Q1", Operator = "Equal", TargetValue = "No" }, NextAction = Next(ENextActionType.SendQuestion, 3) } };
            var questions = new[] { Question(1, Choice("Yes", Next(ENextActionType.SendNextQuestion)), Choice("No", Next(ENextActionType.SendNextQuestion))), q2, Question(3, Choice("B", null)) };

            // Each reply gets its own context so the two don't share responses; No trips the path,
            // and Yes leaves question 2 to be sent.
            Assert.Equal(3, Answer(Survey(questions), "No").PollQuestionInstanceId);
            Assert.Equal(2, Answer(Survey(questions), "Yes").PollQuestionInstanceId);
        }

        [Fact]
        public void JavaScriptPathRuleIsEvaluatedOnTheDemographics()
        {
            var q2 = Question(2, Choice("A", Next(ENextActionType.SendNextQuestion)));
            q2.Paths = new List<RuleModel> { new RuleModel { ScriptRule = "function evaluateRule(context) { return context.UserDemographics.Age < 18; }", NextAction = Next(ENextActionType.SendQuestion, 3) } };
            var context = Survey(Question(1, Choice("Yes", Next(ENextActionType.SendNextQuestion))), q2, Question(3, Choice("B", null)));
            // The age is stored as the string 16, and JavaScript's < converts it to a number, so
            // 16 < 18 holds and the path sends question 3.
            context.UserPollState.UserExistingDemographics["Age"] = "16";

            Assert.Equal(3, Answer(context, "Yes").PollQuestionInstanceId);
        }

        [Fact]
        public void RandomisedAnswersKeepAnchoredOnesInPlace()
        {
            // Six plain choices plus an anchored None appended last.
            var q1 = Question(1, Enumerable.Range(1, 6).Select(i => Choice("C" + i, null)).Append(new RuleModel { Category = "None", IsAnchored = true, Discriminator = ERuleType.ContainsRule }).ToArray());
            q1.QuestionType = "MultiChoice";
            q1.IsRandomizable = true;
            var context = Survey(q1);

            // Each of the 20 iterations builds a new processor and out message and records the
            // category order.
            var orders = Enumerable.Range(0, 20).Select(_ => Processor().ActionExecuter.CreateOutMessage(context, q1).Answers.Select(a => a.Category).ToList()).ToList();

            // Every order must end with None and hold all seven categories once; across the 20
            // orders at least two must differ, so the test fails only if every shuffle of the six
            // free choices comes out the same.
            Assert.All(orders, o => Assert.Equal("None", o.Last()));
            Assert.All(orders, o => Assert.Equal(7, o.Distinct().Count()));
            Assert.True(orders.Select(o => string.Join(",", o)).Distinct().Count() > 1);
        }

        [Fact]
        public void AnswersAreNumberedInTheirOrderAndLeaveTheRuleMetadataAsItWas()
        {
            // Each rule carries one image entry and one metadata entry, and both are expected on
            // the built answer.
            var rules = new[] { "A", "B" }.Select(c => new RuleModel { Category = c, Discriminator = ERuleType.ContainsRule,
                ImageMetadata = new Dictionary<string, string> { ["RequestUri"] = c + ".png" }, Metadata = new Dictionary<string, string> { ["Code"] = c } }).ToArray();
            var q1 = Question(1, rules);
            var context = Survey(q1);

            // The first result is thrown away; if building a message wrote into the rules'
            // dictionaries, the second call would see the extra entries.
            Processor().ActionExecuter.CreateOutMessage(context, q1);
            var answers = Processor().ActionExecuter.CreateOutMessage(context, q1).Answers.ToList();

            // Orders are 1-based positions in the answer list, and answer B carries both its image
            // uri and its code.
            Assert.Equal(new[] { 1, 2 }, answers.Select(a => a.Order));
            Assert.Equal(new[] { "B.png", "B" }, new[] { answers[1].Metadata["RequestUri"], answers[1].Metadata["Code"] });
            // The rule's own image dictionary still holds only its one entry, so the merged pair
            // was not written back into it.
            Assert.Single(rules[1].ImageMetadata);
        }

        [Fact]
        public void LoopQuestionGetsOneLoopPerFieldWithItsText()
        {
            var q1 = Question(1, Choice("A", null));
            q1.IsLoopMerge = true;
            // The placeholder is filled from the loop option's fields, one loop per field, so Red,
            // Blue and Green give three loops.
            q1.LanguageQuestions[0].QuestionText = "Rate {colour}";
            q1.LanguageQuestions[0].LoopActions = new List<NextAction> { new NextAction { NextActionType = ENextActionType.LoopQuestion, Randomize = true, LoopActionOptions = new List<LoopActionOption> { new LoopActionOption { Type = "Custom", PlaceholderTag = "colour", Fields = new[] { "Red", "Blue", "Green" } } } } };
            var context = Survey(q1);
            // Survey leaves QuestionLoops unset, so the test creates the dictionary itself.
            context.UserPollState.QuestionLoops = new Dictionary<string, List<QuestionLoop>>();

            // Asking for the next open loop is what creates the loops and stores them under a
            // single key.
            var first = Processor().ActionExecuter.GetNextOpenQuestionLoop(context, q1);

            var loops = context.UserPollState.QuestionLoops.Single().Value;
            // Randomize may shuffle the loops, so the texts are compared in sorted order.
            Assert.Equal(new[] { "Rate Blue", "Rate Green", "Rate Red" }, loops.Select(l => l.QuestionText).OrderBy(t => t));
            // The loop returned is the very object stored first in the list.
            Assert.Same(loops[0], first);
        }

        [Fact]
        public void MaxDiffQuestionShowsItsNextSetOfItems()
        {
            var q1 = Question(1, Choice("A", null));
            q1.QuestionType = "Maxdiff";
            // Four attributes, three items per set and two sets per respondent.
            q1.LanguageQuestions[0].MaxdiffActions = new List<MaxdiffActionModel> { new MaxdiffActionModel { NextActionType = ENextActionType.Maxdiff, Attributes = new List<string> { "W", "X", "Y", "Z" }, NoOfItemsPerSet = 3, NoOfSetsPerRespondent = 2 } };
            var context = Survey(q1);
            // Both loop dictionaries start empty, because Survey leaves them unset.
            context.UserPollState.QuestionLoops = new Dictionary<string, List<QuestionLoop>>();
            context.UserPollState.AnswerLoops = new Dictionary<string, List<AnswerLoop>>();

            var message = Processor().ActionExecuter.CreateOutMessage(context, q1, true);

            // Both sets sit under one key; the message shows the first set in its stored order,
            // and three of the four attributes appear, as NoOfItemsPerSet asks.
            var sets = context.UserPollState.AnswerLoops.Single().Value;
            Assert.Equal(2, sets.Count);
            Assert.Equal(sets[0].Answers, message.Answers.Select(a => a.Category));
            Assert.Equal(3, message.Answers.Select(a => a.Category).Intersect(new[] { "W", "X", "Y", "Z" }).Count());
        }
    }
}
