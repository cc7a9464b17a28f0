namespace Torritix.TrustedDevice.Common.Exceptions
{
    /// <summary>
    /// The kind of error encountered when attempting to retrieve the server response JSON
    /// used to validate the BIOS
    /// </summary>
    public enum ServerResponseErrorKind
    {
        /// <summary>
        /// UnknownError is zero, so an unset kind reads as unknown.
        /// </summary>
        UnknownError = 0,
        PlatformNotSupported = 1,
        VersionNotSupported = 2
    }
}
