/*
 * Checks the referral pages as the seeded user: signing in, opening the footer's User page,
 * copying and sharing the code, and listing a friend who registered with it. The expected code is
 * read from the server store, so the test does not depend on its value. The clipboard and share
 * output the app prints is captured from the console.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;
using static QuaviVio.Tests.AppDriver;

namespace QuaviVio.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, which matters here because they
    /// swap Console.Out.
    /// </summary>
    [Collection("App")]
    public class ReferJobTests
    {
        // Signs the seeded Kenyan user in and taps the footer's User item (the one before Settings, the last).
        static readonly Step[] SignInAndOpenRefer =
        {
            Type("(Phone Number)", "712000001"),
            Tap("button \"Start\""),
            Type("(Password)", "secret1"),
            Tap("button \"Login\""),
            When(@"My Tasks[\s\S]*\[(\d+)\] \(tap\) ContentView:[^\[]+\[\d+\] \(tap\) ContentView:[^\[]*$", "tap $1"),
        };

        /// <summary>
        /// Single throws unless exactly one user has the seeded number.
        /// </summary>
        static string CodeOfSeededUser(Server.BackendServer server) =>
            server.Store.Users.Single(u => u.MobileNumber == "254712000001").ReferralCode;

        [Fact]
        public async Task ReferHomeShowsCopiesAndSharesTheReferralCode()
        {
            await using var server = await StartServerAsync();
            var code = CodeOfSeededUser(server);
            var console = Console.Out;
            var shared = new StringWriter();
            // Capture starts before RunAsync and is undone in finally, so the copy and share lines
            // land in shared.
            Console.SetOut(shared);
            try
            {
                await RunAsync(server, NewDataDirectory(), SignInAndOpenRefer.Concat(new[] {
                    When("Your Code: +" + code + @"[\s\S]*\[(\d+)\] button ""Copy Code""", "tap $1"),
                    When(@"You have copied the code[\s\S]*\[(\d+)\] button ""OK""", "tap $1"),
                    Tap("button \"Share Code\"") }).ToArray());
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("[clipboard] " + code, shared.ToString());
            // The share text must carry the code and lang=en in the invite query.
            Assert.Contains($"https://m.portal.example/home/invite?name=a+friend&referralcode={code}&lang=en", shared.ToString());
        }

        [Fact]
        public async Task HistoryListsAFriendRegisteredWithTheCode()
        {
            await using var server = await StartServerAsync();
            using var http = new HttpClient { BaseAddress = new Uri(server.RestUrl) };
            Task<HttpResponseMessage> Post(string path, object body) =>
                http.PostAsync(path, new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json"));
            // Asking for a confirmation makes the store hold a code for the number, which is read
            // back for registration.
            await Post("api/users/confirm/send", new { MobileNumber = "254722334455" });
            var registered = await Post("api/users/register", new
            {
                ConfirmationCode = server.Store.Codes["254722334455"].Code,
                ReferralCode = CodeOfSeededUser(server),
                User = new { MobileNumber = "254722334455", Password = "secret2", Country = "Kenya" }
            });
            // Registration must succeed before the app starts, so the History tab has a friend to
            // list.
            registered.EnsureSuccessStatusCode();

            var screen = await RunAsync(server, NewDataDirectory(), SignInAndOpenRefer.Concat(new[] {
                When(@"\[(\d+)\] \(tap\) CommunitySelector:\s+History", "tap $1"),
                When(@"\[(\d+)\] \(tap\) Grid:\s+254722334455\s+PENDING", "tap $1"),
                When("Full Registration Pending") }).ToArray());
            Assert.Contains("Please remind your friends/family", screen);
        }
    }
}
