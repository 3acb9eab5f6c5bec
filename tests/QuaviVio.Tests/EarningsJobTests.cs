/*
 * Drives the app through AppDriver against a local backend seeded with one user holding 64.50 KES.
 * It checks the cash screens: refreshing the balance, redeeming airtime within the balance,
 * confirming an email for the PayPal payout, and the rate-app dialog. Each step inspects the
 * printed screen and returns a command such as "tap 3" or "pick 3 0", or null to wait; control
 * numbers come from regex groups on that text. LoggedIn prefixes the sign-in steps, and tests
 * change or read server.Store around the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using static QuaviVio.Tests.AppDriver;

namespace QuaviVio.Tests
{
    /// <summary>Earnings, cash-out, PayPal link and rating, as the seeded user with 64.5 KES.</summary>
    [Collection("App")]
    public class EarningsJobTests
    {
        // The footer's five icons have no text: Menu, Cash, Polls, User, Settings; Cash is the first of the last four.
        static readonly Step FooterCash = When(@"\[(\d+)\] \(tap\) ContentView:\n[^\n]*\n(?:\[\d+\] \(tap\) ContentView:\n[^\n]*\n){3}(?!\[)", "tap $1");

        /// <summary>
        /// The number is typed without its 254 prefix; the store keeps it with the prefix, as User
        /// shows.
        /// </summary>
        static Step[] LoggedIn(params Step[] steps) => new[] {
            Type("(Phone Number)", "712000001"), Tap("button \"Start\""),
            Type("(Password)", "secret1"), Tap("button \"Login\"") }.Concat(steps).ToArray();

        static Server.User User(Server.BackendServer server) => server.Store.Users.Single(u => u.MobileNumber == "254712000001");

        [Fact]
        public async Task CashShowsBalanceAndHistoryAndReloadFetchesAgain()
        {
            await using var server = await StartServerAsync();
            // After opening Cash, the inline step waits for the balance and the history, credits
            // the user and then taps; the last step waits for the new Bonus entry.
            var screen = await RunAsync(server, NewDataDirectory(), LoggedIn(FooterCash,
                s =>
                {
                    // Once the page shows 64.50, the server credits 10 KES; Reload must fetch it.
                    var m = Regex.Match(s, @"\[(\d+)\] \(tap\) Frame:\n[^\n]*\nCurrent Balance:\s+KES 64.50\s+Earned All Time:\s+KES 64.50[\s\S]*Household shopping");
                    if (!m.Success)
                        return null;
                    // 64.50 plus this 10 KES credit gives the 74.50 that both totals must show
                    // after the reload.
                    server.Store.Locked(() => server.Store.Ledger.Add(new Server.LedgerEntry { UserId = User(server).UserId, Amount = 10, Currency = "KES", Description = "Bonus", Date = DateTime.UtcNow, Type = "Credit" }));
                    // The captured number belongs to the Frame printed just above the balance
                    // lines.
                    return "tap " + m.Groups[1].Value;
                },
                When("Bonus")));
            Assert.Matches(@"Current Balance:\s+KES 74.50\s+Earned All Time:\s+KES 74.50", screen);
        }

        [Fact]
        public async Task RedeemFlagsAnAmountAboveTheBalanceAndSendsTheChosenOne()
        {
            await using var server = await StartServerAsync();
            // Option 1 asks for 100 KES, more than 64.50, so the page shows INSUFFICIENT BALANCE.
            // Only then is option 0 chosen, the 50 KES amount that is sent.
            var screen = await RunAsync(server, NewDataDirectory(), LoggedIn(FooterCash, When(@"\[(\d+)\] \(tap\) Frame:\s+\$ Redeem", "tap $1"),
                When(@"Airtime\s+\[(\d+)\] \(tap\) Frame", "tap $1"),
                When(@"\[(\d+)\] picker Select Amount", "pick $1 1"),
                When(@"\[(\d+)\] picker Select Amount = ""100 KES airtime [^\n]*\n[^\n]*\n[^\n]*\n\s*INSUFFICIENT BALANCE\s+Mobile Money", "pick $1 0"),
                Tap("button \"Redeem\""),
                When("Your redeem of 50 KES airtime is on its way")));
            Assert.Matches(@"Current Balance:\s+KES 14.50", screen);
            Assert.Contains(server.Store.Ledger, l => l.Amount == -50 && l.Description == "airtime" && l.Type == "Redeem");
        }

        [Fact]
        public async Task PayPalWithoutLinkedEmailAsksForItChecksItAndCashesOut()
        {
            await using var server = await StartServerAsync();
            // The confirmation is first typed with a different domain so the mismatch error shows,
            // then retyped to match before Proceed is tapped.
            var screen = await RunAsync(server, NewDataDirectory(), LoggedIn(FooterCash, When(@"\[(\d+)\] \(tap\) Frame:\s+\$ Redeem", "tap $1"),
                When(@"PayPal\s+\[(\d+)\] \(tap\) Frame", "tap $1"),
                When(@"\[(\d+)\] picker Select Amount", "pick $1 0"),
                Tap("button \"Redeem\""),
                Type("(name@mail.example)", "amina@example.com"),
                Type("(Confirm PayPal Email)", "amina@example.org"),
                Tap("ButtonBiState"),
                When(@"\[(\d+)\] entry[^\n]*\(Confirm PayPal Email\)(?=[\s\S]*Email address does not match)", "type $1 amina@example.com"),
                When(@"\[(\d+)\] button ""Proceed""\n", "tap $1"),
                When("Your redeem of 20 KES paypal is on its way")));
            Assert.Equal("amina@example.com", User(server).Demographics["PayPalId"]);
            // The ledger records −21 for the 20 KES payout, one more than the chosen amount.
            Assert.Contains(server.Store.Ledger, l => l.Amount == -21 && l.Description == "paypal");
        }

        [Fact]
        public async Task RateAppDeepLinkOpensTheStoreAndStoresDontShowAgain()
        {
            await using var server = await StartServerAsync();
            var console = new StringWriter();
            var stdout = Console.Out;
            // TextWriter.Synchronized serializes writes in case the app writes from more than one
            // thread while the capture is active.
            Console.SetOut(TextWriter.Synchronized(console));
            // Filled by the first dialog step and read by the two steps after it, which tap those
            // numbers without matching the screen again.
            string notNow = null, tick = null;
            try
            {
                // The deep link opens the rate dialog once My Tasks shows. The last step quits
                // only when the store holds a value starting with DONT_SHOW_AGAIN_ under
                // APP_RATING_ACCEPTED_KEY, and waits otherwise.
                await RunAsync(server, NewDataDirectory(), LoggedIn(When("My Tasks", "link navroute=app_rate"),
                    s =>
                    {
                        // Rate, then tick "Don't show again" and Not Now: the dialog's controls print no state, so their numbers are kept.
                        var m = Regex.Match(s, @"\[(\d+)\] button ""Rate our App""\s+\[(\d+)\] button ""Not Now""\s+\[(\d+)\] \(tap\) ButtonBiState");
                        if (!m.Success)
                            return null;
                        notNow = m.Groups[2].Value;
                        tick = m.Groups[3].Value;
                        return "tap " + m.Groups[1].Value;
                    },
                    s => "tap " + tick,
                    s => "tap " + notNow,
                    s => server.Store.Locked(() => User(server).Demographics.GetValueOrDefault("APP_RATING_ACCEPTED_KEY"))?.StartsWith("DONT_SHOW_AGAIN_") == true ? "quit" : null));
            }
            finally
            {
                // Restored in finally so that a failing run does not leave later tests writing
                // into this capture.
                Console.SetOut(stdout);
            }
            // Tapping Rate our App must have printed a launch line for the store listing.
            Assert.Contains("[launch] market://details?id=com.garmeria.quavivio", console.ToString());
        }
    }
}
