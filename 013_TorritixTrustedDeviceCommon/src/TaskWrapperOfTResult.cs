/*
 * Wraps a Task<TResult> and forwards status, result, start, wait and dispose calls to it, exposing
 * it both as a plain Task and with its typed result. Each ContinueWith overload builds a linked
 * CancellationTokenSource, schedules a continuation that calls the supplied delegate with this
 * wrapper and the linked token, and hands both to a new cancellable wrapper. Every continuation
 * also gets a fault-only follow-up that passes its exception to the unhandled-exception handler
 * captured at that moment.
 */
using Torritix.TrustedDevice.Common.Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Torritix.TrustedDevice.Common
{
    #region TaskWrapper
    /// <summary>
    /// Wrapper class for basic TPL task.
    /// </summary>
    public class TaskWrapper<TResult> : Torritix.TrustedDevice.Common.Interfaces.ITaskWrapper<TResult>
    {
        #region Data Members

        /// <summary>
        /// Assigned by the constructor, and through OnContinueTaskUnhandledException.
        /// </summary>
        Action<Exception> onContinueTaskUnhandledException;

        #endregion

        #region Properties
        /// <summary>
        /// Exception handler invoked from the task continuation on exit.
        /// </summary>
        public Action<Exception> OnContinueTaskUnhandledException
        {
            get => onContinueTaskUnhandledException;
            set => onContinueTaskUnhandledException = value;
        }

        /// <summary>
        /// Gets the task on which wrapper method is operating
        /// </summary>
        public Task Task
        {
            get 
            {
                // Task and TaskWithResult are the same object, so every status property below
                // reflects the wrapped Task<TResult>.
                return TaskWithResult;
            }
        }

        public Task<TResult> TaskWithResult { get; }

        /// <summary>
        /// task exception
        /// </summary>
        public Exception Exception
        {
            get
            {
                // Null unless the task faulted; when faulted, an AggregateException holding the
                // thrown exceptions.
                return this.Task.Exception;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the task is cancelled
        /// </summary>
        public bool IsCancelled
        {
            get
            {
                return this.Task.IsCanceled;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the task is completed
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                return this.Task.IsCompleted;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the task is faulted
        /// </summary>
        public bool IsFaulted
        {
            get
            {
                return this.Task.IsFaulted;
            }
        }

        public TResult Result
        {
            get
            {
                // Blocks until the task finishes; a faulted or cancelled task makes this throw
                // AggregateException instead of returning.
                return this.TaskWithResult.Result;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Neither argument is checked; the handler may be replaced later through
        /// OnContinueTaskUnhandledException, which affects only continuations created after the
        /// change.
        /// </summary>
        public TaskWrapper(Task<TResult> task, Action<Exception> onContinueTaskUnhandledException)
        {
            this.TaskWithResult = task;
            this.OnContinueTaskUnhandledException = onContinueTaskUnhandledException;
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Only valid for a task not yet started; Task.Start throws InvalidOperationException
        /// otherwise. Without a scheduler the task runs on TaskScheduler.Current.
        /// </summary>
        public void Start(TaskScheduler taskScheduler = null)
        {
            if (taskScheduler != null)
            {
                this.Task.Start(taskScheduler);
            }
            else
            {
                this.Task.Start();
            }
        }

        private CancellableTaskWrapper CreateTaskWrapper(Task task, CancellationTokenSource cancellationTokenSource)
        {
            // Copied to a local so the continuation keeps the handler in effect now, even if the
            // property is reassigned before the task faults.
            Action<Exception> copyUnhandledException = this.OnContinueTaskUnhandledException;
            // OnlyOnFaulted means this follow-up runs only when the continuation ends in a fault,
            // receiving its AggregateException; otherwise it is cancelled.
            task.ContinueWith(t =>
            {
                copyUnhandledException((t.Exception));
            }, TaskContinuationOptions.OnlyOnFaulted);

            return new CancellableTaskWrapper(task, cancellationTokenSource, this.OnContinueTaskUnhandledException);
        }

        private CancellableTaskWrapper<TResultContinuation> CreateTaskWrapper<TResultContinuation>(Task<TResultContinuation> task, CancellationTokenSource cancellationTokenSource)
        {
            Action<Exception> copyUnhandledException = this.OnContinueTaskUnhandledException;
            task.ContinueWith(t =>
            {
                copyUnhandledException(t.Exception);
            }, TaskContinuationOptions.OnlyOnFaulted);

            return new CancellableTaskWrapper<TResultContinuation>(task, cancellationTokenSource, this.OnContinueTaskUnhandledException);
        }

        public ICancellableTaskWrapper ContinueWith(Action<ITaskWrapper, CancellationToken> continueTask, TaskContinuationOptions taskContinuationOptions, CancellationToken? cancellationToken = null)
        {
            Task task;

            // Linking to the caller's token means cancelling it also cancels cancelSource; with no
            // token, linking to None gives an independent source.
            CancellationTokenSource cancelSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken ?? CancellationToken.None);

            // No token or scheduler is passed here, so the continuation runs on
            // TaskScheduler.Current even if cancelSource is cancelled first; the delegate must
            // check the token itself.
            task = Task.ContinueWith(t => { continueTask(this, cancelSource.Token); }, taskContinuationOptions);

            return CreateTaskWrapper(task, cancelSource);
        }

        /// <summary>
        /// The delegate receives this wrapper typed as ITaskWrapper&lt;TResult&gt;, so it can read
        /// Result; the antecedent task itself is not passed.
        /// </summary>
        public ICancellableTaskWrapper<TResultContinuation> ContinueWith<TResultContinuation>(Func<ITaskWrapper<TResult>, CancellationToken, TResultContinuation> continueTask, TaskContinuationOptions taskContinuationOptions, TaskScheduler taskScheduler, CancellationToken? cancellationToken = null)
        {
            Task<TResultContinuation> task;

            CancellationTokenSource cancelSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken ?? CancellationToken.None);

            // Passing cancelSource.Token here means a cancellation before the antecedent completes
            // cancels the continuation without running the delegate.
            task = Task.ContinueWith(t => { return continueTask(this, cancelSource.Token); }, cancelSource.Token, taskContinuationOptions, taskScheduler);

            return CreateTaskWrapper(task, cancelSource);
        }

        public ICancellableTaskWrapper ContinueWith(Action<ITaskWrapper, CancellationToken> continueTask, TaskContinuationOptions taskContinuationOptions, TaskScheduler taskScheduler, CancellationToken? cancellationToken = null)
        {
            Task task;

            CancellationTokenSource cancelSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken ?? CancellationToken.None);

            task = Task.ContinueWith(t => { continueTask(this, cancelSource.Token); }, cancelSource.Token, taskContinuationOptions, taskScheduler);

            return CreateTaskWrapper(task, cancelSource);
        }

        public ICancellableTaskWrapper<TResultContinuation> ContinueWith<TResultContinuation>(Func<ITaskWrapper, CancellationToken, TResultContinuation> continueTask, TaskContinuationOptions taskContinuationOptions, TaskScheduler taskScheduler, CancellationToken? cancellationToken = null)
        {
            Task<TResultContinuation> task;

            CancellationTokenSource cancelSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken ?? CancellationToken.None);

            task = Task.ContinueWith(t => { return continueTask(this, cancelSource.Token); }, cancelSource.Token, taskContinuationOptions, taskScheduler);

            return CreateTaskWrapper(task, cancelSource);
        }

        /// <summary>
        /// Waits without a time limit when timespan is null; a faulted task makes any branch throw
        /// AggregateException, and a cancelled token throws OperationCanceledException.
        /// </summary>
        public void Wait(TimeSpan? timespan = null, CancellationToken? cancellationToken = null)
        {
            if (!timespan.HasValue)
            {
                this.Task.Wait(cancellationToken ?? CancellationToken.None);
            }
            else
            {
                TimeSpan delay;
                delay = timespan.GetValueOrDefault();
                CancellationToken _cancellationToken = cancellationToken ?? CancellationToken.None;
                // With a real token the timeout is converted to whole milliseconds, e.g. 1.5
                // seconds becomes 1500; either way the bool result is discarded, so a timeout
                // returns silently and callers must check IsCompleted.
                if (_cancellationToken != CancellationToken.None)
                {
                    this.Task.Wait((int)delay.TotalMilliseconds, _cancellationToken);
                }
                else
                {
                    this.Task.Wait(delay);
                }
            }
        }
        #endregion


        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes repeated Dispose calls do nothing after the first.
            if (!disposedValue)
            {
                // Task.Dispose throws InvalidOperationException if the task has not reached a
                // completed state, so dispose only after it finishes.
                if (disposing)
                {
                    // dispose managed state (managed objects).
                    this.Task.Dispose();
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    }
    #endregion
}
