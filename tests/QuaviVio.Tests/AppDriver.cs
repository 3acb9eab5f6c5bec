using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

// The app, Xamarin.Forms and the work-item store keep process-wide state: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace QuaviVio.Tests
{
    /// <summary>
    /// Runs the real app through stubs/Host against a backend stand-in started on 127.0.0.1 (port 0), and types
    /// each next command once the screen printed since the previous one shows what the step waits for.
    /// Tests that use it belong to the "App" collection: the app and Xamarin.Forms keep process-wide state.
    /// </summary>
    public static class AppDriver
    {
        public delegate string Step(string screenSinceLastCommand);

        /// <summary>Waits for the pattern, then sends the command ($1.. take the match's groups), or quits when it is null.</summary>
        public static Step When(string pattern, string command = null) =>
            s => Regex.Match(s, pattern) is var m && m.Success ? m.Result(command ?? "quit") : null;

        /// <summary>Taps the numbered control whose line holds the text.</summary>
        public static Step Tap(string text) => When(@"\[(\d+)\][^\n]*" + Regex.Escape(text), "tap $1");

        /// <summary>Types into the numbered entry whose line holds the text (its value or placeholder).</summary>
        public static Step Type(string text, string value) => When(@"\[(\d+)\] (?:entry|editor)[^\n]*" + Regex.Escape(text), "type $1 " + value);

        /// <summary>Ticks the numbered check box or switch whose line holds the text.</summary>
        public static Step Check(string text) => When(@"\[(\d+)\] (?:checkbox|switch)[^\n]*" + Regex.Escape(text), "check $1");

        /// <summary>Sends a command as soon as the app is idle.</summary>
        public static Step Send(string command) => s => command;

        /// <summary>Starts a backend stand-in, runs the app against it through the steps and quits; returns what the screen printed.</summary>
        public static async Task<string> RunAsync(Server.BackendServer server, string dataDirectory, params Step[] steps)
        {
            var screen = new LockedWriter();
            var args = new[] { "--data", dataDirectory, "--api", server.RestUrl + "/", "--grpc", server.GrpcUrl };
            var input = new ScreenDriven(screen, steps);
            var host = new Thread(() => Host.Program.Run(args, input, screen, Host.App.HostActivity.Start));
            host.Start();
            // A thread of its own: a blocked pool thread would keep the host from ever seeing the app idle.
            await Task.Factory.StartNew(() => host.Join(TimeSpan.FromMinutes(4)), TaskCreationOptions.LongRunning);
            Device.PlatformServices = null;
            if (input.Waiting != null)
                throw new Xunit.Sdk.XunitException($"Step {input.Waiting} was not reached. Screen:\n{screen}");
            return screen.ToString();
        }

        public static Task<Server.BackendServer> StartServerAsync() =>
            Server.BackendServer.StartAsync(new[] { "--rest-port", "0", "--grpc-port", "0" });

        public static string NewDataDirectory() => Directory.CreateTempSubdirectory("quavivio-app").FullName;

        /// <summary>Console input that gives each next command once the screen shows what its step waits for.</summary>
        class ScreenDriven : TextReader
        {
            readonly LockedWriter _screen;
            readonly Step[] _steps;
            int _next, _from;

            public int? Waiting { get; private set; }

            public ScreenDriven(LockedWriter screen, Step[] steps)
            {
                _screen = screen;
                _steps = steps;
            }

            public override string ReadLine()
            {
                if (_next == _steps.Length)
                    return "quit";
                for (var waited = 0; waited < 60000; waited += 100) {
                    string text;
                    lock (_screen)
                        text = _screen.ToString();
                    var command = _steps[_next](text.Substring(_from));
                    if (command != null) {
                        _next++;
                        _from = text.Length;
                        return command;
                    }
                    Thread.Sleep(100);
                }
                Waiting = _next;
                return "quit";
            }
        }

        class LockedWriter : StringWriter
        {
            public override void Write(char value) { lock (this) base.Write(value); }
            public override void Write(string value) { lock (this) base.Write(value); }
            public override void WriteLine(string value) { lock (this) base.WriteLine(value); }
            public override void WriteLine() => WriteLine("");
            public override string ToString() { lock (this) return base.ToString(); }
        }
    }
}
