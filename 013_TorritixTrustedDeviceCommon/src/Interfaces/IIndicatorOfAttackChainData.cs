/*
 * One attack chain record: category, name, trigger state, percentage and update time, plus
 * per-criterion flags and events in string-keyed dictionaries.
 */
using System;
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.DataObjects;
using Torritix.TrustedDevice.Common.Enums;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IIndicatorOfAttackChainData : ICorrelationId
    {
        string Category { get; set; }
        string ChainName { get; set; }
        ThreatState TriggerType { get; set; }
        int Percentage { get; set; }
        DateTime LastUpdated { get; set; }
        /// <summary>
        /// Both dictionaries are get-only, so callers change contents rather than replace them.
        /// </summary>
        Dictionary<string, bool> ThreatCriteria { get; }
        Dictionary<string, ThreatEventInfo> ThreatCriteriaEvents { get; }
    }
}
