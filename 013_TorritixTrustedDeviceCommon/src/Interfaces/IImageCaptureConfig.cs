/*
 * Holds settable image-capture options: the export path, whether to export all captures, and
 * whether to run.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IImageCaptureConfig
    {
        string ExportCapturePath { get; set; }
        bool ExportAllCapturedImages { get; set; }
        bool Run { get; set; }
    }
}
