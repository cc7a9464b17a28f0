using System;
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.Events;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Defines the contract of a store of captured images
    /// </summary>
    public interface IImageStore
    {
        /// <summary>
        /// Tests whether the provided boot block combined with the necessary runtime environment 
        /// can produce a working WM for runtime verification.  If so, it adds the boot block to the 
        /// store as a special BiosImage with Type = StoredImageFormat.UncachedBootBlock. The format
        /// argument parameter overrides the image file extension in determining which test to perform
        /// </summary>
        /// <param name="bootBlockFile">The boot block file image captured during the previous boot</param>
        /// <param name="format">The file format (if any) of the file to be stored</param>       
        /// <returns>
        /// Tuple containing Success status followed by ImageName, CaptureDate and MD5 and SHA256 hashes of the boot block image.
        /// </returns>
        Tuple<bool, string, DateTime, byte[], byte[]> AddImageToStore(IBootBlockImageFile bootBlockFile,
            StoredImageFormat format);

        /// <summary>
        /// Tests whether the provided WM image is capable of being mapped into memory. If so, it adds the image
        /// to the store as a BiosImage with the relevant Type. The format argument parameter overrides the image
        /// file extension in determining which test to perform. If no format argument is provided, then 
        /// AddImageToStore makes no attempt to determine a test based on the file extension.
        /// </summary>
        /// <param name="stream">The file image captured during the previous boot</param>
        /// <param name="format">The file format (if any) of the file to be stored</param>
        /// <returns>
        /// Tuple containing Success status followed by ImageName, CaptureDate and MD5 and SHA256 hashes of the image.
        /// </returns>
        Tuple<bool, string, DateTime, byte[], byte[]> AddImageToStore(System.IO.Stream stream, StoredImageFormat format);

        /// <summary>
        /// Returns the stored images in the list
        /// </summary>
        /// <returns>The list of stored images</returns>
        IEnumerable<IImageMetadata> GetStoredImages();

        /// <summary>
        /// Exports images from the store to a specified location
        /// </summary>
        /// <param name="exportCapturePath">The path to export files to</param>
        /// <returns>A list of paths to exported image files</returns>
        List<string> ExportAllStoredImages(string exportCapturePath);

        /// <summary>
        /// Exports most recent image from the store to a specified location
        /// </summary>
        /// <param name="exportCapturePath">The path to export the file</param>
        /// <returns>A path to a exported image file</returns>
        string ExportMostRecentImage(string exportCapturePath);
    }
}
