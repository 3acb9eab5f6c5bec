/*
 * Wraps delegates so that a burst of calls runs the wrapped delegate only once, after a quiet
 * period (750 ms by default) passes with no newer call. Each wrapper keeps its own
 * CancellationTokenSource in the closure. Every call cancels the pending delay and starts a new
 * one, and only a delay that finishes uncancelled invokes the delegate, on a thread-pool thread,
 * with the arguments of that last call. The Func versions also return a Task that completes with
 * the result of that one run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace GarmeRia.Core.Extensions
{
    public static class ReflectionExtentions
    {

        /// <summary>
        /// Example with the default 750 ms: calls at 0, 300 and 600 ms cancel the first two delays,
        /// so the action runs once, at about 1350 ms.
        /// </summary>
        public static Action Debounce(this Action action, int milliseconds = 750)
        {
            CancellationTokenSource cancelTokenSource = null;

            return () =>
            {
                cancelTokenSource?.Cancel();
                cancelTokenSource = new CancellationTokenSource();

                Task.Delay(milliseconds, cancelTokenSource.Token)
                    .ContinueWith(t =>
                    {
                        // A cancelled delay completes as Canceled, not successfully, so a
                        // superseded call falls through here and does nothing.
                        if (t.IsCompletedSuccessfully)
                        {
                            action();
                        }
                    }, TaskScheduler.Default);
            };
        }


        public static Action<T> Debounce<T>(this Action<T> func, int milliseconds = 750)
        {
            CancellationTokenSource cancelTokenSource = null;

            return arg =>
            {
                cancelTokenSource?.Cancel();
                cancelTokenSource = new CancellationTokenSource();

                Task.Delay(milliseconds, cancelTokenSource.Token)
                    .ContinueWith(t =>
                    {
                        if (t.IsCompletedSuccessfully)
                        {
                            func(arg);
                        }
                    }, TaskScheduler.Default);
            };
        }


        public static Action<T, T2> Debounce<T, T2>(this Action<T, T2> func, int milliseconds = 750)
        {
            CancellationTokenSource cancelTokenSource = null;

            return (arg, arg2) =>
            {
                cancelTokenSource?.Cancel();
                cancelTokenSource = new CancellationTokenSource();

                Task.Delay(milliseconds, cancelTokenSource.Token)
                    .ContinueWith(t =>
                    {
                        if (t.IsCompletedSuccessfully)
                        {
                            func(arg, arg2);
                        }
                    }, TaskScheduler.Default);
            };
        }


        public static Action<T, T2, T3> Debounce<T, T2, T3>(this Action<T, T2, T3> func, int milliseconds = 750)
        {
            CancellationTokenSource cancelTokenSource = null;

            return (arg, arg2, arg3) =>
            {
                if (cancelTokenSource != null)
                {
                    cancelTokenSource.Cancel();
                }

                cancelTokenSource = new CancellationTokenSource();

                Task.Delay(milliseconds, cancelTokenSource.Token)
                    .ContinueWith(t =>
                    {
                        if (t.IsCompletedSuccessfully)
                        {
                            func(arg, arg2, arg3);
                        }
                    }, TaskScheduler.Default);
            };
        }


        public static Func<T1, Task<T2>> Debounce<T1, T2>(this Func<T1, T2> func, int milliseconds = 750)
        {
            CancellationTokenSource cancelTokenSource = null;
            // Every caller's TaskCompletionSource is queued here, including those whose own delay
            // is later cancelled. They all stay pending until a later run completes them.
            var tcSources = new List<TaskCompletionSource<T2>>();
            object tcsLock = new object();

            return arg =>
            {
                cancelTokenSource?.Cancel();
                cancelTokenSource = new CancellationTokenSource();

                var tcSource = new TaskCompletionSource<T2>();
                lock (tcsLock)
                {
                    tcSources.Add(tcSource);
                }

                Task.Delay(milliseconds, cancelTokenSource.Token)
                    .ContinueWith(t =>
                    {
                        // The lock guards the shared list while new calls add sources and a
                        // finished delay completes them.
                        lock (tcsLock)
                        {
                            if (t.IsCompletedSuccessfully)
                            {
                                T2 result;
                                try
                                {
                                    // Example: calls f(1) and f(2) made 100 ms apart both receive
                                    // the result of f(2), because the first call's task is still
                                    // waiting in the list.
                                    result = func(arg);
                                }
                                catch (Exception ex)
                                {
                                    // If the delegate throws, that same exception faults every
                                    // queued task and the list is emptied, so the next burst
                                    // starts fresh.
                                    foreach (var source in tcSources)
                                    {
                                        source.SetException(ex);
                                    }
                                    tcSources.Clear();
                                    return;
                                }
                                foreach (var source in tcSources)
                                {
                                    source.SetResult(result);
                                }
                                tcSources.Clear();
                            }
                        }
                    }, TaskScheduler.Default);

                return tcSource.Task;
            };
        }

        public static Func<T1, T2, Task<T3>> Debounce<T1, T2, T3>(this Func<T1, T2, T3> func, int milliseconds = 750)
        {
            // Packs the two arguments into a tuple so the single-argument Func overload provides
            // the debouncing and the shared result.
            var debounced = new Func<(T1, T2), T3>(args => func(args.Item1, args.Item2)).Debounce(milliseconds);
            return (arg1, arg2) => debounced((arg1, arg2));
        }
    }
}
