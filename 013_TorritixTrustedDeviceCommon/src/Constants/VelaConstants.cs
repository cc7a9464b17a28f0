/*
 * Fixed pairs of identifier and source name for three data sources: endpoint data, BIOS
 * verification and IoA. Each identifier goes with the name after it.
 */
namespace Torritix.TrustedDevice.Common.Constants
{
    public class VelaConstants
    {
        public const string EndpointDataProviderId = "4b85556d-23ae-4f93-ba48-9eb59182040a";
        public const string EndpointDataSourceName = "Endpoint";

        public const string BiosProviderId = "4345cbad-0910-48c1-b822-901a809a5590";
        public const string BiosSourceName = "BiosVerification";

        public const string IoaId = "88a0fec3-7260-4f4e-b8fd-867b0efbe09b";
        public const string IoaSourceName = "IoA";
    }
}
