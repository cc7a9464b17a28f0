/*
 * Components that make up a security score, with Unknown as zero.
 */
namespace Torritix.TrustedDevice.Common.Enums
{
    public enum SecurityScoreComponent
    {
        Unknown = 0,
        /// <summary>
        /// The explicit 1 numbers later members implicitly, ending with ScvVerification at 11.
        /// </summary>
        IoADetection = 1,
        AntiVirus,
        Firewall,
        DiskEncryption,
        BiosAdminPassword,
        BiosVerification,
        MEVerification,
        TPM,
        Endpoint,
        CveVerification,
        ScvVerification,
    }
}
