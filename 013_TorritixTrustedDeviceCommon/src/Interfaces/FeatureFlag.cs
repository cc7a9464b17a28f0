/*
 * Names switchable features; AutoUpdate, the only member, is 0, so a default FeatureFlag equals
 * it.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public enum FeatureFlag
    {
        AutoUpdate,
    }
}
