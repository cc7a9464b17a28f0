namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Called when a tracked message gets no answer in time (see MessageTracker).
    /// </summary>
    public delegate void TimeOutHandler();
}
