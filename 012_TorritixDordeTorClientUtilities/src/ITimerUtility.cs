namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Hands out timers.
    /// </summary>
    public interface ITimerUtility
    {
        ITimer CreateTimer();
    }
}
