namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Utility class for timer operations.
    /// </summary>
    public class TimerUtility : ITimerUtility
    {
        /// <summary>
        /// Creates and returns a new timer object.
        /// </summary>
        /// <returns>ITimer</returns>
        public ITimer CreateTimer()
        {
            // Each call returns a separate timer that has not been started and has its own Id. The
            // caller owns starting and disposing it.
            return new SaTimer(); 
        }
    }
}
