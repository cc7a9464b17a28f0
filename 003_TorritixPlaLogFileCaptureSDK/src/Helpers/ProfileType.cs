namespace Torritix.Pla.LogFile.Capture.SDK.Helpers
{
    /// <summary>
    /// SDK Log file description
    /// </summary>
    public enum ProfileType
    {
        /// <summary>
        /// Device Profile
        /// </summary>
        DeviceProfile,
        /// <summary>
        /// Error Profile
        /// </summary>
        ErrorProfile
    }
}
