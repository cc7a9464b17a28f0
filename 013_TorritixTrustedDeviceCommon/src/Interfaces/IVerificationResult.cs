using Torritix.TrustedDevice.Common.Enums;
using System;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Defines the verification result interface
    /// </summary>
    public interface IVerificationResult
    {
        /// <summary>
        /// Gets/Set the verification result code
        /// </summary>
        VerificationResult VerificationResultCode { get; set; }
        /// <summary>
        /// Gets/Set the verification result
        /// </summary>
        string VerificationResult { get; set; }
        /// <summary>
        /// Gets/Set the collection time in UTC
        /// </summary>
        DateTime CollectionTimeUTC { get; set; }
    }
}
