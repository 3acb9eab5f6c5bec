using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static QuaviVio.Tests.AppDriver;

namespace QuaviVio.Tests
{
    /// <summary>Community polls from the start, logged in as the seeded user 254712000001.</summary>
    [Collection("App")]
    public class CommunityJobTests
    {
        /// <summary>
        /// Types the seeded user's number without its 254 prefix, then the password. Each step
        /// waits until its control is on the screen printed since the previous command.
        /// </summary>
        static readonly Step[] LogIn =
        {
            Type("(Phone Number)", "712000001"),
            Tap("button \"Start\""),
            Type("(Password)", "secret1"),
            Tap("button \"Login\""),
        };

        /// <summary>The footer's Polls icon (a glyph, no text).</summary>
        static readonly Step Polls = When(@"\[(\d+)\] \(tap\) ContentView:\n  \uE905", "tap $1");

        /// <summary>Taps the control whose first text line (below the control's own line) is the text.</summary>
        static Step TapAbove(string text) => When(@"\[(\d+)\][^\n]*\n(?:[^\[\n]*\n)*?\s*" + Regex.Escape(text) + "\n", "tap $1");

        /// <summary>
        /// Store changes made here happen before the host starts, so the app already sees the terms
        /// as accepted at login. A fresh data directory means no login is carried over from an
        /// earlier run.
        /// </summary>
        static async Task<string> RunLoggedInAsync(Server.BackendServer server, bool termsAccepted, params Step[] steps)
        {
            // The marker value must start with the prefix that
            // PollsFirstAsksToAcceptTheTermsThenGoesStraightIn asserts on, spelled as it stands.
            if (termsAccepted)
                server.Store.Locked(() => Seeded(server).Demographics["ACCEPTED_COMMUNITY_TC_KEY"] = "COMMUNITY_TC_ACCPETED_2025-01-01");
            return await RunAsync(server, NewDataDirectory(), LogIn.Concat(new[] { Polls }).Concat(steps).ToArray());
        }

        /// <summary>
        /// First throws if the store holds no user with this number, so a changed seed fails here.
        /// </summary>
        static Server.User Seeded(Server.BackendServer server) => server.Store.Users.First(u => u.MobileNumber == "254712000001");

        [Fact]
        public async Task PollsFirstAsksToAcceptTheTermsThenGoesStraightIn()
        {
            await using var server = await StartServerAsync();
            string tick = null;
            await RunLoggedInAsync(server, false,
                s =>
                {
                    // Group 1 is empty while there is no match. Once the match succeeds this step
                    // is never called again, so tick keeps the matched number. Proceed is tapped
                    // while it is still disabled, and the next step waits for the "is disabled"
                    // message before ticking the box.
                    var m = Regex.Match(s, @"\[(\d+)\] \(tap\) ButtonBiState:\n\s*I agree[\s\S]*\[(\d+)\] button ""Proceed"" \(disabled\)");
                    tick = m.Groups[1].Value;
                    return m.Success ? "tap " + m.Groups[2].Value : null;
                },
                s => s.Contains("is disabled") ? "tap " + tick : null,
                When(@"\[(\d+)\] button ""Proceed""\n", "tap $1"),
                When(@"== CommunityPage ==[\s\S]*\[(\d+)\] \(tap\) ContentView:\n  \uE901", "tap $1"),
                Polls,
                When("== CommunityPage =="));
            // Only the prefix is compared; the rest of the value the app writes is not checked.
            Assert.StartsWith("COMMUNITY_TC_ACCPETED_", Seeded(server).Demographics["ACCEPTED_COMMUNITY_TC_KEY"]);
        }

        [Fact]
        public async Task OpenPollsLoadAgainAfterLoggingOutAndIn()
        {
            await using var server = await StartServerAsync();
            // The lookahead picks the last tappable ContentView on CommunityPage, which leads to
            // the Log Out item. After logging in again, "Open Polls" and "Should matatus" must
            // show with no page header ("=") between them.
            await RunLoggedInAsync(server, true, new[] {
                When(@"== CommunityPage ==[\s\S]*\[(\d+)\] \(tap\) ContentView:(?![\s\S]*ContentView)", "tap $1"),
                When(@"\[(\d+)\] \(tap\) SettingItem:[^\[]*Log Out", "tap $1") }.Concat(LogIn).Concat(new[] {
                Polls,
                When(@"Open Polls[^=]*Should matatus") }).ToArray());
        }

        [Fact]
        public async Task TabsSortAndRefreshShowTheServersPolls()
        {
            await using var server = await StartServerAsync();
            // Cleared before the app starts, so the first step's Open Polls list can hold both
            // "Which drink" and "Should matatus".
            server.Store.CommunityAnswers.Clear();
            await RunLoggedInAsync(server, true,
                When(@"\[(\d+)\] \(tap\) CommunitySelector:\n\s*Open Polls[^=]*Which drink[^=]*Should matatus", "tap $1"),
                TapAbove("A - Z"),
                When(@"\[(\d+)\] \(tap\) CommunitySelector:\n\s*My Polls[^=]*Should matatus[^=]*Which drink", "tap $1"),
                s =>
                {
                    // The Frame whose next line is a single glyph is tapped only after "Is it
                    // raining?" has been added to the store. That poll can then reach the Past
                    // Polls list only if the app fetches again.
                    var m = Regex.Match(s, @"\[(\d+)\] \(tap\) Frame:\n\s*\S\n[\s\S]*Did you watch");
                    if (m.Success)
                        server.Store.Locked(() => server.Store.CommunityPolls.Add(new Server.CommunityPollData
                            { Id = "communitysurvey-9", Country = "KE", State = "Approved", CreatedDate = DateTime.UtcNow, EndDate = DateTime.UtcNow.AddDays(9), QuestionText = "Is it raining?", Answers = { "Yes", "No" }, CreatedBy = Seeded(server).UserId }));
                    return m.Success ? "tap " + m.Groups[1].Value : null;
                },
                When(@"\[(\d+)\] \(tap\) CommunitySelector:\n\s*Past Polls[^=]*Is it raining\?", "tap $1"),
                When(@"Did you watch the football final\?\s*\[\d+\] \(tap\) ContentView:\s*CLOSED"));
        }

        [Fact]
        public async Task AnsweringAnOpenPollMovesItToPastPolls()
        {
            // After the answer is submitted, Open Polls reads "There are no open polls right now",
            // and the answered poll shows under Past Polls with 1 response.
            await using var server = await StartServerAsync();
            await RunLoggedInAsync(server, true,
                TapAbove("Should matatus accept card payments?"),
                TapAbove("No"),
                Tap("button \"Submit Answer\""),
                When(@"\[(\d+)\] \(tap\) CommunitySelector:\n\s*Past Polls[^=]*There are no open polls right now", "tap $1"),
                When(@"Should matatus accept card payments\?\s*\[\d+\] \(tap\) ContentView:\s*OPEN\s*1 RESPONSES"));
            // Each stored answer is a tuple of poll id, user id and chosen answer text.
            Assert.Contains(("communitysurvey-1", Seeded(server).UserId, "No"), server.Store.CommunityAnswers);
        }

        [Fact]
        public async Task ReportingAPollSendsTheReason()
        {
            await using var server = await StartServerAsync();
            await RunLoggedInAsync(server, true,
                TapAbove("Should matatus accept card payments?"),
                Tap("Report this poll"),
                Type("(Reason)", "Misleading"),
                Tap("button \"Report\""),
                When("The poll has been reported"));
            // Flags stores a tuple of poll id, user id and reason, in the same shape as the
            // answers.
            Assert.Contains(("communitysurvey-1", Seeded(server).UserId, "Misleading"), server.Store.Flags);
        }

        [Fact]
        public async Task PollResultsShowServerCountsAndTakeComments()
        {
            await using var server = await StartServerAsync();
            // The chart JSON must show the Totals and then the Male series as [1.0,0.0,0.0…], a
            // single count on the first answer. The first comment makes the page read "1
            // COMMENTS". The second comment is expected to come back as "Comment Rejected".
            await RunLoggedInAsync(server, true,
                TapAbove("Past Polls"),
                TapAbove("Which drink do you prefer in the morning?"),
                When(@"""label"":""Totals"",[^\]]*\],""data"":\[1\.0,0\.0,0\.0[\s\S]*\[(\d+)\] picker", "pick $1 1"),
                When(@"""label"":""Male"",[^\]]*\],""data"":\[1\.0,0\.0,0\.0\][\s\S]*\[(\d+)\] editor", "type $1 Tea is best"),
                Tap("button \"Submit\""),
                When(@"1 COMMENTS\s*\[(\d+)\] editor", "type $1 what a scam"),
                Tap("button \"Submit\""),
                When("Comment Rejected"));
            // Only the first comment is checked for Approved; the second comment's stored state is
            // not asserted.
            Assert.Contains(server.Store.Comments, c => c.Comment == "Tea is best" && c.Status == "Approved");
        }

        [Fact]
        public async Task CreatingAPollSendsItAndListsItUnderMyPolls()
        {
            await using var server = await StartServerAsync();
            // Saving an empty question shows "Question is required." The 27-character question
            // then leaves 273 characters. After going back, Resume Create must restore the draft.
            // Answer #2 is left empty, so Save & Preview warns that it will be removed.
            await RunLoggedInAsync(server, true,
                TapAbove("Create +"),
                Tap("button \"Save & Continue\""),
                When(@"\[(\d+)\] editor[\s\S]*Question is required\.", "type $1 Which bus stage is busiest?"),
                When("273 characters remaining", "back"),
                Tap("button \"Resume Create\""),
                Tap("button \"Save & Continue\""),
                When(@"Answer #1\s*\[(\d+)\] entry", "type $1 Kencom"),
                TapAbove("Add"),
                When(@"Answer #3\s*\[(\d+)\] entry", "type $1 Ambassadeur"),
                Tap("button \"Save & Preview\""),
                When(@"will be removed\s*Answer #2[\s\S]*\[(\d+)\] button ""OK""", "tap $1"),
                When(@"Kencom\s*\S\s*Ambassadeur[\s\S]*\[(\d+)\] button ""Send""", "tap $1"),
                When(@"\[(\d+)\] \(tap\) ContentView:\n\s*\S\s*Your survey was created successfully", "tap $1"),
                TapAbove("My Polls"),
                When(@"Which bus stage is busiest\?\s*\[\d+\] \(tap\) ContentView:\s*PENDING"));
            // The stored answers must be exactly Kencom then Ambassadeur, with the empty Answer #2
            // dropped.
            Assert.Contains(server.Store.CommunityPolls, p => p.QuestionText == "Which bus stage is busiest?" && p.Answers.SequenceEqual(new[] { "Kencom", "Ambassadeur" }));
        }
    }
}
