/*
 * Drives the app end to end against a test backend through system jobs: update prompts, deep
 * links, a network that answers with a sign-in page, in-app notifications and the developer
 * settings screen. Each test passes RunAsync a list of steps, each a function of the screen text
 * that returns a command or null. When steps wait on a pattern and can put a captured control
 * number into their command. ConsoleOfRunAsync catches console output while the app runs, so steps
 * can also wait on launched links or on the server's lines.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static QuaviVio.Tests.AppDriver;

namespace QuaviVio.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, and that matters here because
    /// ConsoleOfRunAsync swaps the process-wide Console.Out.
    /// </summary>
    [Collection("App")]
    public class SystemJobTests
    {
        /// <summary>
        /// Fields are found by their labels and buttons by their text; Start is tapped before the
        /// password is typed.
        /// </summary>
        static readonly Step[] SignIn =
        {
            Type("(Phone Number)", "712000001"),
            Tap("button \"Start\""),
            Type("(Password)", "secret1"),
            Tap("button \"Login\""),
        };

        /// <summary>Runs the app with the console (launched links, the server's lines) caught; steps may wait on it.</summary>
        static async Task ConsoleOfRunAsync(Server.BackendServer server, Func<StringWriter, Step[]> steps)
        {
            // The caught writer is wrapped as synchronized because the app and the server may
            // write to it from other threads, while steps get the unwrapped writer so they can
            // read what was caught.
            var console = new StringWriter();
            var previous = Console.Out;
            Console.SetOut(TextWriter.Synchronized(console));
            try {
                await RunAsync(server, NewDataDirectory(), steps(console));
            } finally {
                // Console.Out is restored even when the run throws, so later tests do not keep
                // writing into this test's writer.
                Console.SetOut(previous);
            }
        }

        [Fact]
        public async Task SuggestedUpdateIsPromptedAtLoginTasksAndBlockedFooterAndUpdateOpensTheStore()
        {
            await using var server = await StartServerAsync();
            // The backend's version value is set before the app starts, so the first screen asks
            // about an update, which the first step declines.
            server.Store.Data.Version.Version = 400;
            // After sign-in the update prompt shows again over the task list and is declined; the
            // run quits once the console shows the store page being launched.
            await ConsoleOfRunAsync(server, console => new[] {
                Tap("button \"No, Thanks\"") }.Concat(SignIn).Concat(new[] {
                When(@"== TasksPage ==[\s\S]*New Update Available[\s\S]*\[(\d+)\] button ""No, Thanks""", "tap $1"),
                // the footer's User (Refer) button, blocked from Optional on: the one before Settings, the last control
                When(@"\[(\d+)\] \(tap\) ContentView:[^\[]*\[\d+\] \(tap\) ContentView:[^\[]*$", "tap $1"),
                Tap("button \"Update\""),
                s => console.ToString().Contains("[launch] https://play.google.com/store/apps/details?id=com.garmeria.quavivio") ? "quit" : null }).ToArray());
        }

        [Fact]
        public async Task DeepLinksAreDroppedLoggedOutAndLandOnTheirPagesWhenLoggedIn()
        {
            await using var server = await StartServerAsync();
            // Survey 102's task supplies a real poll state id for the links.
            var task = server.Store.Tasks.First(t => t.Survey.PollId == 102);
            // While the picker shows, the user is logged out, so the first link must leave the
            // screen unchanged; the phone number is then typed by control number, which is why the
            // sign-in skips its own first step.
            await ConsoleOfRunAsync(server, console => new[] {
                When(@"\[\d+\] picker", "link navroute=earnings"),
                When("screen unchanged", "type 2 712000001") }.Concat(SignIn.Skip(1)).Concat(new[] {
                When("== TasksPage ==", "link navroute=earnings"),
                When("== RedeemPage ==", "link navroute=app_rate"),
                When("Enjoying QuaviVio\\?", "link navroute=no_such_route"),
                When("== TasksPage ==", "link navroute=settings"),
                // a navroute beside a poll state id is kept, not turned into load_survey
                When("== SettingsPage ==", $"link navroute=earnings userPollStateId={task.Id}"),
                When("== RedeemPage ==", $"link userPollStateId={task.Id} pollId=102"),
                // load_survey refreshes the tasks and opens the task: its poll is fetched
                s => console.ToString().Contains("FetchPoll poll 102") ? "quit" : null }).ToArray());
        }

        [Fact]
        public async Task StartOnANetworkThatAnswersWithASignInPageReachesTheLoginPage()
        {
            using var portal = new BaseTests.TestServer(Enumerable.Repeat((200, "<html>Sign in to the network</html>"), 10).ToArray());
            // Both endpoints point at a server that answers with the same HTML sign-in page, ten
            // copies of it; the app must still reach its login page with Start showing.
            await RunAsync(portal.Url, portal.Url, NewDataDirectory(), When(@"== LoginPage ==[\s\S]*button ""Start"""));
        }

        [Fact]
        public async Task InAppNotificationAcceptFollowsItsDeepLink()
        {
            await using var server = await StartServerAsync();
            // A push while the task list shows brings a dialog with the title, the body and a Go
            // button; Go follows the earnings route to the redeem page.
            await RunAsync(server, NewDataDirectory(), SignIn.Concat(new[] {
                When("== TasksPage ==", "push \"New task\" \"A survey waits\" navroute=earnings"),
                When(@"SystemNotificationDialog:\s+New task[^\[]*\[\d+\] \(tap\)[^\[]*A survey waits\s+\[(\d+)\] button ""Go""", "tap $1"),
                When("== RedeemPage ==") }).ToArray());
        }

        [Fact]
        public async Task DeveloperScreenStoresEndpointAndVersionForTheNextStart()
        {
            await using var server = await StartServerAsync();
            // A second backend whose version message marks answers as coming from it.
            await using var custom = await StartServerAsync();
            custom.Store.Data.Version.Message = "asked the custom endpoint";
            // Both runs share this data directory, so the endpoint and the version set in the
            // first run are read when the app starts again.
            var data = NewDataDirectory();
            var unlock = new[] {
                When(@"\[(\d+)\] \(tap\) StackLayout:\s+Settings", "tap $1"),
                When(@"\[(\d+)\] \(tap\) SettingItem:[^\[]*About QuaviVio", "tap $1"),
                When(@"\[(\d+)\] \(tap\) SettingItem:[^\[]*About QuaviVio\s+App Version", "tap $1") }
                // the About row ([1]) 9 more times within 15 s: the screen stays unchanged till the last
                .Concat(Enumerable.Repeat(Send("tap 1"), 9))
                .Concat(new[] { When(@"\[(\d+)\] \(tap\) ContentView:\n\[", "tap $1") });
            // The endpoint dialog must show the current backend; a non-integer version and an
            // empty endpoint are each rejected with an OK dialog before the custom endpoint is set
            // and checked.
            await RunAsync(server, data, unlock.Concat(new[] {
                When(@"\[(\d+)\] \(tap\) Frame:[^\[]*info", "tap $1"),
                When("Endpoint: " + server.RestUrl + @"/[\s\S]*\[(\d+)\] button ""OK""", "tap $1"),
                Type("\"365\"", "4x0"),
                Tap("button \"Set\""),
                When(@"needs to be an integer[\s\S]*\[(\d+)\] button ""OK""", "tap $1"),
                Type(server.RestUrl, ""),
                When(@"\[(\d+)\] button ""Set""\n\[\d+\] button ""Reset", "tap $1"),
                When(@"needs to have a value[\s\S]*\[(\d+)\] button ""OK""", "tap $1"),
                Type(server.RestUrl, custom.RestUrl + "/"),
                When(@"\[(\d+)\] button ""Set""\n\[\d+\] button ""Reset", "tap $1"),
                // a set value leaves the screen unchanged: the version entry and Check Version by their places
                Send("type 3 300"),
                Tap("button \"Set\""),
                Send("tap 11"),
                When("Update: Optional[^\\[]*\\[\\d+\\] \\(tap\\)[^\\[]*asked the custom endpoint") }).ToArray());
            // the next start asks the custom endpoint with version 300
            await RunAsync(server, data, When("New Update Available[\\s\\S]*asked the custom endpoint"));
        }
    }
}
