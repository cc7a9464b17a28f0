/*
 * Correlated score assessment: measurements, a nullable score that keeps absence distinct from
 * zero, and an epoch timestamp.
 */
using Torritix.TrustedDevice.Common.Constants;
using Torritix.TrustedDevice.Common.Model;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ISecurityScoreAssessment : ICorrelationId
    {
        ISecurityScoreMeasurements Measurements { get; }
        int? Score { get; set; }
        long EpochTimestamp { get; set; }
    }
}
