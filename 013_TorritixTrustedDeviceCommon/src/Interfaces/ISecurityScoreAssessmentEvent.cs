/*
 * Event wrapper giving an event type, service tag and assessment payload.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ISecurityScoreAssessmentEvent
    {
        string EventType { get; }
        string ServiceTag { get; set; }
        ISecurityScoreAssessment EventPayload { get; }
    }
}
