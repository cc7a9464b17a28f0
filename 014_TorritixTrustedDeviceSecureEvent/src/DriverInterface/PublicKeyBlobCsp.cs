using System;

namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Class that holds the CSP header
    /// </summary>
    public class PublicKeyBlobCsp : IDriverInterfaceObject
    {
        /// <summary>
        /// Gets or sets the blob type.
        /// </summary>
        public CspBlobType BlobType { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        public byte Version { get; set; }

        /// <summary>
        /// Gets or sets the alg id.
        /// </summary>
        public CspAlgId AlgId { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="blobType"></param>
        /// <param name="version"></param>
        /// <param name="algId"></param>
        public PublicKeyBlobCsp(CspBlobType blobType = CspBlobType.PublicKeyBlob, byte version = 0x4, CspAlgId algId = CspAlgId.RsaKeyX)
        {
            this.BlobType = blobType;
            this.Version = version;
            this.AlgId = algId;
        }

        /// <summary>
        /// Gets the bytes to send to the driver.
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes()
        {
            // Always eight zero bytes; the blob type, version and algorithm id are not written.
            byte[] data = new byte[8];
            return data;
        }

        /// <summary>
        /// Gets the number of bytes to add to the device control buffer.
        /// </summary>
        /// <returns></returns>
        public int GetBytesLength()
        {
            // Must stay equal to the length GetBytes returns.
            return 8;
        }

    }
}
