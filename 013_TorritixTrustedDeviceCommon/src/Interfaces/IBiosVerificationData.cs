/*
 * Settable record of one BIOS verification: device and image identity, result strings, collection
 * time, correlation id, version currency, hash and threat fields.
 */
using System;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IBiosVerificationData
    {
        string ServiceTag { get; set; }
        string ReturnCode { get; set; }
        string BiosVerification { get; set; }
        DateTime CollectionTime { get; set; }
        string CorrelationId { get; set; }
        string BiosVersion { get; set; }
        string ImageId { get; set; }
        bool OutOfDateBiosVersion { get; set; }
        string RecommendedBiosVersion { get; set; }
        string HashAlgorithm { get; set; }
        /// <summary>
        /// Nullable, so an unknown PQC state differs from false.
        /// </summary>
        bool? PQCState { get; set; }
        string FallbackResult { get; set; }
        string ThreatIndicator { get; set; }
    }
}
