using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common;

/// <summary>
/// A TaskWrapper that also holds the token source its task was created with, so the caller can
/// cancel it; disposing it disposes the source too.
/// </summary>
public class CancellableTaskWrapper : TaskWrapper, ICancellableTaskWrapper {
    private readonly CancellationTokenSource _cancellationTokenSource;

    public CancellableTaskWrapper(Task task, CancellationTokenSource cancellationTokenSource,
        Action<Exception> onContinueTaskUnhandledException) : base(task, onContinueTaskUnhandledException) {
        _cancellationTokenSource = cancellationTokenSource;
    }

    public void Cancel() => _cancellationTokenSource.Cancel();

    protected override void Dispose(bool disposing) {
        base.Dispose(disposing);
        if (disposing) _cancellationTokenSource.Dispose();
    }
}

/// <summary>
/// The TaskWrapper&lt;TResult&gt; counterpart of CancellableTaskWrapper.
/// </summary>
public class CancellableTaskWrapper<TResult> : TaskWrapper<TResult>, ICancellableTaskWrapper<TResult> {
    private readonly CancellationTokenSource _cancellationTokenSource;

    public CancellableTaskWrapper(Task<TResult> task, CancellationTokenSource cancellationTokenSource,
        Action<Exception> onContinueTaskUnhandledException) : base(task, onContinueTaskUnhandledException) {
        _cancellationTokenSource = cancellationTokenSource;
    }

    public void Cancel() => _cancellationTokenSource.Cancel();

    protected override void Dispose(bool disposing) {
        base.Dispose(disposing);
        if (disposing) _cancellationTokenSource.Dispose();
    }
}
