using System;

namespace Torritix.TrustedDevice.Common.DataAggregator
{
    /// <summary>
    /// Raised when a provider's data sources change (IDataProvider.Updated).
    /// </summary>
    public class DataSourceChangedEventArgs : EventArgs
    {
    }
}
