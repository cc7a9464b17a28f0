/*
 * Retrieves a security score and per-kind verification results, each verification getter driven by
 * its own query string.
 */
using Torritix.TrustedDevice.Common.Model;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IEventLogger
    {
        SecurityScore GetSecurityScoreEventLog();
        WelResult GetBIOSVerificationEventLog(string eventQuery);
        WelResult GetMEVVerificationEventLog(string eventQuery);
        WelResult GetCVEVerificationEventLog(string eventQuery);
        WelResult GetSCVVerificationEventLog(string eventQuery);
        /// <summary>
        /// Returns void and takes the target SecurityScore together with all four queries at once.
        /// </summary>
        void GetDTDWELData(SecurityScore securityScore, string BVQuery, string MEVQuery, string SCVQuery, string CVEQuery);
        bool IsParseCVESCV { get; set; }
    }
}
