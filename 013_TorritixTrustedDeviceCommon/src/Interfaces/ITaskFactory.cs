using System;
using System.Threading;
using System.Threading.Tasks;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Task factory class
    /// </summary>
    public interface ITaskFactory
    {
        /// <summary>
        /// Creates a new task
        /// </summary>
        /// <param name="action">Action</param>
        /// <param name="options">The options</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <returns>Returns a new ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper CreateTask(Action<CancellationToken> action, TaskCreationOptions? options, CancellationToken cancellationToken);

        /// <summary>
        /// Creates a new task that starts executing a delegate
        /// </summary>
        /// <typeparam name="TResult">Type of ICancellableTaskWrapper Result</typeparam>
        /// <param name="action">Action</param>
        /// <param name="options">options</param>
        /// <param name="cancellationToken">cancellation token</param>
        /// <returns>Returns a new ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper<TResult> CreateTask<TResult>(Func<CancellationToken, TResult> action, TaskCreationOptions? options, CancellationToken cancellationToken);

        /// <summary>
        /// Creates a new task and executes it to start running
        /// </summary>
        /// <param name="action">Action</param>
        /// <param name="cancellationToken">cancellation token</param>
        /// <returns>Returns a new ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper StartTask(Action<CancellationToken> action, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Creates a new task and executes it to start running
        /// </summary>
        /// <typeparam name="TResult">Type of ICancellableTaskWrapper Result</typeparam>
        /// <param name="action">Action</param>
        /// <param name="cancellationToken">cancellation token</param>
        /// <returns>Returns a new ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper<TResult> StartTask<TResult>(Func<CancellationToken, TResult> action, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Creates a new task and executes it to start running
        /// </summary>
        /// <param name="action">Action</param>
        /// <param name="options">Task creation options</param>
        /// <param name="taskScheduler">TaskScheduler used to execute the delegate</param>
        /// <param name="cancellationToken">cancellation token</param>
        /// <returns>Returns a new ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper StartTask(Action<CancellationToken> action, TaskCreationOptions options, TaskScheduler taskScheduler, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Creates a new task and executes it to start running
        /// </summary>
        /// <typeparam name="TResult">Type of ICancellableTaskWrapper Result</typeparam>
        /// <param name="action">Action</param>        
        /// <param name="options">Task creation options</param>
        /// <param name="taskScheduler">TaskScheduler used to execute the delegate</param>     
        /// <param name="cancellationToken">cancellation token</param>
        /// <returns>Returns a new ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper<TResult> StartTask<TResult>(Func<CancellationToken, TResult> action, TaskCreationOptions options, TaskScheduler taskScheduler, CancellationToken? cancellationToken = null);

        /// <summary>
        ///  Creates a new task that is completed due to an exception
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <returns>Returns a new ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper FromException(Exception exception);

        /// <summary>
        /// Create a Task which will complete with an exception.
        /// </summary>
        /// <typeparam name="TResult">Type of ICancellableTaskWrapper Result</typeparam>
        /// <param name="exception">Exception</param>
        /// <returns>Returns a new ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper<TResult> FromException<TResult>(Exception exception);

        /// <summary>
        ///  Create a Task which has completed.
        /// </summary>
        /// <returns>Returns a new ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper FromCompletedTask();

        /// <summary>
        ///  Create a Task which has completed with a result.
        /// </summary>
        /// <typeparam name="TResult">Type of ICancellableTaskWrapper Result</typeparam>
        /// <param name="result">Task result</param>
        /// <returns>Returns a new ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper<TResult> FromResult<TResult>(TResult result);

        /// <summary>
        /// Delays the current task
        /// </summary>
        /// <param name="timeSpan">Time interval</param>
        /// <param name="cancellationToken">cancellation token</param>
        /// <returns>Returns a new ICancellableTaskWrapper</returns>
        ICancellableTaskWrapper Delay(TimeSpan timeSpan, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Waits for all the provided tasks to complete execution within a specified time interval
        /// </summary>
        /// <param name="tasks">Task array</param>
        /// <param name="timeSpan">Time interval</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>
        ///  true if all the tasks completed execution within the allotted time; otherwise, false
        /// </returns>
        bool WaitAll(ITaskWrapper[] tasks, TimeSpan? timeSpan = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Waits for any of the provided tasks to complete execution
        /// </summary>
        /// <param name="tasks">Task array</param>
        /// <param name="timeSpan">Time interval</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>
        /// The index of the completed task in the tasks array
        /// </returns>
        int WaitAny(ITaskWrapper[] tasks, TimeSpan? timeSpan = null, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Creates a new ITaskWrapper that completes when all the tasks in the supplied array completes
        /// </summary>
        /// <param name="tasks">Task array</param>
        /// <returns>
        /// A new ITaskWrapper that completes when all the tasks in the supplied array completes
        /// </returns>
        ITaskWrapper WhenAll(ITaskWrapper[] tasks);

        /// <summary>
        /// Creates a new ITaskWrapper that completes when all the tasks in the supplied array completes
        /// </summary>
        /// <typeparam name="TResult">Type of ICancellableTaskWrapper Result</typeparam>
        /// <param name="tasks">Task array</param>
        /// <returns>
        /// A new ITaskWrapper that completes when all the tasks in the supplied array completes
        /// </returns>
        ITaskWrapper<TResult[]> WhenAll<TResult>(ITaskWrapper<TResult>[] tasks);

        /// <summary>
        /// Creates a new ITaskWrapper that completes when any the tasks in the supplied array completes
        /// </summary>
        /// <param name="tasks">Task array</param>
        /// <returns>
        /// A new ITaskWrapper that completes when any of the tasks in the supplied array completes
        /// </returns>
        ITaskWrapper<ITaskWrapper> WhenAny(ITaskWrapper[] tasks);

        /// <summary>
        /// Creates a new ITaskWrapper that completes when any the tasks in the supplied array completes
        /// </summary>
        /// <typeparam name="TResult">Type of ICancellableTaskWrapper Result</typeparam>
        /// <param name="tasks">Task array</param>
        /// <returns>
        /// A new ITaskWrapper that completes when any of the tasks in the supplied array completes
        /// </returns>
        ITaskWrapper<ITaskWrapper<TResult>> WhenAny<TResult>(ITaskWrapper<TResult>[] tasks);
    }
}
