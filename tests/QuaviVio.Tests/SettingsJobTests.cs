/*
 * Drives the Settings pages after sign-in: profile, number and email changes, language, About,
 * FAQ, Contact Us, policy links and log out. Item taps the numbered control whose label sits on
 * the next line, or one line further when the line between holds no bracket. Number returns that
 * control's number without tapping, and After holds a step back until another pattern also shows.
 * Settings and Profile are fixed step lists built on LogIn that tests extend. RunCapturingAsync
 * also returns the console text so launched links can be checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static QuaviVio.Tests.AppDriver;

namespace QuaviVio.Tests
{
    /// <summary>Settings jobs, run through the app against the backend stand-in.</summary>
    [Collection("App")]
    public class SettingsJobTests
    {
        /// <summary>Taps the numbered item whose text stands on its own line below it (settings rows, FAQ rows).</summary>
        static Step Item(string text) => When(@"\[(\d+)\] \(tap\) \w+:[^\n]*\n(?:[^\n\[]*\n)??[ \t]*" + Regex.Escape(text), "tap $1");

        /// <summary>The number of that item on the screen, or null.</summary>
        static string Number(string screen, string text) =>
            Regex.Match(screen, @"\[(\d+)\] \(tap\) \w+:[^\n]*\n(?:[^\n\[]*\n)??[ \t]*" + Regex.Escape(text)) is var m && m.Success ? m.Groups[1].Value : null;

        /// <summary>Takes the step once the screen also shows the pattern.</summary>
        static Step After(string pattern, Step next) => s => Regex.IsMatch(s, pattern) ? next(s) : null;

        /// <summary>
        /// Any number passed here signs in with secret1, which the number-change test relies on
        /// after moving the user to a new number.
        /// </summary>
        static Step[] LogIn(string number = "712000001") => new[] {
            Type("(Phone Number)", number),
            Tap("button \"Start\""),
            Type("(Password)", "secret1"),
            Tap("button \"Login\"")
        };

        // The footer's last button is Settings.
        static readonly Step[] Settings = LogIn().Append(When(@"KES 64\.50[\s\S]*\[(\d+)\] \(tap\) ContentView:(?![\s\S]*ContentView)", "tap $1")).ToArray();

        /// <summary>
        /// Settings waits for the 64.50 balance and taps the last ContentView printed; Profile then
        /// opens User Profile from there.
        /// </summary>
        static readonly Step[] Profile = Settings.Append(Item("User Profile")).ToArray();

        static Server.User Seeded(Server.BackendServer server) => server.Store.Users.Single(u => u.MobileNumber == "254712000001");

        /// <summary>
        /// The console text is read inside try, before the previous writer is restored in finally.
        /// </summary>
        static async Task<(string Screen, string Console)> RunCapturingAsync(Server.BackendServer server, params Step[] steps)
        {
            var console = new StringWriter();
            var previous = Console.Out;
            Console.SetOut(TextWriter.Synchronized(console));
            try {
                return (await RunAsync(server, NewDataDirectory(), steps), console.ToString());
            } finally {
                Console.SetOut(previous);
            }
        }

        [Fact]
        public async Task ProfileShowsNumberMissingEmailLanguageAndTheNumberLock()
        {
            await using var server = await StartServerAsync();
            // Without an email the profile shows "(not provided)" and offers Add Email.
            Seeded(server).Demographics.Remove("Email");
            // A change recorded one day ago is what leaves the 6 days the step waits for.
            Seeded(server).NumberChanges.Add(DateTime.UtcNow.AddDays(-1));
            var screen = await RunAsync(server, NewDataDirectory(), Profile.Concat(new[] {
                After(@"Mobile Nr: 254712000001[\s\S]*\(not provided\)[\s\S]*English", Tap("button \"Update\"")),
                When("You cannot update your number again for 6 days"),
            }).ToArray());
            Assert.Contains("Add Email", screen);
        }

        [Fact]
        public async Task ChangeMobileNumberWithTheSmsCodeThenLogInWithIt()
        {
            await using var server = await StartServerAsync();
            var user = Seeded(server);
            // The current number is entered first to reach "Number already Registered". The new
            // number then gets the wrong code 000000, and after the error the entry still showing
            // 000000 is retyped with the code the store holds. The user returns through the
            // footer's last button, logs out and logs in with the new number.
            await RunAsync(server, NewDataDirectory(), Profile.Concat(new[] {
                Tap("button \"Update\""),
                Type("(Phone Number)", "712000001"),
                Tap("button \"Update\""),
                Tap("button \"Proceed\""),
                After("Number already Registered", Tap("button \"Close\"")),
                Type("(Phone Number)", "712000099"),
                Tap("button \"Update\""),
                Tap("button \"Proceed\""),
                Type("(Enter confirmation code)", "000000"),
                Tap("button \"Continue\""),
                After("confirmation code you provided is not valid", s => Type("000000", server.Store.Codes["254712000099"].Code)(s)),
                Tap("button \"Continue\""),
                When(@"Mobile Nr: 254712000099[\s\S]*\[(\d+)\] \(tap\) ContentView:(?![\s\S]*ContentView)", "tap $1"),
                Item("Log Out"),
            }).Concat(LogIn("712000099")).Append(When("KES 64.50")).ToArray());
            // user was fetched before the run, so the assertion relies on the store updating that
            // same object rather than replacing it.
            Assert.Equal("254712000099", user.MobileNumber);
        }

        [Fact]
        public async Task TheFirstCountryOfTheListCanUpdateTheNumberToo()
        {
            await using var server = await StartServerAsync();
            // Option 0 is Ghana, the first in the list. The last pattern ends at the newline after
            // "Update", so it matches only once the button is no longer marked disabled.
            await RunAsync(server, NewDataDirectory(), Profile.Concat(new[] {
                Tap("button \"Update\""),
                When(@"\[(\d+)\] picker  = ""\+254 Kenya""", "pick $1 0"),
                Type("(Phone Number)", "244123456"),
                When(@"= ""\+233 Ghana""[\s\S]*\[\d+\] button ""Update""\n"),
            }).ToArray());
        }

        [Fact]
        public async Task AddEmailOnlyValidThenLockedFor72Hours()
        {
            await using var server = await StartServerAsync();
            // The invalid address leaves Update disabled. Only then is the valid one typed, saved
            // and confirmed, after which the button next to the new address shows the 72-hour
            // lock.
            await RunAsync(server, NewDataDirectory(), Profile.Concat(new[] {
                When(@"Email:\s*\n[^\n]*\n\[(\d+)\] button", "tap $1"),
                Type("()", "not-an-email"),
                After(@"button ""Update"" \(disabled\)", Type("()", "new@example.org")),
                Tap("button \"Update\""),
                Tap("button \"Proceed\""),
                When(@"new@example\.org\s*\n\[(\d+)\] button", "tap $1"),
                When("You cannot update your email again for 72 hours"),
            }).ToArray());
            Assert.Equal("new@example.org", Seeded(server).Demographics["Email"]);
            Assert.StartsWith("UTCDATE:", Seeded(server).Demographics["Email_ModifiedDate"]);
        }

        [Fact]
        public async Task ChangeLanguageTranslatesAtOnceAndSavesThePreference()
        {
            await using var server = await StartServerAsync();
            // Choosing English, option 0, leaves Update disabled; only then is option 1 picked.
            // The French texts appearing show that the change applied at once.
            await RunAsync(server, NewDataDirectory(), Profile.Concat(new[] {
                Tap("button \"CHANGE\""),
                When(@"\[(\d+)\] picker[^\n]*\n\s*options: 0=English", "pick $1 0"),
                When(@"\[(\d+)\] picker[\s\S]*button ""Update"" \(disabled\)", "pick $1 1"),
                Tap("button \"Update\""),
                When(@"Paramètres[\s\S]*Changer de langue"),
            }).ToArray());
            Assert.Equal("fr", Seeded(server).Demographics["AppPreferredLanguage"]);
        }

        [Fact]
        public async Task AboutShowsVersionAndLaunchesTheBlog()
        {
            await using var server = await StartServerAsync();
            // The release date is matched only by its shape, four digits then two and two, so no
            // particular date is fixed.
            var (_, console) = await RunCapturingAsync(server, Settings.Concat(new[] {
                Item("About QuaviVio"),
                After(@"2\.4\.0\.1\s*\nRelease Date:\s*\n\d{4}/\d\d/\d\d", Item("QuaviVio Blog")),
            }).ToArray());
            Assert.Contains("[launch] https://www.surveyapp.example/community/blog/", console);
        }

        [Fact]
        public async Task FaqExpandsAnAnswerAndItsLastItemLeadsToContact()
        {
            await using var server = await StartServerAsync();
            // Contact Us leads through Proceed to the FAQ; the answer must expand before its last
            // item is tapped to open the contact form.
            await RunAsync(server, NewDataDirectory(), Settings.Concat(new[] {
                Item("Contact Us"),
                Tap("button \"Proceed\""),
                Item("How do I earn with QuaviVio?"),
                After("Each completed survey adds its value", Item("Did not find what you were looking for?")),
                When(@"QuaviVio Help[\s\S]*Survey Issue"),
            }).ToArray());
        }

        /// <summary>Types a bad email into the prompt, taps Proceed, and once nothing changed types the good one.</summary>
        static Step[] EmailPrompt(string bad, string good)
        {
            // Set by the second prompt step and read by the third, which types into the same entry
            // once the screen shows no change.
            string entry = null;
            // Regex.Match yields an empty group while the bad text is not shown, so Proceed is
            // tapped only after it appears. "(screen unchanged)" after that tap means the bad
            // address was refused.
            return new[] {
                When(@"\[(\d+)\] entry """" \(\)", "type $1 " + bad),
                s => (entry = Regex.Match(s, @"\[(\d+)\] entry """ + bad).Groups[1].Value) != "" ? Tap("button \"Proceed\"")(s) : null,
                s => s.Contains("(screen unchanged)") ? $"type {entry} {good}" : null,
                Tap("button \"Proceed\""),
                When(@"press confirm\." + Regex.Escape(good) + @"[\s\S]*\[(\d+)\] button ""Proceed""", "tap $1"),
            };
        }

        [Fact]
        public async Task ContactLoggedInAsksForAValidEmailAndSendsTheMessage()
        {
            await using var server = await StartServerAsync();
            // With no stored email the app asks for one before sending the message.
            Seeded(server).Demographics.Remove("Email");
            await RunAsync(server, NewDataDirectory(), Settings.Concat(new[] {
                Item("Contact Us"),
                Tap("button \"Proceed\""),
                Item("Did not find what you were looking for?"),
                Item("Survey Issue"),
                When(@"Household shopping\s*\n\s*\[(\d+)\]", "tap $1"),
                Type("(Please provide details", "The survey froze"),
                Tap("Click once to Submit"),
            }).Concat(EmailPrompt("not-an-email", "me@example.org")).Append(When("Frequently Asked Questions")).ToArray());
            // Exactly one contact message reached the server, holding the prompted email, the
            // comment and the chosen survey.
            var message = Assert.Single(server.Store.ContactMessages);
            Assert.Equal("me@example.org", (string)message["Email"]);
            Assert.Equal("The survey froze", (string)message["Additional Comments"]);
            Assert.Contains("Household shopping", (string)message["Last Survey"]);
            Assert.Equal("me@example.org", Seeded(server).Demographics["Email"]);
        }

        [Fact]
        public async Task ContactLoggedOutSendsWithTheGivenEmail()
        {
            await using var server = await StartServerAsync();
            // When logged out, Settings is reached from the start screen's StackLayout item, and
            // Contact Us opens the form with no Proceed step.
            await RunAsync(server, NewDataDirectory(), new[] {
                When(@"\[(\d+)\] \(tap\) StackLayout:\s*\n\s*Settings", "tap $1"),
                Item("Contact Us"),
                Type("(Please provide details", "Which number did I use?"),
                Tap("Click once to Submit"),
            }.Concat(EmailPrompt("guest@example", "guest@example.org")).Append(When("Terms of Use")).ToArray());
            var message = Assert.Single(server.Store.ContactMessages);
            Assert.Equal("Not logged in", (string)message["Last Survey"]);
            Assert.Equal("guest@example.org", (string)message["Email"]);
        }

        [Fact]
        public async Task PrivacyPolicyAndTermsLaunchTheirUrls()
        {
            await using var server = await StartServerAsync();
            // Both numbers are read from the same Settings screen, so the second step taps Terms
            // of Use without matching the screen again.
            string terms = null;
            var (_, console) = await RunCapturingAsync(server, Settings.Concat(new Step[] {
                s => Number(s, "Privacy Policy") is string privacy && (terms = Number(s, "Terms of Use")) != null ? "tap " + privacy : null,
                s => "tap " + terms,
            }).ToArray());
            Assert.Contains("[launch] https://m.portal.example/privacypolicy/en/1", console);
            Assert.Contains("[launch] https://m.portal.example/terms-of-use/en/1", console);
        }

        [Fact]
        public async Task LogOutClearsTheUserAndLoggingInAgainWorks()
        {
            await using var server = await StartServerAsync();
            var data = NewDataDirectory();
            // −1 marks a check that never ran, so it fails the assertion distinctly from a nonzero
            // count.
            var keysLeft = -1;
            var logIn = LogIn();
            await RunAsync(server, data, Settings.Concat(new Step[] {
                Item("Log Out"),
                s => {
                    // logIn[0] is the phone-number step. The database is checked only when that
                    // step is ready and the login page shows; then the command is passed on, and
                    // logIn.Skip(1) continues the sign-in.
                    var command = logIn[0](s);
                    if (command == null || !s.Contains("== LoginPage ==")) return null;
                    // Opens the app's SQLite file in this test's data directory; the count covers
                    // the four session keys that log out must remove.
                    using (var db = new SQLite.SQLiteConnection(Path.Combine(data, "QuaviVio.db")))
                        keysLeft = db.ExecuteScalar<int>("select count(*) from key_value where key in ('token','userId','UserInfo','UserBallance')");
                    return command;
                },
            }).Concat(logIn.Skip(1)).Append(When(@"My Tasks[\s\S]*KES 64\.50")).ToArray());
            Assert.Equal(0, keysLeft);
        }
    }
}
