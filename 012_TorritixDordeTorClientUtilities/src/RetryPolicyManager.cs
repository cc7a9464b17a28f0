using System;
using System.Threading.Tasks;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Runs an action again while its result asks for it.
    /// </summary>
    public static class RetryPolicyManager
    {
        /// <summary>
        /// Runs action on the thread pool, again while the RetryWhen condition holds for its result
        /// and the attempt number, for at most RetryAttempts runs in all; the last result is
        /// returned. An exception of the action ends the runs.
        /// </summary>
        public static Task<T> ExecuteAsync<T>(Func<T> action, Action<RetryOptions<T>> configure)
        {
            var options = new RetryOptions<T>();
            configure?.Invoke(options);
            return Task.Run(() =>
            {
                for (int attempt = 1; ; attempt++)
                {
                    T result = action();
                    if (attempt >= options.Attempts || options.Condition == null || !options.Condition(result, attempt))
                    {
                        return result;
                    }
                }
            });
        }
    }

    /// <summary>
    /// When to run an action again, and how often at most.
    /// </summary>
    public class RetryOptions<T>
    {
        internal Func<T, int, bool> Condition { get; private set; }

        internal int Attempts { get; private set; } = 1;

        public RetryOptions<T> RetryWhen(Func<T, int, bool> condition)
        {
            Condition = condition;
            return this;
        }

        public RetryOptions<T> RetryAttempts(int attempts)
        {
            Attempts = attempts;
            return this;
        }
    }
}
