using System;
using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.Utilities.Contracts
{
    /// <summary>
    /// Calls a time-out callback for each message that gets no answer in time.
    /// </summary>
    public interface IMessageTracker
    {
        void Register(EMessageTrackerkey messageTrackerKey, Action timeOutCallBack, int trackingTimeInSeconds);

        void UnRegister(EMessageTrackerkey messageTrackerKey);

        void ResetProgress(EMessageTrackerkey messageTrackerKey);

        void UnregisterAll();

        bool IsMessageTrackerKeyRegistered(EMessageTrackerkey messageTrackerKey);
    }
}
