/*
 * Numbers event identifiers implicitly from UnknownId = 0 upward, so each member's value is its
 * position; for example BVPass is 13 and DataLogCorrupt is 27.
 */
namespace Torritix.TrustedDevice.Common.Enums
{
    public enum EventId
    {
        /// <summary>
        /// Only this member has an explicit value, so inserting or reordering members shifts the
        /// value of every later one.
        /// </summary>
        UnknownId = 0,
        UtilityWarningMsgEventId,
        UtilityErrorMsgEventId,
        Utility2WarningMsgEventId,
        Utility2ErrorMsgEventId,
        NewCorruptedImageFoundId,
        ExistingCorruptedImageFoundId,
        ImageNotAvailableId,
        UtilityInformationMsgEventId,
        Utility2InformationMsgEventId,
        IoAClearedEventId, // For plugin firewall and scanner.
        IoAPartialEventId, // For immediate firewall events via WinDLL.
        IoAFullEventId, // For plugin scanner events.
        /// <summary>
        /// From here, pass, failure and warning come in groups of three.
        /// </summary>
        BVPass,
        BVFailure,
        BVWarning,
        SSPass,
        SSFail,
        SSWarning,
        ManageabilityEngineVerificationPass,
        ManageabilityEngineVerificationFailure,
        ManageabilityEngineVerificationWarning,
        SecuredComponentVerificationPass,
        SecuredComponentVerificationFail,
        SecuredComponentVerificationWarning,
        CommonVulnerabilitiesAndExposuresVuln,
        CommonVulnerabilitiesAndExposuresSoc,
        DataLogCorrupt
    }
}
