using Torritix.TrustedDevice.Common.Constants;

namespace Torritix.TrustedDevice.Common.Enums
{
    /// <summary>
    /// The different BIOS API supported by the BIOS plugin
    /// </summary>
    public enum BiosApi
    {
        /// <summary>
        /// BIOS endpoint BIOS 2.0 with JWT information
        /// Corresponds to: BiosConstants.BiosInformationRequestV3
        /// </summary>
        BiosInformationV3, 
        
        /// <summary>
        /// BIOS endpoint BIOS 2.0 with JWT validation results
        /// Corresponds to: BiosConstants.BiosResultsV2
        /// </summary>
        BiosResultsV2,

        /// <summary>
        /// BIOS latest version URL V2 that includes the LE public key
        /// Corresponds to: BiosConstants.BiosLatestVersionV2
        /// </summary>
        BiosLatestVersionV2,

        /// <summary>
        /// BIOS latest version URL V3 that includes the PQC digital signature
        /// Corresponds to: BiosConstants.BiosLatestVersionV3
        /// </summary>
        BiosLatestVersionV3,

    }
}
