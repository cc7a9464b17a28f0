/*
 * Pairs a compressed content stream with the compression type applied to it.
 */
using System.IO;

namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    public class CompressionResult
    {
        public Stream CompressedFileContents { get; set; }

        public CompressionType CompressionTypeApplied { get; set; }
    }
}
