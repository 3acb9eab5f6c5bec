// Stands in for Android's main (UI) thread Looper: one queue of actions run by the console loop,
// with a SynchronizationContext so awaits on the main thread come back to it, as on Android.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Host
{
	public class MainThread : SynchronizationContext
	{
		readonly BlockingCollection<(Action action, bool fromTimer)> _queue = new BlockingCollection<(Action, bool)>();

		public Thread Thread { get; private set; }
		/// <summary>Actions run that did not come from a timer: the app's own work.</summary>
		public long WorkDone;
		/// <summary>Actions run that came from a timer (Device.StartTimer).</summary>
		public long TimerTicks;

		public Action<Exception> OnError;

		public bool IsCurrent => Thread.CurrentThread == Thread;
		public bool IsEmpty => _queue.Count == 0;

		public void Attach()
		{
			Thread = Thread.CurrentThread;
			SetSynchronizationContext(this);
		}

		public void Enqueue(Action action, bool fromTimer = false) => _queue.Add((action, fromTimer));

		public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));

		public override void Send(SendOrPostCallback d, object state)
		{
			if (IsCurrent) {
				d(state);
				return;
			}
			using (var done = new ManualResetEventSlim()) {
				Enqueue(() => { try { d(state); } finally { done.Set(); } });
				done.Wait();
			}
		}

		public override SynchronizationContext CreateCopy() => this;

		/// <summary>Runs queued actions until the queue stays empty for the given time.</summary>
		public void RunFor(int waitMs)
		{
			while (_queue.TryTake(out var item, waitMs)) {
				if (item.fromTimer)
					Interlocked.Increment(ref TimerTicks);
				else
					Interlocked.Increment(ref WorkDone);
				try {
					item.action();
				} catch (Exception e) {
					// Android would end the app here; the host reports it and goes on.
					OnError?.Invoke(e);
				}
				waitMs = 0;
			}
		}
	}
}
