// Stands in for Android's main Looper and the user's finger: runs the main-thread queue, prints the
// screen when it changed and the app is idle, and reads one command a line from the input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xamarin.Forms;

namespace Host
{
	public class ConsoleLoop
	{
		public const int QuietMs = 400;
		public const int MaxWaitMs = 30000;

		readonly MainThread _main;
		readonly Idle _idle;
		readonly TextWriter _output;
		public readonly Screen Screen = new Screen();
		/// <summary>Commands of the app's start (link, push, js, sleep, resume): name to handler of the rest of the line; returns an error or null.</summary>
		public readonly Dictionary<string, Func<string, string>> Commands = new Dictionary<string, Func<string, string>>();

		public ConsoleLoop(MainThread main, TextWriter output)
		{
			_main = main;
			_idle = new Idle(main);
			_output = output;
		}

		bool _quit;

		/// <summary>The app closed itself (Android would finish the activity).</summary>
		public void Quit() => _quit = true;

		public void Run(TextReader input)
		{
			var lines = new BlockingCollection<string>();
			new Thread(() => {
				string line;
				while ((line = input.ReadLine()) != null)
					lines.Add(line);
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();

			string shown = null;
			bool rendered = false, commandDone = false;
			long ticks = -1;
			var waited = Stopwatch.StartNew();
			while (true) {
				_main.RunFor(20);
				if (_quit)
					return;
				if (!_idle.IsIdle(QuietMs) && waited.ElapsedMilliseconds < MaxWaitMs) {
					rendered = false;
					continue;
				}
				if (!rendered || ticks != _main.TimerTicks) {
					rendered = true;
					ticks = _main.TimerTicks;
					var text = Screen.Render();
					if (text != shown) {
						_output.WriteLine(text);
						foreach (var note in Screen.TakeNotes())
							_output.WriteLine(note);
						_output.WriteLine();
						shown = text;
					} else if (commandDone) {
						_output.WriteLine("(screen unchanged)");
					}
					commandDone = false;
				}
				if (!lines.TryTake(out var command)) {
					if (lines.IsCompleted)
						return;
					continue;
				}
				_output.WriteLine("> " + command);
				string error;
				try {
					error = Execute(command.Trim());
				} catch (Exception e) {
					error = e.GetType().Name + ": " + e.Message;
				}
				if (error == "quit")
					return;
				if (error != null)
					_output.WriteLine("! " + error);
				_idle.Reset();
				waited.Restart();
				rendered = false;
				commandDone = true;
			}
		}

		string Execute(string line)
		{
			var parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0)
				return null;
			var rest = parts.Length > 1 ? parts[1] : "";
			switch (parts[0]) {
				case "tap":
				case "type":
				case "pick":
				case "check":
					var args = rest.Split(' ', 2);
					if (!int.TryParse(args[0], out var n))
						return "usage: " + parts[0] + " N" + (parts[0] == "type" ? " TEXT" : parts[0] == "pick" ? " INDEX" : "");
					return Screen.Act(parts[0], n, args.Length > 1 ? args[1] : "");
				case "back":
					// Not handled by the page: Android would finish the activity.
					return Application.Current.MainPage.SendBackButtonPressed() ? null : "back not handled by the app (Android would close it)";
				case "quit":
					return "quit";
			}
			if (Commands.TryGetValue(parts[0], out var handler))
				return handler(rest);
			return "commands: tap N, type N TEXT, pick N INDEX, check N, back, js NAME [JSON], link KEY=VALUE..., push TITLE BODY [KEY=VALUE...], sleep, resume, quit";
		}
	}
}
