/*
 * Reportable attack chain record on SiemDataBase, built from a timestamp and service tag, with the
 * same field names as IIndicatorOfAttackChainData but settable dictionaries.
 */
using Torritix.TrustedDevice.Common.Constants;
using Torritix.TrustedDevice.Common.Enums;
using Torritix.TrustedDevice.Common.Interfaces;
using System;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Model
{
    public class IoAChainModel : SiemDataBase, IHasCorrelationId
    {
        public IoAChainModel(DateTime localTimeStamp, string serviceTag) : base(localTimeStamp, serviceTag) {}

        /// <summary>
        /// A type-level constant, read as IoAChainModel.CollectionUrlPrefix, not per record.
        /// </summary>
        public const string CollectionUrlPrefix = "indicator-of-attack-chains";
        public string Category { get; set; }
        public string ChainName { get; set; }
        public ThreatState TriggerType { get; set; }
        public int Percentage { get; set; }
        public DateTime LastUpdated { get; set; }
        /// <summary>
        /// The initializers start both dictionaries empty, so readers need no null check unless a
        /// setter assigns null.
        /// </summary>
        public Dictionary<string, bool> ThreatCriteria { get; set; } = new Dictionary<string, bool>();
        public Dictionary<string, ThreatEventInfo> ThreatCriteriaEvents { get; set; } = new Dictionary<string, ThreatEventInfo>();
    }
}
