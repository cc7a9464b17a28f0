/*
 * Server answer listing BIOS versions plus one recommended version string.
 */
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IBiosLatestVersion
    {
        List<string> VersionList { get; set; }
        string RecommendedVersion { get; set; }
    }
}
