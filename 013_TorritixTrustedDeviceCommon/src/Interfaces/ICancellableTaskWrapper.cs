/*
 * Task wrappers, untyped and result-typed, that add Cancel and are disposable.
 */
using System;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ICancellableTaskWrapper : ITaskWrapper, IDisposable
    {
        void Cancel();
    }

    public interface ICancellableTaskWrapper<TResult> : ITaskWrapper<TResult>, ITaskWrapper, IDisposable
    {
        void Cancel();
    }
}
