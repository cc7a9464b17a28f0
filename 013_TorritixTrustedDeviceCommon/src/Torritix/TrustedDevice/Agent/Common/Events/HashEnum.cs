namespace Torritix.TrustedDevice.Agent.Common.Events
{
    /// <summary>
    /// Contains the current supported Hash Types for BIOS verification.
    /// </summary>
    public enum HashEnum
    {
        /// <summary>
        /// SHA256 Hash Type.
        /// </summary>
        SHA256 = 1
    }
}
