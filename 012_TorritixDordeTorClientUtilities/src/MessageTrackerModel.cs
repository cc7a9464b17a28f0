/*
 * Holds one tracked message: its key, when tracking started, its allowed seconds, and the callback
 * MessageTracker runs on timeout.
 */
using Torritix.DordeTor.Client.DomainModel;
using System;

namespace Torritix.DordeTor.Client.Utilities
{
    public class MessageTrackerModel
    {
        public EMessageTrackerkey Key { get; set; }

        public DateTime TrackingStartTime { get; set; }

        public int TrackingTimeInSecond { get; set; }

        public TimeOutHandler? TimeOutEventHandler { get; set; } = null;
    }
}
