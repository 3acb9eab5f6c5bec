// Stands in for nothing on the phone: tells the console loop when the app has gone quiet (main
// queue empty, no thread-pool work, no HTTP call in flight), so piped commands replay in step.
using System.Diagnostics;
using System.Threading;

namespace Host
{
	public class Idle
	{
		static int _httpInFlight;
		static readonly ActivityListener _http = new ActivityListener {
			ShouldListenTo = source => source.Name == "System.Net.Http",
			Sample = (ref ActivityCreationOptions<ActivityContext> _) => ActivitySamplingResult.PropagationData,
			ActivityStarted = _ => Interlocked.Increment(ref _httpInFlight),
			ActivityStopped = _ => Interlocked.Decrement(ref _httpInFlight),
		};

		readonly MainThread _main;
		readonly Stopwatch _quiet = Stopwatch.StartNew();
		long _work = -1, _completed;

		static Idle() => ActivitySource.AddActivityListener(_http);

		// Pool threads already blocked when the host starts (a test runner's, say) are not the app's.
		readonly int _busyBefore = BusyPoolThreads();

		public Idle(MainThread main) => _main = main;

		static int BusyPoolThreads()
		{
			ThreadPool.GetMaxThreads(out var max, out _);
			ThreadPool.GetAvailableThreads(out var available, out _);
			return max - available;
		}

		public void Reset() => _quiet.Restart();

		/// <summary>True once nothing has run for quietMs.</summary>
		public bool IsIdle(int quietMs)
		{
			var work = _main.WorkDone;
			var completed = ThreadPool.CompletedWorkItemCount;
			if (!_main.IsEmpty || _httpInFlight > 0 || BusyPoolThreads() > _busyBefore || ThreadPool.PendingWorkItemCount > 0
				|| work != _work || completed - _completed > 2)
				_quiet.Restart();
			_work = work;
			_completed = completed;
			return _quiet.ElapsedMilliseconds >= quietMs;
		}
	}
}
