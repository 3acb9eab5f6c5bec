using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

// The work-item store and Xamarin.Forms keep process-wide state, and app runs are heavy: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace QuaviVio.Tests
{
    /// <summary>
    /// Runs the real app through stubs/Host against a backend stand-in started on 127.0.0.1 (port 0), and types
    /// each next command once the screen printed since the previous one shows what the step waits for.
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

        /// <summary>
        /// Runs the app (stubs/Host, a process of its own, as the start command runs it) against the server through the
        /// steps and quits; returns what the screen printed. What the host prints, the screen (stdout) and its console (stderr:
        /// the app's log and what the stand-ins print, a launched URL say), is also written to Console.Out.
        /// </summary>
        public static Task<string> RunAsync(Server.BackendServer server, string dataDirectory, params Step[] steps) =>
            RunAsync(server.RestUrl + "/", server.GrpcUrl, dataDirectory, steps);

        /// <summary>Runs the app as above, its endpoints pointed at the given addresses.</summary>
        public static async Task<string> RunAsync(string restUrl, string grpcUrl, string dataDirectory, params Step[] steps)
        {
            var start = new ProcessStartInfo("dotnet") {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
            };
            foreach (var arg in new[] { HostDll, "--data", dataDirectory, "--api", restUrl, "--grpc", grpcUrl })
                start.ArgumentList.Add(arg);
            var screen = new StringBuilder();
            var log = new StringBuilder();
            using var host = Process.Start(start);
            host.OutputDataReceived += (_, e) => {
                if (e.Data == null)
                    return;
                lock (screen)
                    screen.AppendLine(e.Data);
                Console.Out.WriteLine(e.Data);
            };
            host.ErrorDataReceived += (_, e) => {
                lock (log)
                    log.AppendLine(e.Data);
                Console.Out.WriteLine(e.Data);
            };
            host.BeginOutputReadLine();
            host.BeginErrorReadLine();
            int? waiting = null;
            var from = 0;
            for (var next = 0; next < steps.Length && waiting == null && !host.HasExited; next++) {
                string command = null;
                for (var waited = 0; command == null && waited < 60000 && !host.HasExited; waited += 100) {
                    string text;
                    lock (screen)
                        text = screen.ToString();
                    command = steps[next](text.Substring(from));
                    if (command == null)
                        await Task.Delay(100);
                    else
                        from = text.Length;
                }
                if (command == null)
                    waiting = next;
                else
                    await host.StandardInput.WriteLineAsync(command);
            }
            if (!host.HasExited)
                await host.StandardInput.WriteLineAsync("quit");
            if (!host.WaitForExit(60000))
                host.Kill(true);
            host.WaitForExit();
            if (waiting != null)
                throw new Xunit.Sdk.XunitException($"Step {waiting} was not reached. Screen:\n{screen}\nLog:\n{log}");
            lock (screen)
                return screen.ToString();
        }

        /// <summary>The host as its own build put it, beside this test's build (same configuration).</summary>
        static readonly string HostDll = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory,
            "../../../../../stubs/Host/bin", new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, "net10.0/Host.dll"));

        public static Task<Server.BackendServer> StartServerAsync() =>
            Server.BackendServer.StartAsync(new[] { "--rest-port", "0", "--grpc-port", "0" });

        public static string NewDataDirectory() => Directory.CreateTempSubdirectory("quavivio-app").FullName;
    }
}
