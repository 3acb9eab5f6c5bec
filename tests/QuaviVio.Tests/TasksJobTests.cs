/*
 * Runs the app against the seeded backend through the task list and the survey pages: listing and
 * refreshing tasks; answering, uploading and crediting survey 102; leaving it and resuming it; and
 * syncing the language and newly assigned tasks. Steps match the screen text, and Card captures a
 * tappable frame by its first line of text. Then runs a change on the server at the moment a step
 * matches, so a task assigned mid-run is new to the app. Tests check the result both on the final
 * screen and in the backend's store.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static QuaviVio.Tests.AppDriver;

namespace QuaviVio.Tests
{
    /// <summary>
    /// Task jobs: the seeded user 254712000001 has survey 101 completed and survey 102 ("Invite a neighbour":
    /// a choice, then a referral mobile number) assigned.
    /// </summary>
    [Collection("App")]
    public class TasksJobTests
    {
        /// <summary>
        /// Matches a tappable Frame and the whitespace up to its first line of text, capturing the
        /// control number for tap $1.
        /// </summary>
        const string Card = @"\[(\d+)\] \(tap\) Frame:\s*\n\s*";

        static readonly Step[] SignIn =
        {
            Type("(Phone Number)", "712000001"),
            Tap("button \"Start\""),
            Type("(Password)", "secret1"),
            Tap("button \"Login\""),
        };

        /// <summary>
        /// Puts the sign-in in front, so a test lists only the steps after it.
        /// </summary>
        static Step[] Steps(params Step[] steps) => SignIn.Concat(steps).ToArray();

        /// <summary>Opens survey 102 and answers its choice question as the page script does.</summary>
        static readonly Step[] AnswerFirstQuestion =
        {
            When(Card + @"Invite a neighbour\s*\n\s*0\.2 USD", "tap $1"),
            When("js: [^\n]*SendAnswer", "js SendAnswer Yes"),
            When("Please enter their mobile number"),
        };

        /// <summary>
        /// Wraps step so that action runs only when step returns a command, just before that
        /// command is passed on; a null from step is passed on as null and action does not run.
        /// </summary>
        static Step Then(Action action, Step step) => s => step(s) is string command ? Do(action, command) : null;

        /// <summary>
        /// Runs the side effect first, then hands back the command unchanged.
        /// </summary>
        static string Do(Action action, string command)
        {
            action();
            return command;
        }

        /// <summary>
        /// Adds a new task for the seeded user under the store's lock, as the backend may be
        /// serving the app at the same time; the id is a new GUID with no hyphens.
        /// </summary>
        static void Assign(Server.BackendServer server, long pollId) => server.Store.Locked(() => server.Store.Tasks.Add(new Server.TaskRecord
        {
            Id = Guid.NewGuid().ToString("N"), UserId = server.Store.UserByNumber("254712000001").UserId,
            Survey = server.Store.SurveyById(pollId), CreatedDate = DateTime.UtcNow
        }));

        /// <summary>
        /// Single throws unless exactly one poll-102 task belongs to the seeded user.
        /// </summary>
        static Server.TaskRecord Task102(Server.BackendServer server) =>
            server.Store.Locked(() => server.Store.Tasks.Single(t => t.Survey.PollId == 102 && t.UserId == server.Store.UserByNumber("254712000001").UserId));

        [Fact]
        public async Task TaskListShowsTasksAndBalanceAndRefreshFetchesNewTasks()
        {
            await using var server = await StartServerAsync();
            // The assignment happens the moment the balance and the survey 102 card show, so the
            // list already on screen lacks the new task; tapping the frame after the balance must
            // then bring in Household shopping.
            var screen = await RunAsync(server, NewDataDirectory(), Steps(
                Then(() => Assign(server, 101), When(@"KES 64\.50\s*\n\[(\d+)\] \(tap\) Frame:[\s\S]*Invite a neighbour", "tap $1")),
                When("Household shopping")));
            Assert.Contains("0.2 USD in airtime", screen);
        }

        [Fact]
        public async Task SurveyIsAnsweredThroughItsPagesUploadedAndCredited()
        {
            await using var server = await StartServerAsync();
            // SkipLast drops the plain wait on the mobile-number question so the next step can
            // wait on the same text and answer it; opening and sending the pending upload raises
            // the balance from 64.50 to 90.30.
            var screen = await RunAsync(server, NewDataDirectory(), Steps(AnswerFirstQuestion.SkipLast(1).Concat(new[]
            {
                When("Please enter their mobile number", "js SendAnswer 0722334455"),
                Tap("button \"My Tasks\""),
                When(@"KES 64\.50\s*\n\[(\d+)\] \(tap\) Frame:[\s\S]*Survey Upload PENDING", "tap $1"),
                When(Card + @"KES[\s\S]*\n\s*Sent\n", "tap $1"),
                When(@"KES 90\.30"),
            }).ToArray()));
            // The final screen still holds the thank-you text, the backend marks the task
            // Completed, and an uploaded response document is stored.
            Assert.Contains("Thank you, we will send them an invitation.", screen);
            Assert.Equal("Completed", Task102(server).State);
            Assert.Contains(server.Store.Documents.Keys, k => k.StartsWith("app-userresponse/"));
        }

        [Fact]
        public async Task ClosingPartWayAsksFirstExitCancelsAndAnOpenSurveyResumes()
        {
            await using var server = await StartServerAsync();
            var data = NewDataDirectory();
            // The first run stops after the first answer and leaves the survey open in the shared
            // data directory.
            await RunAsync(server, data, Steps(AnswerFirstQuestion));
            // The second run has no sign-in steps; it opens the in-progress card, taps the control
            // just before the web view and confirms Exit, and the task list must still show In
            // Progress.
            var screen = await RunAsync(server, data,
                When(Card + "Invite a neighbour\\s*\n\\s*In Progress", "tap $1"),
                When(@"\[(\d+)\] \(tap\) ContentView:[^\[]*\[\d+\] web view", "tap $1"),
                When("Confirm Exit[\\s\\S]*\\[(\\d+)\\] button \"Exit\"\\s*\n[^\n]*Resume Survey", "tap $1"),
                When("There are currently no surveys or tasks available for you."));
            Assert.Contains("In Progress", screen);
        }

        [Fact]
        public async Task ALinkToAnOpenSurveyResumesItWhereItWasLeft()
        {
            await using var server = await StartServerAsync();
            var data = NewDataDirectory();
            await RunAsync(server, data, Steps(AnswerFirstQuestion));
            // A link to the task's poll state reopens the survey at the mobile-number question,
            // where the first run left it.
            await RunAsync(server, data,
                When(Card + "Invite a neighbour\\s*\n\\s*In Progress", $"link userPollStateId={Task102(server).Id} pollId=102"),
                When("Please enter their mobile number"));
        }

        [Fact]
        public async Task PendingUploadIsSentFromTheUploadingDialog()
        {
            await using var server = await StartServerAsync();
            // Opening the pending card offers Upload Now, and once Sent shows, the backend must
            // have processed the credit.
            await RunAsync(server, NewDataDirectory(), Steps(AnswerFirstQuestion.SkipLast(1).Concat(new[]
            {
                When("Please enter their mobile number", "js SendAnswer 0722334455"),
                Tap("button \"My Tasks\""),
                When(Card + "Invite a neighbour\\s*\n\\s*Survey Upload PENDING", "tap $1"),
                Tap("button \"Upload Now\""),
                When(@"\n\s*Sent\n"),
            }).ToArray()));
            Assert.True(Task102(server).IsCreditProcessed);
        }

        [Fact]
        public async Task SignInInAnotherLanguageAsksWhichLanguageToKeep()
        {
            await using var server = await StartServerAsync();
            var user = server.Store.UserByNumber("254712000001");
            // The backend's preferred language is set to fr before sign-in, so a Language Change
            // dialog appears; confirming it must leave en stored on the backend.
            user.Demographics["AppPreferredLanguage"] = "fr";
            var screen = await RunAsync(server, NewDataDirectory(), Steps(
                When("Language Change[\\s\\S]*\\[(\\d+)\\] button \"OK\"", "tap $1"),
                When("Invite a neighbour")));
            Assert.Equal("en", server.Store.Locked(() => user.Demographics["AppPreferredLanguage"]));
        }

        [Fact]
        public async Task ForegroundSyncShowsASurveyAssignedWhileTheAppRuns()
        {
            await using var server = await StartServerAsync();
            // The task is added while survey 102's card shows; the app then gets the sleep and
            // resume commands, and the newly assigned survey must appear without a further tap.
            await RunAsync(server, NewDataDirectory(), Steps(
                Then(() => Assign(server, 101), When("Invite a neighbour", "sleep")),
                Send("resume"),
                When("Household shopping")));
        }
    }
}
