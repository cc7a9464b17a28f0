/*
 * Groups attack chain records under one correlation id.
 */
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IIoAData
    {
        string CorrelationId { get; set; }
        List<IIndicatorOfAttackChainData> ChainData { get; }
    }
}
