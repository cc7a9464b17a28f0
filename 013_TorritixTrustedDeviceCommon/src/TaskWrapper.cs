/*
 * Holds a Task together with a fault callback and exposes its status, starting, waiting and
 * disposal. It also builds continuations that come back as cancellable wrappers. Each continuation
 * gets a linked CancellationTokenSource plus a separate OnlyOnFaulted continuation. That
 * continuation passes its AggregateException to the callback held when the continuation was
 * created.
 */
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common;

public class TaskWrapper : ITaskWrapper, IDisposable {
    /// <summary>
    /// Passed to every continuation wrapper and invoked when a continuation faults; faults of Task
    /// itself are not reported from this class.
    /// </summary>
    public Action<Exception> OnContinueTaskUnhandledException { get; set; }

    public Task Task { get; }

    /// <summary>
    /// Null unless Task has faulted; in that case it is the AggregateException that holds the inner
    /// errors.
    /// </summary>
    public Exception Exception => Task.Exception;

    public bool IsCancelled => Task.IsCanceled;

    public bool IsCompleted => Task.IsCompleted;

    public bool IsFaulted => Task.IsFaulted;

    public TaskWrapper(Task task, Action<Exception> onContinueTaskUnhandledException) {
        Task = task;
        OnContinueTaskUnhandledException = onContinueTaskUnhandledException;
    }

    /// <summary>
    /// Without a scheduler, Task.Start uses TaskScheduler.Current. Starting a task that has already
    /// started, or one produced by StartNew or ContinueWith, throws InvalidOperationException.
    /// </summary>
    public void Start(TaskScheduler taskScheduler = null) {
        if (taskScheduler != null)
            Task.Start(taskScheduler);
        else
            Task.Start();
    }

    /// <summary>
    /// Copies the handler at creation so that a later reassignment does not affect this
    /// continuation. Unlike the factory's continuation, this one does not run synchronously.
    /// </summary>
    private CancellableTaskWrapper CreateTaskWrapper(Task task, CancellationTokenSource cancellationTokenSource) {
        var copyUnhandledException = OnContinueTaskUnhandledException;

        task.ContinueWith(t => { copyUnhandledException(t.Exception); }, TaskContinuationOptions.OnlyOnFaulted);

        return new CancellableTaskWrapper(task, cancellationTokenSource, OnContinueTaskUnhandledException);
    }

    /// <summary>
    /// The linked token goes only to continueTask, not to Task.ContinueWith, so cancelling it does
    /// not stop the continuation from running. continueTask receives this wrapper, not the
    /// antecedent t.
    /// </summary>
    public ICancellableTaskWrapper ContinueWith(Action<ITaskWrapper, CancellationToken> continueTask,
        TaskContinuationOptions taskContinuationOptions, CancellationToken? cancellationToken = null) {
        var cancelSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken ?? CancellationToken.None);

        var newTask = Task.ContinueWith(t => { continueTask(this, cancelSource.Token); }, taskContinuationOptions);

        return CreateTaskWrapper(newTask, cancelSource);
    }

    public ICancellableTaskWrapper ContinueWith(Action<ITaskWrapper, CancellationToken> continueTask,
        TaskContinuationOptions taskContinuationOptions, TaskScheduler taskScheduler, CancellationToken? cancellationToken = null) {
        var cancelSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken ?? CancellationToken.None);

        // Here the token is also passed to ContinueWith, so cancelling before Task finishes leaves
        // the continuation Canceled without running continueTask.
        var newTask = Task.ContinueWith(t => { continueTask(this, cancelSource.Token); }, cancelSource.Token,
            taskContinuationOptions, taskScheduler);

        return CreateTaskWrapper(newTask, cancelSource);
    }

    public ICancellableTaskWrapper<TResult> ContinueWith<TResult>(
        Func<ITaskWrapper, CancellationToken, TResult> continueTask, TaskContinuationOptions taskContinuationOptions,
        TaskScheduler taskScheduler, CancellationToken? cancellationToken = null) {
        var cancelSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken ?? CancellationToken.None);

        var newTask = Task.ContinueWith(t => continueTask(this, cancelSource.Token), cancelSource.Token,
            taskContinuationOptions, taskScheduler);

        // Same fault hookup as CreateTaskWrapper, written out here because the result type needs a
        // generic wrapper.
        var copyUnhandledException = OnContinueTaskUnhandledException;

        newTask.ContinueWith(t => { copyUnhandledException(t.Exception); },
            TaskContinuationOptions.OnlyOnFaulted
        );

        return new CancellableTaskWrapper<TResult>(newTask, cancelSource, OnContinueTaskUnhandledException);
    }

    /// <summary>
    /// Discards the bool from timed waits, so a timeout returns the same way completion does. A
    /// faulted or canceled Task makes Wait throw AggregateException.
    /// </summary>
    public void Wait(TimeSpan? timespan = null, CancellationToken? cancellationToken = null) {
        if (timespan != null) {
            var time = (TimeSpan)timespan;
            var token = cancellationToken ?? CancellationToken.None;
            // With a token, the timeout is truncated to whole milliseconds, so 2.5 ms waits 2 ms.
            // Without one, the TimeSpan overload is used unchanged.
            if (token != CancellationToken.None) {
                Task.Wait((int)time.TotalMilliseconds, token);
                return;
            }

            Task.Wait(time);
            return;
        }

        if (cancellationToken != null)
            Task.Wait(cancellationToken ?? CancellationToken.None);
        else
            Task.Wait();
    }

    #region IDisposeable Support

    private bool disposedValue;

    /// <summary>
    /// The flag makes this run only once. Task.Dispose throws InvalidOperationException if Task has
    /// not yet completed.
    /// </summary>
    protected virtual void Dispose(bool disposing) {
        if (!disposedValue) {
            if (disposing) Task.Dispose();

            disposedValue = true;
        }
    }

    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
}
