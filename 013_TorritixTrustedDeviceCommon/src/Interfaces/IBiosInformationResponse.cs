using Torritix.TrustedDevice.Common.DataObjects;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    // Once we get a Base64 response we will create this object from Json.
    // Perhaps in the future we could create this from PEM or XML.
    public interface IBiosInformationResponse
    {
        /// <summary>
        /// Hash regions are relative to BiosStartAddress, and HashType selects the algorithm used
        /// to measure them.
        /// </summary>
        int BiosId { get; set; }
        ulong BiosStartAddress { get; set; }
        bool SingleHash { get; set; }
        MapHashType HashType { get; set; }
        List<BiosRegionDescriptor> BiosHashRegions { get; set; }
        bool IsValid { get; }
        bool IsBiosHashRegionsValid { get; }
    }
}
