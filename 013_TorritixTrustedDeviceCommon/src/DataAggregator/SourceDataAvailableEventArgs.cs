using System;

namespace Torritix.TrustedDevice.Common.DataAggregator
{
    /// <summary>
    /// Raised when a data source has new data (IDataSource.DataAvailable).
    /// </summary>
    public class SourceDataAvailableEventArgs : EventArgs
    {
    }
}
