using Torritix.TrustedDevice.Common.Enums;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Interface to be implemented by SecurityScore providers - providers of SiemData
    /// when custom extension of security score attributes are present
    /// </summary>
    public interface ISecurityScoreAssessmentCalculator : ISecurityScoreAssessmentEvent, IWindowsEventLogEntry
    {
        /// <summary>
        /// Get the assessment string (Warning, Critical, OK' depending on score)
        /// </summary>
        /// <returns>Assessment string (Critical, Warning, OK)</returns>
        string GetAssessment();

        /// <summary>
        /// Get the Score string
        /// </summary>
        /// <returns>Score string</returns>
        string GetScore();
    }
}
