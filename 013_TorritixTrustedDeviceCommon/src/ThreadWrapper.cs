using Torritix.TrustedDevice.Common.Interfaces;
using System;
using System.Threading;

namespace Torritix.TrustedDevice.Common
{
    /// <summary>
    /// Wrapper class for basic thread
    /// </summary>
    public partial class ThreadWrapper : IThreadWrapper
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="action">The delegate action provided by caller</param>
        /// <param name="cancellationToken">cancellation token for thread</param>
        /// <param name="onException">call back for abnormal exit</param>
        public ThreadWrapper(Action action, CancellationToken cancellationToken, Action<Exception> onException = null)
        {

        }
    }
}
