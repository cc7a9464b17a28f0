/*
 * Fixed GUID strings that identify each data source, written in upper case with hyphens and, for
 * most, without braces. They are plain strings rather than Guid values, so the exact form matters:
 * a different case or brace style gives a different string for the same GUID.
 */
namespace Torritix.TrustedDevice.Common.Constants
{
    public static class DataSourceGuidStrings
    {
        public const string FirewallStatus = "60A64EF5-586B-4C73-85B2-0F8A90783BF2";
        public const string BiosVerification = "CC430937-D6DE-4832-BD5A-8DBAE3E5BAA7";
        public const string IndicatorsOfAttackStatus = "D1EED6E3-2EDA-4E36-98E6-1CBD7C9266D1";
        public const string EncryptionStatus = "A8144E2D-1AA3-417F-B8DC-FE7BAE1D31D6";
        public const string FileEncryptionStatus = "7026EE57-CD74-4D95-97FB-5012D6F496B3";
        public const string TpmStatus = "BCE653A7-FFF2-4706-9E5B-4DBB2A61F7BD";
        public const string EndpointData = "042C9332-D58E-4AFA-9DFB-34D05356F0C1";
        public const string BiosAttributeStatus = "2B5A5459-8AA4-4BA7-9E63-DCC8E5E949C1";
        public const string AntiVirusStatus = "8FFD9F23-6026-4D61-B18D-9B0AFD86F607";
        public const string SecurityScoreAssessment = "F082AB6B-2D48-400E-9EC6-B772CD75DDB7";
        public const string MEVerification = "21378BEE-16FD-4E1D-9CB3-0BE850C8AB04";
        public const string SiemIntegrationTelemetry = "08395498-F4E1-456F-B435-8E28F7038234";
        public const string BiosEvents = "{D1CE732F-654E-474F-9436-1FA68B1AEF2A}"; // including curly braces for backward compatibility
        /// <summary>
        /// Like BiosEvents, this one is written with braces.
        /// </summary>
        public const string BiosEventsFullPldm = "{878613EE-0193-4D2A-A025-B8A5D1CE2232}";
        public const string ImageCapture = "{891A0D06-4EC1-4821-9044-A96568136E4A}"; // including curly braces for backward compatibility
        public const string SecuredComponentVerification = "212F08DA-27E4-424A-BA0F-C670E38640D7";
        public const string CveVerification = "7A821297-EA1E-487F-B8BE-0276ACB09496";
    }
}
