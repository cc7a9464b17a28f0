namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Enum type representing the UI exceptions of scan quick run & remote run.
    /// </summary>
    public enum IotExceptions
    {
        /// <summary>
        /// Codes start at zero; UnknownErrorCode is last, so it is 7.
        /// </summary>
        ErrorInPageNameRemoteActionNotification = 0,
        ErrorInGetIotCmdNameOnTncSelection,
        ErrorInIOTscanReadiness,
        ErrorInIOTHWRemediationStatus,
        ErrorInCancelingSoftwareScan,
        ErrorResponseUnavailablePupAsync,
        ErrorinRunPassiveRunNowButtonClickAsync,
        UnknownErrorCode
    }
}
