using System.Collections.Generic;
using Torritix.TrustedDevice.Common.Controller;

namespace Torritix.TrustedDevice.Common.Constants
{
    /// <summary>
    /// Constants associated with the Secure Event Log.
    /// Queue GUIDs are formatted '{GUID}'
    /// Note that some queue file names are dependent on one another (clear queue file name is set in code).
    /// DCF_A is the clear queue
    /// DCF_B is the secured queue
    /// DCF_C is the clear backup of the secure queue (B)
    /// DCF_D is the secure backup and the file to check for to know if the gadget is installed (0 bytes).
    /// Once B is gone, DCF_A is removed on the first successful read.
    /// Detailed filenames of format: {0:D2}_{1}_{2}_erl, with queueNum followed by stage
    /// </summary>
    public static class SecureEventLogConstants
    {
        /// <summary>
        /// Bios Attributes Queue GUID
        /// </summary>
        public const string BiosAttributesQueueId = "{00D1186F-FC23-4F3E-AF1F-B4C6E107987E}";

        /// <summary>
        /// Bios Events Queue GUID
        /// </summary>
        public const string BiosEventsQueueId = "{D1CE732F-654E-474F-9436-1FA68B1AEF2A}";

        /// <summary>
        /// Bios Events - Full Pldm Event Queue GUID
        /// </summary>
        public const string BiosEventsFullPldmQueueId = "{878613EE-0193-4D2A-A025-B8A5D1CE2232}";

        /// <summary>
        /// Image Capture Queue GUID
        /// </summary>
        public const string ImageCaptureQueueId = "{891A0D06-4EC1-4821-9044-A96568136E4A}";

        /// <summary>
        /// IoA Queue GUID
        /// </summary>
        public const string IoaQueueId = "{4A510E9D-3F61-4628-9176-C34BFC478981}";

        /// <summary>
        /// If opening a file fails because it is corrupted, this will be thrown.
        /// The file will be ignored and the next file will be attempted.
        /// </summary>
        public const int CorruptedFileHResult = -2147024262;

        /// <summary>
        /// If opening a file fails because it is in use, this will be thrown.
        /// Allow the process to try again later.
        /// </summary>
        public const int AccessDeniedHResult = -2147024891;
    }
}
