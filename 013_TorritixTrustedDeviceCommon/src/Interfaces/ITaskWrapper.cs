using System;
using System.Threading;
using System.Threading.Tasks;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Task interface
    /// </summary>
    public interface ITaskWrapper : IDisposable
    {
        /// <summary>
        /// Task object
        /// </summary>
        Task Task { get; }

        /// <summary>
        ///  Gets the Exception that caused the Task to end prematurely
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        ///  Gets whether this Task instance has completed execution due to being canceled.
        /// </summary>
        bool IsCancelled { get; }

        /// <summary>
        /// Gets whether this Task has completed
        /// </summary>
        bool IsCompleted { get; }

        /// <summary>
        /// Gets whether the Task completed due to an unhandled exception.
        /// </summary>
        bool IsFaulted { get; }

        /// <summary>
        /// Exception handler method for the Task ContinueWith
        /// </summary>
        Action<Exception> OnContinueTaskUnhandledException { get; set; }

        /// <summary>
        /// Starts the task on the default scheduler
        /// </summary>
        /// <param name="taskScheduler">Task scheduler</param>
        void Start(TaskScheduler taskScheduler = null);

        /// <summary>
        /// Waits for the Task to complete execution within a time interval and cancellationToken
        /// </summary>
        /// <param name="timespan">Time interval</param>
        /// <param name="cancellationToken">Cancellation token</param>
        void Wait(TimeSpan? timespan = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Creates a continuation that executes asynchronously when the target Task completes 
        /// </summary>
        /// <param name="continueTask">Continuation action</param>
        /// <param name="taskContinuationOptions">Task continuation options</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>New ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper ContinueWith(Action<ITaskWrapper, CancellationToken> continueTask, TaskContinuationOptions taskContinuationOptions, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Creates a continuation that executes asynchronously when the target Task completes 
        /// </summary>
        /// <param name="continueTask">Continuation action</param>
        /// <param name="taskContinuationOptions">Task continuation options</param>
        /// <param name="taskScheduler">TaskScheduler to use to start execution</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>New ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper ContinueWith(Action<ITaskWrapper, CancellationToken> continueTask, TaskContinuationOptions taskContinuationOptions, TaskScheduler taskScheduler, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Creates a continuation that executes asynchronously when the target Task completes
        /// </summary>
        /// <typeparam name="TResult">Type of ICancellableTaskWrapper Result</typeparam>
        /// <param name="continueTask">Continuation action</param>
        /// <param name="taskContinuationOptions">Task continuation options</param>
        /// <param name="taskScheduler">TaskScheduler to use to start execution</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>New ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper<TResult> ContinueWith<TResult>(Func<ITaskWrapper, CancellationToken, TResult> continueTask, TaskContinuationOptions taskContinuationOptions, TaskScheduler taskScheduler, CancellationToken? cancellationToken = null);
    }

    /// <summary>
    /// Task returning a result
    /// </summary>
    /// <typeparam name="TResult">result type</typeparam>
    public interface ITaskWrapper<TResult> : ITaskWrapper, IDisposable
    {
        /// <summary>
        /// Task object whose result value could be retrieved
        /// </summary>
        Task<TResult> TaskWithResult { get; }

        /// <summary>
        /// Task result (waits for the Task to complete execution)
        /// </summary>
        TResult Result { get; }

        /// <summary>
        /// Creates a continuation that executes asynchronously when the target Task completes and returns a value
        /// </summary>
        /// <param name="continueTask">Continuation action</param>
        /// <param name="taskContinuationOptions">Task continuation options</param>
        /// <param name="taskScheduler">TaskScheduler to use to start execution</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <typeparam name="TResultContinuation">Type of Task result</typeparam>
        /// <returns>New ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper<TResultContinuation> ContinueWith<TResultContinuation>(Func<ITaskWrapper<TResult>, CancellationToken, TResultContinuation> continueTask, TaskContinuationOptions taskContinuationOptions, TaskScheduler taskScheduler, CancellationToken? cancellationToken = null);
    }
}
