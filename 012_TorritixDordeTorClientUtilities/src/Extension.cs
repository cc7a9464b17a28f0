using System.Threading.Tasks;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Task helpers for synchronous callers.
    /// </summary>
    public static class Extension
    {
        /// <summary>
        /// Waits for the task and returns its result (an exception of the task is thrown as is).
        /// </summary>
        public static T GetAsyncResult<T>(this Task<T> task, bool continueOnCapturedContext = false)
        {
            return task.ConfigureAwait(continueOnCapturedContext).GetAwaiter().GetResult();
        }
    }
}
