namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Enums for Action Type
    /// </summary>
    public enum ExecuteActionType
    {
        /// <summary>
        /// OpenURL is zero and the default action type.
        /// </summary>
        OpenURL,
        RunCommand,
        Execute,
        DownloadAndInstall,
    }
}
