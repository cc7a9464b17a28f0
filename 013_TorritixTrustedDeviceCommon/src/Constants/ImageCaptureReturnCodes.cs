using System.Runtime.Serialization;

namespace Torritix.TrustedDevice.Common.Constants
{
    /// <summary>
    /// Codes start at 100 and run consecutively; the contract name differs from the enum name, so
    /// serialized data uses ImageCaptureReturns.
    /// </summary>
    [DataContract(Name = "ImageCaptureReturns")]
    public enum ImageCaptureReturnCodes
    {
        [EnumMember]
        Success = 100,                     // Success; image captured
        [EnumMember]
        UnknownError = 101,                // UnknownError, Exception
        [EnumMember]
        PluginUnavailable = 102,           // BIOSSetting plugin not available
        [EnumMember]
        InvalidParameters = 103,           // Required parameters not defined, value null
        [EnumMember]
        ImageNotAvailable = 104,           // Image is not available from BIOSSetting plugin
        [EnumMember]
        ImageWriteError = 105,             // Failed to write image to file
        [EnumMember]
        ImageReadError = 106,              // Cant' read local stored image file to verify signature
    }
}
