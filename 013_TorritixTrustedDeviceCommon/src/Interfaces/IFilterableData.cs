/*
 * Base contract for collected data: run CollectData, then read success and local collection time.
 */
using System;
using System.Threading;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IFilterableData
    {
        bool CollectionSuccessful { get; }
        DateTime LocalCollectionTime { get; }
        bool CollectData(TimeSpan? serviceNotStartedDelay = null, CancellationToken? cancellationToken = null);
    }
}
