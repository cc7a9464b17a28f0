namespace Torritix.TrustedDevice.Common.Controller
{
    /// <summary>
    /// Constants of the device's security score; a component measurement carries its grade.
    /// </summary>
    public static class SecurityScoreConstants
    {
        public enum Grade
        {
        }
    }
}
