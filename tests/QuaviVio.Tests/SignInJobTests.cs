/*
 * Checks the sign-in paths from the start screen: an unknown number leading to registration,
 * password login after a wrong attempt, and password reset with the SMS code. It also covers the
 * terms check, confirmation with a referral code, and the limited logged-out Settings. StartWith
 * types a number and taps Start before the given steps. TypeCode waits for its pattern and types
 * the code the server store holds for the number. Several flows enter the wrong code 000000 first
 * and wait for the error before typing the real one.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static QuaviVio.Tests.AppDriver;

namespace QuaviVio.Tests
{
    [Collection("App")]
    public class SignInJobTests
    {
        /// <summary>
        /// The new user's number as the store keeps it, with the 254 prefix; the app is given
        /// 722334455 with Kenya selected.
        /// </summary>
        const string NewNumber = "254722334455";

        /// <summary>Types the SMS code the server holds for the number into the entry the pattern's group names.</summary>
        static Step TypeCode(Server.BackendServer server, string pattern, string number) =>
            s => Regex.IsMatch(s, pattern) ? When(pattern, "type $1 " + server.Store.Codes[number].Code)(s) : null;

        static Step[] StartWith(string number, params Step[] then) =>
            new[] { Type("(Phone Number)", number), Tap("button \"Start\"") }
                .Concat(then).ToArray();

        [Fact]
        public async Task StartWithANewNumberLeadsToRegistration()
        {
            await using var server = await StartServerAsync();
            // The prepended step taps Start while the number is still empty, which yields "Please
            // enter a phone number."; (?s:.*) lets the pattern span lines.
            var screen = await RunAsync(server, NewDataDirectory(), StartWith("722334455",
                When("I was referred by a friend")).Prepend(When(@"picker  = ""\+254 Kenya""(?s:.*)\[(\d+)\] button ""Start""", "tap $1")).ToArray());
            Assert.Contains("Please enter a phone number.", screen);
            Assert.Contains("Register now!", screen);
        }

        [Fact]
        public async Task LoginWithThePasswordEntersTheTasks()
        {
            await using var server = await StartServerAsync();
            // The wrong password must show the mismatch error; the pattern then types the right
            // one into the Password entry.
            var screen = await RunAsync(server, NewDataDirectory(), StartWith("712000001",
                Type("(Password)", "wrongpass1"), Tap("button \"Login\""),
                When(@"\[(\d+)\] entry[^\n]*\(Password\)(?s:.*)Username and password do not match.", "type $1 secret1"),
                Tap("button \"Login\""),
                When("== TasksPage ==")));
            Assert.Contains("My Tasks", screen);
        }

        [Fact]
        public async Task ResetPasswordWithTheSmsCodeSetsTheNewPassword()
        {
            await using var server = await StartServerAsync();
            // The temporary password is first given as 000000; TypeCode then replaces it with the
            // real code once the invalid-password error shows.
            await RunAsync(server, NewDataDirectory(), StartWith("712000001",
                Tap("Reset it now."),
                When(@"Temporary Password:\n\[(\d+)\] entry", "type $1 000000"),
                When(@"New Password:\n\[(\d+)\] entry", "type $1 newpass1"),
                Type("(Confirm Password)", "newpass1"), Tap("button \"Submit\""),
                TypeCode(server, @"Temporary Password:\n\[(\d+)\] entry(?s:.*)The teporary password is not valid.", "254712000001"), Tap("button \"Submit\""),
                When("== TasksPage ==")));
            Assert.Equal("newpass1", server.Store.UserByNumber("254712000001").Password);
        }

        [Fact]
        public async Task RegisterNeedsTheTermsThenSendsACode()
        {
            await using var server = await StartServerAsync();
            var screen = await RunAsync(server, NewDataDirectory(), StartWith("722334455",
                Type("(At least 6 characters.)", "secret9"), Type("(Confirm Password)", "secret9"),
                When(@"\[(\d+)\] \(tap\) ButtonBiState:\nI confirm", "tap $1"), Send("tap 10"),
                When(@"\[(\d+)\] \(tap\) ButtonBiState:\nI agree[^\n]*\n[^\n]*\n[^\n]*\nYou have to agree to the terms to proceed.", "tap $1"),
                Send("tap 10"), When("confirmation code sent to you via SMS")));
            Assert.Contains("You have to agree to the terms to proceed.", screen);
            // A code held under the new number shows that the SMS step was reached.
            Assert.NotNull(server.Store.Codes[NewNumber].Code);
        }

        [Fact]
        public async Task ConfirmWithTheSmsCodeRegistersTheReferredUser()
        {
            await using var server = await StartServerAsync();
            // The seeded user's referral code, typed in as the new user's referrer.
            var friend = server.Store.UserByNumber("254712000001").ReferralCode;
            await RunAsync(server, NewDataDirectory(), StartWith("722334455",
                Type("(At least 6 characters.)", "secret9"), Type("(Confirm Password)", "secret9"),
                When(@"\[(\d+)\] \(tap\) ButtonBiState:\nI confirm", "tap $1"), Send("tap 6"), Send("tap 9"),
                Type("(Referral Code)", friend), Tap("button \"Register\""),
                Type("(Enter confirmation code)", "000000"), Tap("Finish Registration!"),
                TypeCode(server, @"\[(\d+)\] entry[^\n]*\(Enter confirmation code\)\nConfirmation Code is incorrect or expired.", NewNumber), Tap("Finish Registration!"),
                When("== TasksPage ==")));
            // The store must link the new user to the referrer through that code.
            Assert.Equal(friend, server.Store.UserByNumber(NewNumber).ReferredBy);
        }

        [Fact]
        public async Task LoggedOutSettingsAreLimitedAndChangeTheLanguage()
        {
            await using var server = await StartServerAsync();
            // The logged-out start screen opens a Settings list, whose Change Language picker
            // switches to option 1. The French Paramètres title confirms the switch before the
            // limited items are checked.
            var screen = await RunAsync(server, NewDataDirectory(),
                When(@"\[(\d+)\] \(tap\) StackLayout:\n  Settings", "tap $1"),
                When(@"\[(\d+)\] \(tap\) ContentView:\n[^\n]*\nSettings\n", "tap $1"),
                When(@"\[(\d+)\] \(tap\) StackLayout:\n[^\n]*\n  Change Language", "tap $1"),
                When(@"\[(\d+)\] picker Select Language", "pick $1 1"), Tap("button \"Update\""),
                When("Paramètres"));
            Assert.Contains("Contact Us", screen);
            Assert.DoesNotContain("Log Out", screen);
            Assert.DoesNotContain("User Profile", screen);
        }
    }
}
