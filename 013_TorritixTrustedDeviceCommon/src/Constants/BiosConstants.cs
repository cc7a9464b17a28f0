using System;

namespace Torritix.TrustedDevice.Common.Constants
{
    /// <summary>
    /// Mock values used when real system data is unavailable; timestamps here are placeholders
    /// overwritten at run time.
    /// </summary>
    public static class BiosConstants
    {
        /// <summary>
        /// used for mock data when API is not generating ImageId
        /// </summary>
        public const string ImageId = "mock imageId";

        /// <summary>
        /// BIOS Version
        /// </summary>
        public const string BiosVersion = "mock ApiVersionMock 6";

        /// <summary>
        /// ServiceTag mock data
        /// </summary>
        public const string ServiceTag = "4JRZDT2";

        /// <summary>
        /// HardwareId mock data
        /// </summary>
        public const string HardwareId = "3B2480B9-E6F53240-B47EDAA5-1F862C2A-05769167-58E34E62-EA686B47-8F499033";

        /// <summary>
        /// ModelId mock data
        /// </summary>
        public const string ModelId = "OptiPlex 7060";

        /// <summary>
        /// BIOS validation timestamp mock data. Will be populated during run time
        /// </summary>
        public const string TimeStamp = "08/28/2019 18:28:00";

        /// <summary>
        /// Client timestamp mock data. Will be populated during runtime
        /// </summary>
        public const string ClientTimeStamp = "08/28/2019 18:27:56";

        /// <summary>
        /// AES Key size in bytes
        /// </summary>
        public const ushort AesKeySizeInBytes = 32;      // 256bit/8bit = 32 bytes

        /// <summary>
        /// Default data block size for input/output file operations
        /// </summary>
        public const ushort BufferSize = 16384;          // 16K block size

        /// <summary>
        /// IOCTL result value returned by BIOS
        /// </summary>
        public const uint IoctlResult = 0x1000; // bit#12

        /// <summary>
        /// Image Capture filename extension for signature
        /// Final filename will be like this: BIOSImageCapture.rom.sha256
        /// </summary>
        public const string ImageCaptureSignedHashFileExtensionV1 = ".sha256";

        /// <summary>
        /// Image capture filename
        /// </summary>
        public const string ImageCaptureFileBaseName = "BIOSImageCapture";

    }
}
