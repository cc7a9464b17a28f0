namespace Torritix.DordeTor.Client.DomainModel.Sanitization
{
    /// <summary>
    /// Status codes which are used get update from API call.
    /// </summary>
    public enum ESanitizationStatusCode
    {
        None,
        /// <summary>
        /// Each stage has its own block: cab from 1201, DCC mode from 1221, OS download from 1241.
        /// </summary>
        CabDownloadStarted = 1201,
        CabDownloadSuccess,
        CabDownloadError,
        CabCertificateError,
        /// <summary>
        /// DccModeValidationStarted is 1224, after the success and error codes, because values
        /// follow position.
        /// </summary>
        DccModeValidationSuccess = 1221,
        DccModeValidationError,
        DccInvalidSignatureError,
        DccModeValidationStarted,
        VcInvalidSignatureError,
        OsDownloadStarted=1241,
        OsDownloadSuccess,
        OsDownloadError
    }
}
