using System;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The event that set one criterion of an indicator-of-attack chain (IIndicatorOfAttackChainData).
    /// </summary>
    public class ThreatEventInfo : IThreatEventInfo
    {
        public string Event { get; set; }

        public string UpdatedValue { get; set; }

        public string CorrelationId { get; set; }

        public DateTime Timestamp { get; set; }
    }
}
