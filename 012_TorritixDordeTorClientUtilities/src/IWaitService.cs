namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Blocks the calling thread for a number of seconds.
    /// </summary>
    public interface IWaitService
    {
        void Wait(int seconds);
    }
}
