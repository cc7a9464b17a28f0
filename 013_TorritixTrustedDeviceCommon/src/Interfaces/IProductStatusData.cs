using Torritix.TrustedDevice.Common.Controller;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Product status data
    /// </summary>
    public interface IProductStatusData : IFilterableData
    {
        /// <summary>
        /// Gets a list of product status data
        /// </summary>
        List<IWscProductStatusData> ProductStatuses { get; }
    }
}
