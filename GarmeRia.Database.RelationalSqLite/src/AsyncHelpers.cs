using System;
using System.Threading.Tasks;

namespace GarmeRia.Database.RelationalSqLite
{
    /// <summary>
    /// Blocks on an async call for the plain (non-async) table and database methods. The task is
    /// started on the thread pool, so a caller holding a synchronization context does not deadlock.
    /// </summary>
    internal static class AsyncHelpers
    {
        public static void RunSync(Func<Task> task)
        {
            Task.Run(task).GetAwaiter().GetResult();
        }

        public static TResult RunSync<TResult>(Func<Task<TResult>> task)
        {
            return Task.Run(task).GetAwaiter().GetResult();
        }
    }
}
