/*
 * Holds one security score: fields parsed from the score event, per-check return codes from later
 * events, and extra fields parsed from the BIOS event description.
 */
using System;

namespace Torritix.TrustedDevice.Common.Model
{
    public class SecurityScore
    {
        public string Score { get; set; }
        /// <summary>
        /// Creation time of the score event record; null when the record has none.
        /// </summary>
        public DateTime? Timestamp { get; set; }
        public string AntiVirus { get; set; }
        public string BiosAdminPass { get; set; }
        public string BiosVerification { get; set; }
        public string MEVerification { get; set; }
        public string DiskEncryption { get; set; }
        public string Firewall { get; set; }
        public string IOA { get; set; }
        public string TPM { get; set; }
        public string SCV { get; set; }
        public string SSPass { get; set; }
        public string SSFail { get; set; }
        public string SSWarning { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Filled from the pattern's timestamp group, not from a result text.
        /// </summary>
        public string Result { get; set; }
        public string BVReturnCode { get; set; }
        public string MEVReturnCode { get; set; }
        public string CVE { get; set; }
        public string SCVReturnCode { get; set; }
        public string CVEReturnCode { get; set; }

        public string HashAlgorithm { get; set; }
        /// <summary>
        /// Null until a PQCVerification value parses as true or false.
        /// </summary>
        public bool? PQCState { get; set; }
        public string FallbackResult { get; set; }
        public string ThreatIndicator { get; set; }
    }
}
