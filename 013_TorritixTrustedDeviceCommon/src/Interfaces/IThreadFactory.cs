using System;
using System.Threading;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Defines a thread wrapper class interface
    /// </summary>
    public interface IThreadFactory
    {
        /// <summary>
        /// Creates a new thread running an action method and starts it running
        /// </summary>
        /// <param name="action">Action task</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <param name="onException">Action to execute on any exceptions</param>
        /// <returns>New Thread Wrapper</returns>
        IThreadWrapper RunThread(Action action, CancellationToken cancellationToken, Action<Exception> onException = null);

        /// <summary>
        /// Creates a new thread running an action method and starts it running
        /// </summary>
        /// <param name="action">Action task</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <param name="onException">Action to execute on any exceptions</param>
        /// <returns>New Thread Wrapper</returns>
        IThreadWrapper RunThread(Action<CancellationToken> action, CancellationToken cancellationToken, Action<Exception> onException = null);

        /// <summary>
        /// Creates a new thread running an action method
        /// </summary>
        /// <param name="action">Action task</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <param name="onException">Action to execute on any exceptions</param>
        /// <returns>New Thread Wrapper</returns>
        IThreadWrapper CreateThread(Action action, CancellationToken cancellationToken, Action<Exception> onException = null);

        /// <summary>
        /// Creates a new thread running an action method
        /// </summary>
        /// <param name="action">Action task</param>
        /// <param name="cancellationToken">cancellation token</param>
        /// <param name="onException">Action to execute on any exceptions</param>
        /// <returns>New Thread Wrapper</returns>
        IThreadWrapper CreateThread(Action<CancellationToken> action, CancellationToken cancellationToken, Action<Exception> onException = null);
    }
}
