/*
 * Decides where an action runs relative to the UI thread. If the action is already on the wanted
 * side, it runs inline and synchronously. Otherwise it is queued to the main thread or the thread
 * pool, and the call returns at once.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace GarmeRia.Device.Extensions
{
	public static class ThreadHelper
	{
		public static bool OnUiThread
		{
			get
			{
				return MainThread.IsMainThread;
			}
		}

		public static void ForceOnUiThread(Action function)
		{
			Xamarin.Forms.Device.BeginInvokeOnMainThread(function);
		}

		public static void RunOffUiThread(Action function)
		{
			if (OnUiThread == false)
			{
				function.Invoke();
				return;
			}

			RunOnNewBackgroundThread(function);
		}

		public static void RunOnUiThread(Action function)
		{
			if (OnUiThread == true)
			{
				function.Invoke();
				return;
			}
			ForceOnUiThread(function);
		}

		public static int GetThreadId()
		{
			return System.Threading.Thread.CurrentThread.ManagedThreadId;
		}

        public static void RunOnNewBackgroundThread(Action function)
        {
			Task.Run(function);
        }
    }
}
