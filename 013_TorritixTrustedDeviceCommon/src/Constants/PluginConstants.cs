/*
 * Fixed identifiers for the plugins, written as upper-case hyphenated GUID strings without braces,
 * plus a policy proxy version, a local named-pipe endpoint and a passport GUID. Each value is a
 * plain string, so its case and form must stay exactly as written. The plugins are grouped by
 * area: BIOS, policy and telemetry, security score, ME, SIEM, SCV and CVE.
 */
namespace Torritix.TrustedDevice.Common.Constants
{
    public static class PluginConstants
    {
        // TDP Plugins
        public const string TrustedDevicePluginManagerPluginGuid = "0A82F66C-9DCD-4484-945D-53D91EB8B05D";
        public const string BiosDriverPluginGuid = "31B5BCC0-9CC5-4C25-8451-BBCFB83DA8E1";
        public const string BiosServerPluginGuid = "21D34087-15E2-430F-9B30-1E03036638ED";
        public const string BiosManagerPluginGuid = "4345CBAD-0910-48C1-B822-901A809A5590";
        public const string BiosImageCapturePluginGuid = "58864B0B-F455-40A1-B71F-209FC8346C0E";
        public const string ImageStorePluginGuid = "2D802626-B862-4FC1-BBDC-AC495FA9FCAA";
        public const string IpcServerPluginGuid = "8E7D354C-0890-45A5-BC81-F5EF8105F0BF";
        public const string BiosAttributePluginGuid = "9A8D9299-AAAB-4749-9B16-8CB91A00746D";
        public const string BiosEventCapturePluginGuid = "C7BD74F0-52B2-4DD4-9356-A893A2700BE3";
        public const string IndicatorsOfAttackPluginGuid = "88A0FEC3-7260-4F4E-B8FD-867B0EFBE09B";

        public const string TestPluginGuid = "AAD4F431-2397-4393-B7F8-9796D232DB3A";

        public const string PolicyProxyPluginGuid = "9B01AAD3-86AD-436A-831D-1417850CF421";
        /// <summary>
        /// This is held as text, not as a number or Version, so any comparison made on it works on
        /// strings.
        /// </summary>
        public const string PolicyProxyVersion = "1.1";
        public const string TestPolicyPluginGuid = "9B1420E6-410F-4CDE-A8A3-B58CFA56C441";
        public const string SecureEventLogPluginGuid = "B0A297AC-0063-4BA0-97BA-1BBE9BBBE283";
        public const string DataAggregatorPluginGuid = "76E7501D-6E8B-4CFF-AF28-CF3AE0D60A74";
        public const string TelemetryFileWriterPluginGuid = "37D32578-5F29-4646-B2D9-CFB28F732A16";
        public const string TelemetryUploadPluginGuid = "7D3E6C00-44C9-442B-AF59-C24B12F44D22";
        public const string EndpointDataPluginGuid = "4B85556D-23AE-4F93-BA48-9EB59182040A";
        public const string TelemetryConsumerPluginGuid = "C62CD838-D49C-445C-AAE0-94B64AB5BA53";

        public const string SecurityScoreDataCollectorPluginGuid = "DCDD33E5-2696-4ABF-A971-4BC38F37307D";
        public const string SecurityScoreDataPublisherPluginGuid = "D2BD5C2D-3869-4EB7-8723-9E17DFD6A79C";
        public const string DeviceManagementControllerPluginGuid = "138FB697-6A19-42FD-9B52-DFD653692F39";

        public const string MEDriverPluginGuid = "5535CA0E-D09C-4853-A5DA-9A2D868FC96A";
        public const string MEServerPluginGuid = "75191506-9022-482A-889D-B2F0E4C70D8B";
        public const string MEVerificationPluginGuid = "CB18BDDF-94DD-44E1-84CB-69912CBBC9A3";

        public const string SIEMIntegrationPluginGuid = "A920586F-A0E2-40A6-A254-B8E17F65A560";

        public const string ScvPluginGuid = "7178FB8E-2667-4A00-B16F-FB7A5F5C1937";
        public const string DeviceManagerPluginGuid = "2E6DC8A0-2976-4FB1-8EC2-53FCF5C56916";

        /// <summary>
        /// A net.pipe URI, so it addresses only a named pipe on the local machine; the GUID in its
        /// path is part of the address.
        /// </summary>
        public const string EndPointAddress = "net.pipe://localhost/C048C98C-7EBF-4DBD-9046-D6778298BE30";
        public const string ScvPassportGuid = "BA20BA2A-B358-465E-8F96-90A7139B0F34";

        public const string CveVerificationPluginGuid = "9C1A8B38-CDC9-45B6-807E-F5DFFB719308";
    }
}
