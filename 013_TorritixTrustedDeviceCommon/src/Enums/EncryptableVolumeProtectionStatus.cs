namespace Torritix.TrustedDevice.Common.Enums
{
    /// <summary>
    /// Volume encryption protection status on/off for volume.
    /// This is only reporting on the state of the volume, not if it's locked or not.
    /// Reference:
    ///  https://docs.microsoft.com/en-us/windows/win32/secprov/mgmt-methods-for-protectionstatus
    /// </summary>
    public enum EncryptableVolumeProtectionStatus
    {
        /// <summary>
        /// Protection off on the volume
        /// </summary>
        Off = 0,

        /// <summary>
        /// Protection on for the volume
        /// </summary>
        On = 1,

        /// <summary>
        /// Protection unknown on for the volume.
        /// This could mean more state changes involved like partial encryption etc
        /// </summary>
        Unknown = 2,
    }
}
