namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    ///     Defines a thread wrapper class interface
    /// </summary>
    public interface IThreadWrapper
    {
        /// <summary>
        /// Starts a thread 
        /// </summary>        
        void Start();

        /// <summary>
        /// Cancels the thread execution
        /// </summary>
        void Cancel();

        /// <summary>
        /// Aborts the thread
        /// </summary>
        void Abort();

        /// <summary>
        /// Wait for the thread to complete.
        /// </summary>
        void Join();
    }
}
