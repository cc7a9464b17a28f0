using System;
using Torritix.TrustedDevice.Agent.Common.Events;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Contracts necessary for BVS to extract data from an image without loading the entire image into memory.
    /// This allows for the possibility of larger BIOS images (e.g. Precision desktop, Inspiron)
    /// </summary>
    public interface IImageMetadata
    {
        /// <summary>
        /// Exports the contents of the image to a file. Required because the T1000
        /// server requires file input for validation.
        /// </summary>
        /// <param name="outputPath">The path on disk where the image will be written</param>
        /// <returns>
        /// The full file path of the exported image, if the image was exported successfully;
        /// null otherwise
        /// </returns>
        string Export(string outputPath);

        /// <summary>
        /// Computes the hash of the image, using the requested algorithm
        /// </summary>
        /// <param name="hash">Determines which algorithm to apply to the image</param>
        /// <returns>The requested hash, if the requested hash is available; null otherwise</returns>
        byte[] GetHash(HashEnum hash);

        /// <summary>
        /// Gets the preferred hash type of the image
        /// </summary>
        /// <returns>The preferred hash type</returns>
        HashEnum? GetPreferredHashType();

        /// <summary>
        /// Get a printable name for the image (for logging purposes)
        /// </summary>
        /// <returns>a printable name</returns>
        string GetFileName();

        /// <summary>
        /// The original path of the image, prior to export
        /// </summary>
        string ImagePath { get; }

        /// <summary>
        /// The DateTime when the image was captured
        /// </summary>
        DateTime ImageCaptureTime { get; }
    }
}
