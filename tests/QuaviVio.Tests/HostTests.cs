using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xamarin.Forms;
using Xunit;

namespace QuaviVio.Tests
{
    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection { }

    [Collection("App")]
    public class HostTests
    {
        /// <summary>Console input that gives each next command once the screen printed what it waits for.</summary>
        class ScreenDriven : TextReader
        {
            readonly StringWriter _screen;
            readonly Func<string, string>[] _steps;
            int _next;

            public ScreenDriven(StringWriter screen, params Func<string, string>[] steps)
            {
                _screen = screen;
                _steps = steps;
            }

            public override string ReadLine()
            {
                if (_next == _steps.Length)
                    return null;
                for (var waited = 0; waited < 90000; waited += 100) {
                    string command;
                    lock (_screen)
                        command = _steps[_next](_screen.ToString());
                    if (command != null) {
                        _next++;
                        return command;
                    }
                    Thread.Sleep(100);
                }
                return null;
            }
        }

        class LockedWriter : StringWriter
        {
            public override void WriteLine(string value)
            {
                lock (this)
                    base.WriteLine(value);
            }

            public override void WriteLine() => WriteLine("");
        }

        [Fact]
        public void StartReachesLoginAndAnEmptyPhoneNumberIsRefused()
        {
            var screen = new LockedWriter();
            var data = Directory.CreateTempSubdirectory("quavivio-host").FullName;
            // No backend: the endpoints point at a closed port, the Login screen needs none.
            var args = new[] { "--data", data, "--api", "http://127.0.0.1:9/", "--grpc", "http://127.0.0.1:9" };
            var input = new ScreenDriven(screen,
                s => Regex.Match(s, @"\[(\d+)\] button ""Start""") is var m && m.Success ? "tap " + m.Groups[1].Value : null,
                s => s.Contains("Please enter a phone number.") ? "quit" : null);
            var host = new Thread(() => Host.Program.Run(args, input, screen, Host.App.HostActivity.Start));
            host.Start();
            Assert.True(host.Join(TimeSpan.FromMinutes(3)));
            Device.PlatformServices = null;

            var text = screen.ToString();
            Assert.Contains("LoginPage", text);
            Assert.Matches(@"\[\d+\] picker", text);
            Assert.Matches(@"\[\d+\] entry", text);
            Assert.Contains("Please enter a phone number.", text);
        }
    }
}
