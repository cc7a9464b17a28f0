using System.Collections.Generic;
using System.Diagnostics;
using Torritix.TrustedDevice.Common.DataObjects;
using Torritix.TrustedDevice.Common.Enums;

namespace Torritix.TrustedDevice.Common.Factory
{
    /// <summary>
    /// The message table of the events the agent writes (WindowsEventLogger). The verification
    /// results read the way EventLoggerHelper parses them.
    /// </summary>
    public static class MessageEntryFactory
    {
        private const string ScanResult = "Torritix Trusted Device has completed {0} scan of the system with service tag {{0}} at {{1}}. Result: {{2}}";

        private static readonly Dictionary<EventId, MessageEntry> Messages = new List<MessageEntry>
        {
            Entry(EventId.UtilityWarningMsgEventId, EventLogEntryType.Warning, CategoryId.UtilityMsgCategory, "{0}"),
            Entry(EventId.UtilityErrorMsgEventId, EventLogEntryType.Error, CategoryId.UtilityMsgCategory, "{0}"),
            Entry(EventId.UtilityInformationMsgEventId, EventLogEntryType.Information, CategoryId.UtilityMsgCategory, "{0}"),
            Entry(EventId.Utility2WarningMsgEventId, EventLogEntryType.Warning, CategoryId.UtilityMsgCategory, "{0}"),
            Entry(EventId.Utility2ErrorMsgEventId, EventLogEntryType.Error, CategoryId.UtilityMsgCategory, "{0}"),
            Entry(EventId.Utility2InformationMsgEventId, EventLogEntryType.Information, CategoryId.UtilityMsgCategory, "{0}"),
            Entry(EventId.NewCorruptedImageFoundId, EventLogEntryType.Warning, CategoryId.ImageCaptureCategory, "A new corrupted BIOS image was captured: {0}"),
            Entry(EventId.ExistingCorruptedImageFoundId, EventLogEntryType.Warning, CategoryId.ImageCaptureCategory, "A corrupted BIOS image that was captured before was found again: {0}"),
            Entry(EventId.ImageNotAvailableId, EventLogEntryType.Warning, CategoryId.ImageCaptureCategory, "No captured BIOS image is available."),
            Entry(EventId.IoAClearedEventId, EventLogEntryType.Information, CategoryId.IndicatorsOfAttack, "Indicator of attack cleared: {0}"),
            Entry(EventId.IoAPartialEventId, EventLogEntryType.Warning, CategoryId.IndicatorsOfAttack, "Indicator of attack partly detected: {0}"),
            Entry(EventId.IoAFullEventId, EventLogEntryType.Error, CategoryId.IndicatorsOfAttack, "Indicator of attack detected: {0}"),
            Entry(EventId.BVPass, EventLogEntryType.Information, CategoryId.UtilityMsgCategory, "BIOS verification passed: {0}"),
            Entry(EventId.BVFailure, EventLogEntryType.Error, CategoryId.UtilityMsgCategory, "BIOS verification failed: {0}"),
            Entry(EventId.BVWarning, EventLogEntryType.Warning, CategoryId.UtilityMsgCategory, "BIOS verification could not complete: {0}"),
            Entry(EventId.SSPass, EventLogEntryType.Information, CategoryId.UtilityMsgCategory, "{0}"),
            Entry(EventId.SSFail, EventLogEntryType.Error, CategoryId.UtilityMsgCategory, "{0}"),
            Entry(EventId.SSWarning, EventLogEntryType.Warning, CategoryId.UtilityMsgCategory, "{0}"),
            Entry(EventId.ManageabilityEngineVerificationPass, EventLogEntryType.Information, CategoryId.UtilityMsgCategory, string.Format(ScanResult, "an Intel ME Verification")),
            Entry(EventId.ManageabilityEngineVerificationFailure, EventLogEntryType.Error, CategoryId.UtilityMsgCategory, string.Format(ScanResult, "an Intel ME Verification")),
            Entry(EventId.ManageabilityEngineVerificationWarning, EventLogEntryType.Warning, CategoryId.UtilityMsgCategory, string.Format(ScanResult, "an Intel ME Verification")),
            Entry(EventId.SecuredComponentVerificationPass, EventLogEntryType.Information, CategoryId.UtilityMsgCategory, string.Format(ScanResult, "a Secured Component Verification")),
            Entry(EventId.SecuredComponentVerificationFail, EventLogEntryType.Error, CategoryId.UtilityMsgCategory, string.Format(ScanResult, "a Secured Component Verification")),
            Entry(EventId.SecuredComponentVerificationWarning, EventLogEntryType.Warning, CategoryId.UtilityMsgCategory, string.Format(ScanResult, "a Secured Component Verification")),
            Entry(EventId.CommonVulnerabilitiesAndExposuresVuln, EventLogEntryType.Warning, CategoryId.UtilityMsgCategory, string.Format(ScanResult, "a Common Vulnerabilities and Exposures (CVE)")),
            Entry(EventId.CommonVulnerabilitiesAndExposuresSoc, EventLogEntryType.Information, CategoryId.UtilityMsgCategory, string.Format(ScanResult, "a Common Vulnerabilities and Exposures (CVE)")),
            Entry(EventId.DataLogCorrupt, EventLogEntryType.Error, CategoryId.UtilityMsgCategory, "The secure event log {0} is corrupt."),
        }.ToDictionary(entry => entry.eventId);

        /// <summary>
        /// The entry of the given id; null for an id that has none (UnknownId).
        /// </summary>
        public static MessageEntry MessageEntryForId(EventId eventId)
        {
            return Messages.TryGetValue(eventId, out var entry) ? entry : null;
        }

        private static MessageEntry Entry(EventId eventId, EventLogEntryType entryType, CategoryId categoryId, string message)
        {
            return new MessageEntry(eventId, entryType, categoryId, message);
        }
    }
}
