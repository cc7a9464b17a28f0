using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The image-capture half of the agent's command line (CommandLineParser).
    /// </summary>
    public class ImageCaptureConfig : IImageCaptureConfig
    {
        public string ExportCapturePath { get; set; }

        public bool ExportAllCapturedImages { get; set; }

        public bool Run { get; set; }
    }
}
