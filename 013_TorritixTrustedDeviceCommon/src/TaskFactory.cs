/*
 * Builds tasks and wraps each one in a cancellable wrapper that carries an unhandled-exception
 * callback. It also offers helpers that wait on or combine wrapped tasks. Each creating method
 * links a new CancellationTokenSource to the caller's token, so cancelling either the wrapper's
 * source or the caller's token reaches the task and its delegate. CreateTask returns tasks that
 * have not started, while StartTask returns running ones. Both attach, through InvokeOnTaskCreate,
 * a continuation that passes a fault's AggregateException to the handler held at that moment,
 * which Delay and the From methods do not do.
 */
using System.Diagnostics.CodeAnalysis;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common;

[ExcludeFromCodeCoverage(Justification =
    "This class is an absolutely minimal wrapper around Task objects. This enables other classes to be unit tested but also means it can never be truely *unit* tested as it itself can never be isolated from the Task objects.")]
public class TaskFactory : ITaskFactory {
    /// <summary>
    /// Every wrapper this factory creates receives this handler. Through InvokeOnTaskCreate it is
    /// also called with the AggregateException of a created or started task that faults.
    /// Reassigning it affects only tasks made afterwards.
    /// </summary>
    public Action<Exception> OnTaskUnhandledException { get; set; }

    /// <summary>
    /// Stores the callback unchanged as the initial fault handler.
    /// </summary>
    public TaskFactory(Action<Exception> defaultOnTaskUnhandledException) {
        OnTaskUnhandledException = defaultOnTaskUnhandledException;
    }

    /// <summary>
    /// Sends faults to logHelper.LogException, using exceptionString as the message. The lambda
    /// captures both values for the life of the handler.
    /// </summary>
    public TaskFactory(ILogHelper logHelper, string exceptionString = "Task Factory caught exception") {
        ArgumentNullException.ThrowIfNull(logHelper);
        OnTaskUnhandledException = ex => logHelper.LogException(exceptionString, ex);
    }

    /// <summary>
    /// Copies the handler so that a later reassignment of OnTaskUnhandledException does not change
    /// which callback this task reports to. The flags exclude completion and cancellation, so the
    /// continuation runs only when the task faults. ExecuteSynchronously runs it on the thread that
    /// finishes the task.
    /// </summary>
    private void InvokeOnTaskCreate(Task task) {
        var copyOfUnhandledExceptionHandler = OnTaskUnhandledException;

        task.ContinueWith(t => { copyOfUnhandledExceptionHandler(t.Exception); },
            TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled |
            TaskContinuationOptions.ExecuteSynchronously
        );
    }

    /// <summary>
    /// Returns a task that has been created but not started; it runs only once something starts it.
    /// Because the linked token goes to the Task constructor, a cancellation before start moves the
    /// task to Canceled without invoking action. The same token is passed to action so it can stop
    /// cooperatively.
    /// </summary>
    public ICancellableTaskWrapper CreateTask(Action<CancellationToken> action, TaskCreationOptions? options,
        CancellationToken cancellationToken) {
        ArgumentNullException.ThrowIfNull(action);

        var cancellationSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        CancellableTaskWrapper safeTask;
        // A null options value selects the constructor without TaskCreationOptions, which behaves
        // as TaskCreationOptions.None.
        if (options != null) {
            var taskCreationOptions = (TaskCreationOptions)options;
            var newTask = new Task(() => action(cancellationSource.Token), cancellationSource.Token, taskCreationOptions);
            safeTask = new CancellableTaskWrapper(newTask, cancellationSource, OnTaskUnhandledException);

            InvokeOnTaskCreate(newTask);
        } else {
            var newTask = new Task(() => action(cancellationSource.Token), cancellationSource.Token);
            safeTask = new CancellableTaskWrapper(newTask, cancellationSource, OnTaskUnhandledException);

            InvokeOnTaskCreate(newTask);
        }

        return safeTask;
    }

    /// <summary>
    /// Same flow as the non-generic CreateTask, except that the task yields the return value of
    /// action as its result.
    /// </summary>
    public ICancellableTaskWrapper<TResult> CreateTask<TResult>(Func<CancellationToken, TResult> action,
        TaskCreationOptions? options, CancellationToken cancellationToken) {
        ArgumentNullException.ThrowIfNull(action);

        var cancellationSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        CancellableTaskWrapper<TResult> safeTask;
        if (options != null) {
            var taskCreationOptions = (TaskCreationOptions)options;
            var newTask = new Task<TResult>(() => action(cancellationSource.Token), cancellationSource.Token,
                taskCreationOptions);
            safeTask = new CancellableTaskWrapper<TResult>(newTask, cancellationSource, OnTaskUnhandledException);
            InvokeOnTaskCreate(newTask);
        } else {
            var newTask = new Task<TResult>(() => action(cancellationSource.Token), cancellationSource.Token);
            safeTask = new CancellableTaskWrapper<TResult>(newTask, cancellationSource, OnTaskUnhandledException);
            InvokeOnTaskCreate(newTask);
        }

        return safeTask;
    }

    /// <summary>
    /// Wraps Task.Delay without the fault continuation. Cancelling the caller's token or the
    /// wrapper's linked source ends the delay early in the Canceled state. A null token becomes
    /// CancellationToken.None, so in that case only the wrapper's source can cancel it.
    /// </summary>
    public ICancellableTaskWrapper Delay(TimeSpan timeSpan, CancellationToken? cancellationToken = null) {
        var cancellationSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken ?? CancellationToken.None);
        return new CancellableTaskWrapper(Task.Delay(timeSpan, cancellationSource.Token), cancellationSource, OnTaskUnhandledException);
    }

    /// <summary>
    /// The source is unlinked and the task is already complete, so cancelling the source cannot
    /// change the task.
    /// </summary>
    public ICancellableTaskWrapper FromCompletedTask() {
        var cancellationSource = new CancellationTokenSource();
        return new CancellableTaskWrapper(Task.CompletedTask, cancellationSource, OnTaskUnhandledException);
    }

    /// <summary>
    /// The task is already faulted with exception, and no continuation is attached, so this factory
    /// never calls OnTaskUnhandledException for it.
    /// </summary>
    public ICancellableTaskWrapper FromException(Exception exception) {
        ArgumentNullException.ThrowIfNull(exception);

        var cancellationSource = new CancellationTokenSource();
        return new CancellableTaskWrapper(Task.FromException(exception), cancellationSource, OnTaskUnhandledException);
    }

    public ICancellableTaskWrapper<TResult> FromException<TResult>(Exception exception) {
        ArgumentNullException.ThrowIfNull(exception);

        var cancellationSource = new CancellationTokenSource();
        return new CancellableTaskWrapper<TResult>(Task.FromException<TResult>(exception), cancellationSource,
            OnTaskUnhandledException);
    }

    /// <summary>
    /// Wraps an already completed task whose result is result; for reference types that result may
    /// be null.
    /// </summary>
    public ICancellableTaskWrapper<TResult> FromResult<TResult>(TResult result) {
        var cancellationSource = new CancellationTokenSource();
        return new CancellableTaskWrapper<TResult>(Task.FromResult(result), cancellationSource, OnTaskUnhandledException);
    }

    /// <summary>
    /// Starts the task at once on taskScheduler with the given options. If the linked token is
    /// already cancelled, StartNew returns a Canceled task and action never runs.
    /// </summary>
    public ICancellableTaskWrapper StartTask(Action<CancellationToken> action, TaskCreationOptions options,
        TaskScheduler taskScheduler, CancellationToken? cancellationToken = null) {
        ArgumentNullException.ThrowIfNull(action);

        var cancellationSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken ?? CancellationToken.None);
        var newTask = Task.Factory.StartNew(() => { action(cancellationSource.Token); }, cancellationSource.Token, options,
            taskScheduler);
        var safeTask = new CancellableTaskWrapper(newTask, cancellationSource, OnTaskUnhandledException);

        InvokeOnTaskCreate(newTask);
        return safeTask;
    }

    /// <summary>
    /// Uses the Task.Factory.StartNew defaults, which schedule on TaskScheduler.Current rather than
    /// always on the thread pool.
    /// </summary>
    public ICancellableTaskWrapper StartTask(Action<CancellationToken> action, CancellationToken? cancellationToken = null) {
        ArgumentNullException.ThrowIfNull(action);
        var cancellationSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken ?? CancellationToken.None);
        var newTask = Task.Factory.StartNew(() => { action(cancellationSource.Token); }, cancellationSource.Token);
        var safeTask = new CancellableTaskWrapper(newTask, cancellationSource, OnTaskUnhandledException);

        InvokeOnTaskCreate(newTask);
        return safeTask;
    }

    /// <summary>
    /// Same flow as the non-generic StartTask with a scheduler, but the task's result is the return
    /// value of action.
    /// </summary>
    public ICancellableTaskWrapper<TResult> StartTask<TResult>(Func<CancellationToken, TResult> action,
        TaskCreationOptions options, TaskScheduler taskScheduler, CancellationToken? cancellationToken = null) {
        ArgumentNullException.ThrowIfNull(action);

        var cancellationSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken ?? CancellationToken.None);
        var newTask = Task.Factory.StartNew(() => action(cancellationSource.Token), cancellationSource.Token, options, taskScheduler);
        var safeTask = new CancellableTaskWrapper<TResult>(newTask, cancellationSource, OnTaskUnhandledException);

        InvokeOnTaskCreate(newTask);
        return safeTask;
    }

    /// <summary>
    /// Same flow as the non-generic StartTask without a scheduler, returning a result-bearing
    /// wrapper.
    /// </summary>
    public ICancellableTaskWrapper<TResult> StartTask<TResult>(Func<CancellationToken, TResult> action, CancellationToken? cancellationToken = null) {
        ArgumentNullException.ThrowIfNull(action);

        var cancellationSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken ?? CancellationToken.None);
        var newTask = Task.Factory.StartNew(() => action(cancellationSource.Token), cancellationSource.Token);
        var safeTask = new CancellableTaskWrapper<TResult>(newTask, cancellationSource, OnTaskUnhandledException);

        InvokeOnTaskCreate(newTask);
        return safeTask;
    }

    /// <summary>
    /// Waits for the provided list of tasks to complete before proceeding.
    /// </summary>
    /// <param name="timeSpan">Provides an optional maximum time to wait.</param>
    public bool WaitAll(ITaskWrapper[] tasks, TimeSpan? timeSpan = null, CancellationToken? cancellationToken = null) {
        ArgumentNullException.ThrowIfNull(tasks);

        // Collects only elements that are TaskWrapper instances. Any other ITaskWrapper
        // implementation, and any null element, is skipped and not waited on.
        var taskList = new List<Task>();
        foreach (var task in tasks)
            if (task is TaskWrapper safeTask)
                taskList.Add(safeTask.Task);

        // The timeout is truncated to whole milliseconds, so 1.9999 ms waits 1 ms. Task.WaitAll
        // returns false if that time elapses before all tasks finish.
        if (timeSpan != null) {
            var time = (TimeSpan)timeSpan;
            return Task.WaitAll(taskList.ToArray(), (int)time.TotalMilliseconds,
                cancellationToken ?? CancellationToken.None);
        }

        // With no timeout this blocks until every collected task ends, so it returns true whenever
        // it returns at all. A faulted or canceled task makes Task.WaitAll throw
        // AggregateException, and a cancelled token throws OperationCanceledException.
        Task.WaitAll([.. taskList], cancellationToken ?? CancellationToken.None);
        return true;
    }

    /// <summary>
    /// Waits for any of the tasks in the provided list to complete.
    /// </summary>
    /// <param name="timeSpan">Provides an optional maximum time to wait.</param>
    public int WaitAny(ITaskWrapper[] tasks, TimeSpan? timeSpan = null, CancellationToken? cancellationToken = null) {
        ArgumentNullException.ThrowIfNull(tasks);

        var taskList = new List<Task>();
        // Unlike WaitAll, every element is read through ITaskWrapper.Task, so the returned index
        // matches the element's position in tasks; a null element throws NullReferenceException.
        foreach (var task in tasks) taskList.Add(task.Task);

        // Returns -1 when the truncated millisecond timeout elapses before any task completes.
        if (timeSpan != null) {
            var time = (TimeSpan)timeSpan;
            return Task.WaitAny(taskList.ToArray(), (int)time.TotalMilliseconds,
                cancellationToken ?? CancellationToken.None);
        }

        return Task.WaitAny([.. taskList], cancellationToken ?? CancellationToken.None);
    }

    /// <summary>
    /// Continues when all tasks provided have completed.
    /// </summary>
    public ITaskWrapper WhenAll(ITaskWrapper[] tasks) {
        ArgumentNullException.ThrowIfNull(tasks);

        var taskList = new List<Task>();
        // The combined task faults or cancels if any input does. It is given the factory's current
        // handler, but this method attaches no fault continuation.
        foreach (var task in tasks) taskList.Add(task.Task);
        return new TaskWrapper(Task.WhenAll(taskList), OnTaskUnhandledException);
    }

    /// <summary>
    /// Continues when all tasks provided have completed.
    /// </summary>
    public ITaskWrapper<TResult[]> WhenAll<TResult>(ITaskWrapper<TResult>[] tasks) {
        ArgumentNullException.ThrowIfNull(tasks);

        var taskList = new List<Task<TResult>>();
        // Results come back in the same order as tasks; for example, wrappers yielding 3 and 5
        // give {3, 5}.
        foreach (var task in tasks) taskList.Add(task.TaskWithResult);

        return new TaskWrapper<TResult[]>(Task.WhenAll(taskList), OnTaskUnhandledException);
    }

    /// <summary>
    /// Continues when any of the tasks provided completes.
    /// </summary>
    public ITaskWrapper<ITaskWrapper> WhenAny(ITaskWrapper[] tasks) {
        ArgumentNullException.ThrowIfNull(tasks);

        // Each continuation skips faulted or canceled inputs, so only a task that runs to
        // completion sets the result. TrySetResult lets the first such task win and ignores later
        // ones. If no input completes successfully, including when tasks is empty, the returned
        // task never finishes.
        var innerTask = new TaskCompletionSource<ITaskWrapper>();
        // The foreach variable is fresh on each iteration, so each continuation reports its own
        // wrapper rather than the last one.
        foreach (var task in tasks)
            task.Task.ContinueWith(t => innerTask.TrySetResult(task),
                TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.NotOnCanceled |
                TaskContinuationOptions.ExecuteSynchronously);

        return new TaskWrapper<ITaskWrapper>(innerTask.Task, OnTaskUnhandledException);
    }

    /// <summary>
    /// Continues when any of the tasks provided completes.
    /// </summary>
    public ITaskWrapper<ITaskWrapper<TResult>> WhenAny<TResult>(ITaskWrapper<TResult>[] tasks) {
        ArgumentNullException.ThrowIfNull(tasks);

        // Follows the same first-success rule as the non-generic WhenAny, but hands back the typed
        // wrapper of the winning task.
        var innerTask = new TaskCompletionSource<ITaskWrapper<TResult>>();
        foreach (var task in tasks)
            task.Task.ContinueWith(t => innerTask.TrySetResult(task), TaskContinuationOptions.NotOnFaulted |
                TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously);

        return new TaskWrapper<ITaskWrapper<TResult>>(innerTask.Task, OnTaskUnhandledException);
    }
}
