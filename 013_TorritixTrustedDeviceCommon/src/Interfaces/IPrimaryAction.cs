/*
 * Contract for a primary action: signalled through an auto-reset event, awaited with timeout or
 * cancellation, queried for completion, and reporting statuses that can be queued and resent.
 */
using System;
using System.Threading;
using Torritix.TrustedDevice.Common.DataObjects;
using Torritix.TrustedDevice.Common.Enums;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IPrimaryAction : IDisposable
    {
        AutoResetEvent PerformActionEvent { get; }
        string Description { get; }
        int MaxIpcStatusQueueSize { get; set; }
        void PerformPrimaryAction(out PrimaryActionStatus primaryActionStatus);
        void PrimaryActionCompleted(out PrimaryActionStatus primaryActionStatus);
        /// <summary>
        /// The default of -1 matches Timeout.Infinite.
        /// </summary>
        PrimaryActionWaitStatus WaitForPrimaryActionToComplete(int timeoutInMilliseconds = -1);
        PrimaryActionWaitStatus WaitForPrimaryActionToComplete(int timeoutInMilliseconds, CancellationToken externalToken);
        /// <summary>
        /// Nullable, leaving room for an undetermined answer besides true and false.
        /// </summary>
        bool? IsPrimaryActionCompleted();
        PrimaryActionStatus GetStatus();
        void ResendQueuedNotifications();
        void ReportStatus(PrimaryActionStatusType primaryActionStatusType, string message, string jsonData = null, bool suppressDuplicates = true);
        void LogAndReportError(string errorMsg);
        void LogAndReportException(string errorMsg, Exception ex);
    }
}
