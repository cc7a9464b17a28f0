/*
 * Correlation id holder that judges, against a previous record, whether it stays.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ICorrelationId
    {
        string CorrelationId { get; set; }

        bool ShouldCorrelationIdRemainSame(ICorrelationId previousRecord);
    }
}
