/*
 * Replaces the two path-integrity checks of the base implementation with versions that report
 * every path as valid, while the constructor passes all dependencies to the base unchanged.
 */
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.PathIntegrity.Interfaces;

namespace Torritix.TrustedDevice.Common.PathIntegrityControl
{
    public class PathIntegrityDebugImplementation : PathIntegrityImplementation
    {
        public PathIntegrityDebugImplementation(IPathIntegrityValidator pathIntegrityValidator, IPathWrapper pathWrapper, IPathIntegrityDesiredAcls pathIntegrityDesiredAcls, string programDataPath) : base(pathIntegrityValidator, pathWrapper, pathIntegrityDesiredAcls, programDataPath)
        {

        }

        /// <summary>
        /// Returns true for any filePath and either noSymlinkCorrection value without examining the
        /// path.
        /// </summary>
        public override bool ValidateCorrectPathIntegrity(string filePath, bool noSymlinkCorrection = false)
        {
            return true;
        }

        public override bool ValidateCorrectInstallerPathIntegrity(string filePath)
        {
            return true;
        }
    }
}
