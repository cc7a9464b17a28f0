/*
 * Fixed names for the data sources, kept as plain strings whose spelling, spacing and case must
 * stay exactly as written. The BIOS event, full PLDM event and image capture entries of the GUID
 * list have no member with a matching name here.
 */
namespace Torritix.TrustedDevice.Common.Constants
{
    public static class DataSourceNames
    {
        public const string Firewall = "Firewall Status";
        public const string BiosVerification = "BIOSVerification";
        public const string IndicatorsOfAttack = "IoA";
        public const string Encryption = "Encryption Status";
        public const string FileEncryption = "File Encryption Status";
        public const string Tpm = "TPM Status";
        public const string BiosAttribute = "Bios Attribute Status";
        public const string AntiVirus = "Anti-Virus Status";
        public const string EndpointData = "Endpoint";
        public const string SecurityScoreAssessment = "Security Score Assessment Report";
        public const string MEVerification = "ME Verification Data Source";
        public const string SiemIntegration = "SIEM Integration Data Source";
        public const string SecuredComponentVerification = "SCV Data Source";
        public const string CveVerification = "CVE Data Source";
    }
}
