// Stands in for Android running the app: its main thread and the Forms platform, then the start.
using System;
using System.IO;
using Xamarin.Forms;

namespace Host
{
	public static partial class Program
	{
		/// <summary>Runs the app on the calling thread, which becomes its main thread, until quit or the end of input.</summary>
		public static void Run(string[] args, TextReader input, TextWriter output, Action<string[], ConsoleLoop, TextWriter> start)
		{
			var main = new MainThread();
			main.Attach();
			main.OnError = e => Console.WriteLine("Unhandled exception on the main thread: " + e);
			FormsPlatform.Init(main);
			var loop = new ConsoleLoop(main, output);
			main.Enqueue(() => start(args, loop, output));
			loop.Run(input);
			// Leaving the app: it goes to the background (the activity stops).
			if (Application.Current != null)
				loop.Commands["sleep"]("");
		}
	}
}
