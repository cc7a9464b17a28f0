/*
 * Lists attribute names as string constants; each value equals its own field name, and "Unknown"
 * is among them.
 */
namespace Torritix.TrustedDevice.Common.Constants
{
    public static class PldmSupportedAttributes
    {
        public const string Unknown = "Unknown";
        public const string PasswordMinLen = "PasswordMinLen";
        public const string AdminPasswordMinLen = "AdminPasswordMinLen";
        public const string Microphone = "Microphone";
        public const string Camera = "Camera";
    }
}
