namespace Torritix.DordeTor.Client.Utilities.StateLogger
{
    #region Logger Classes
    /// <summary>
    /// Represents the InstallerStatus
    /// </summary>
    public class InstallerStatus
    {
        /// <summary>
        /// Will set Installer status code name
        /// </summary>
        public string StatusCode { get; set; }
        /// <summary>
        /// Will set uninstaller message to the stored file
        /// </summary>
        public string StatusMessage { get; set; }
    }
    #endregion
}
