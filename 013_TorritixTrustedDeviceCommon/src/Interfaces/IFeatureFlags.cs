/*
 * Answers whether a given FeatureFlag is turned on.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IFeatureFlags
    {
        bool GetFlag(FeatureFlag feature);
    }
}
