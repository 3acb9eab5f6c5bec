// Stands in for Android starting the app's process: the host's entry point.
using System;
using System.IO;

namespace Host
{
	public static partial class Program
	{
		public static int Main(string[] args)
		{
			var screen = new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true };
			// The app's console log is Android's logcat: it goes to stderr, the screen to stdout.
			Console.SetOut(Console.Error);
			Run(args, Console.In, screen, Host.App.HostActivity.Start);
			return 0;
		}
	}
}
