/*
 * Checks the gRPC mapping without a live server. One test builds a FetchPollResponse with one
 * question, answer, path and disposition, round-trips it through protobuf bytes and converts it
 * with ToSurveyContext. It checks that text fields become the app's enums, numbers and time spans.
 * The other test sends a PollRequest to a closed local port and checks the status the service maps
 * the failure to.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarmeRia.NewtonSoft;
using GarmeRia.Network.Common.Models;
using GarmeRia.Network.gRPC.Extensions;
using GarmeRia.Network.gRPC.Service;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using ERuleType = GarmeRia.Quavivio.ObneFen.Common.Models.ERuleType;
using ENextActionType = GarmeRia.Quavivio.ObneFen.Common.Models.ENextActionType;
using EPathType = GarmeRia.Quavivio.ObneFen.Common.Models.EPathType;
using QuaviVio.MobileWeb.gRPCService;
using Xunit;

namespace QuaviVio.Tests
{
    public class GrpcTests
    {
        /// <summary>
        /// Stores the status code and deserializes the body as a list of survey contexts, reporting
        /// success for any body that deserializes.
        /// </summary>
        class PollReply : ResponseSelfParse
        {
            public IList<QuavivioSurveyContext> List { get; private set; }

            public override bool ParseResponse(int httpCode, string body)
            {
                HttpCode = httpCode;
                List = JsonSerializer.Deserialize<IList<QuavivioSurveyContext>>(body);
                return true;
            }
        }

        class PollRequest : Request<PollReply>
        {
            /// <summary>
            /// Marks the request as gRPC and names the FetchPoll operation.
            /// </summary>
            public PollRequest() : base(RequestType.gRPC, "FetchPoll") { }

            public override Google.Protobuf.IMessage GetGrpcMessage()
            {
                return new FetchPollRequest { PollId = 7 };
            }
        }

        [Fact]
        public void FetchPollReplyRoundTripsIntoSurveyContext()
        {
            var answer = new Answers { Category = "1", Discriminator = "ContainsRule", Order = 2, NextAction = new Nextaction { NextActionType = "SendNextQuestion", Id = 9 } };
            var language = new LanguageQuestion { Language = "en", QuestionText = "Age?" };
            language.Answers.Add(answer);
            var question = new Question { Id = 11, Name = "Q1", QuestionType = "SingleSelect", Order = 1, ExpirationTimeSpan = "00:30:00" };
            question.LanguageQuestions.Add(language);
            question.Metadata.Add("k", "v");
            question.Paths.Add(new Paths { PathType = "Global", Discriminator = "ExpressionRule", ExpressionRule = new Expressionrule { MemberName = "Age", Operator = "GreaterThan", TargetValue = "17" } });
            // CreatedDate is given as text and is checked only by its parsed year.
            var reply = new FetchPollResponse { Poll = new Poll { Id = 7, Version = 3, Title = "Survey", CreatedDate = "2024-01-02T03:04:05", IsTopupPoll = true } };
            reply.Questions.Add(question);
            reply.PollDispositions.Add(new PollDisposition { Id = 1, PollId = 7, PollState = "Completed", RequireComment = true });

            // Serializing and reparsing means the conversion reads a message decoded from bytes
            // rather than the object just built.
            var context = FetchPollResponse.Parser.ParseFrom(Google.Protobuf.MessageExtensions.ToByteArray(reply)).ToSurveyContext();

            Assert.Equal(7, context.Poll.Id);
            Assert.Equal(3, context.Poll.Version);
            Assert.Equal(2024, context.Poll.CreatedDate.Year);
            Assert.True(context.Poll.IsTopupPoll);
            // AllowAnonymous is never set on the Poll, so an unset field must map to null rather
            // than false.
            Assert.Null(context.Poll.AllowAnonymous);
            var q = context.Questions.Single();
            Assert.Equal("Q1", q.Name);
            // The text "00:30:00" must parse to a 30-minute span.
            Assert.Equal(30, q.ExpirationTimeSpan.TotalMinutes);
            Assert.Equal("v", q.Metadata["k"]);
            var rule = q.LanguageQuestions.Single().Answers.Single();
            // Enum values are matched by name: the string ContainsRule becomes
            // ERuleType.ContainsRule.
            Assert.Equal(ERuleType.ContainsRule, rule.Discriminator);
            Assert.Equal(ENextActionType.SendNextQuestion, rule.NextAction.NextActionType);
            Assert.Equal(EPathType.Global, q.Paths.Single().PathType);
            Assert.Equal("17", q.Paths.Single().ExpressionRule.TargetValue);
            Assert.Equal("Completed", context.PollDispositions.Single().PollState);
        }

        [Fact]
        public async Task UnreachableServerGivesMappedStatusNotNetworkError()
        {
            // Port 1 on loopback is expected to refuse the connection, so the call never reaches a
            // service.
            var response = await new GrpcService().GetPollAsync("http://127.0.0.1:1", new PollRequest(), null);

            // The failed call comes back as 404 with no network exception and still flagged as
            // gRPC.
            Assert.Equal(404, response.HttpCode);
            Assert.Null(response.NetworkEx);
            Assert.True(response.IsGrpc);
        }
    }
}
