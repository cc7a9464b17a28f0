/*
 * Ten get-only component measurements, each exposing only a settable Grade; SecurityScoreComponent
 * also lists Endpoint, which has no property here.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ISecurityScoreMeasurements
    {
        IComponentMeasurements Antivirus { get; }
        IComponentMeasurements Firewall { get; }
        IComponentMeasurements DiskEncryption { get; }
        IComponentMeasurements Tpm { get; }
        IComponentMeasurements BiosVerification { get; }
        IComponentMeasurements MEVerification { get; }
        IComponentMeasurements BiosIoaDetection { get; }
        IComponentMeasurements BiosAdminPasswordSet { get; }
        IComponentMeasurements CveVerification { get; }
        IComponentMeasurements ScvVerification { get; }
    }
}
