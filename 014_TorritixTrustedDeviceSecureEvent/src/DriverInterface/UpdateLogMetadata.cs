/*
 * Builds the update-log-metadata buffer in one of two layouts, chosen by whether
 * SigningPublicKeyBlob is set. The short layout is 12 bytes: signature, content version and
 * retention period. The signed layout uses a different signature word and adds the key algorithm,
 * key length and key offset for a 24-byte header, followed by the serialized key. FromBytes
 * recognises only the short layout.
 */
using System;

namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// UPDATE_LOG_METADATA ioctl structure
    /// </summary>
    public class UpdateLogMetadata : IDriverInterfaceObject
    {
        /// <summary>
        /// The first uint of a buffer holds one of these two words, which tells the layouts apart.
        /// </summary>
        const uint layoutSignature = 0x0A638DB2;
        const uint signedLayoutSignature = 0x0038F205;

        const int layoutSignatureOffset = 0;            // uint
        const int contentVersionOffset = layoutSignatureOffset + sizeof(uint);          // uint
        const int retentionPeriodInDaysOffset = contentVersionOffset + sizeof(uint);    // uint
        const int signingKeyAlgorithmOffset = retentionPeriodInDaysOffset + sizeof(uint);  // uint
        const int signingKeyLengthOffset = signingKeyAlgorithmOffset + sizeof(uint);    // uint
        const int signingKeyOffsetOffset = signingKeyLengthOffset + sizeof(uint);       // uint

        /// <summary>
        /// The short layout ends after the retention field at 12 bytes; the signed layout ends
        /// after the offset field at 24.
        /// </summary>
        const int ioctlStructSize = retentionPeriodInDaysOffset + sizeof(uint);         // 12
        const int ioctlStructSize2 = signingKeyOffsetOffset + sizeof(uint);             // 24

        public uint ContentVersion { get; set; }
        public uint RetentionPeriodInDays { get; set; }
        public BcryptRsaKey SigningPublicKeyBlob { get; set; }
        public DtdselAlgorithm SigningKeyAlgorithm { get; set; }

        public byte[] GetBytes()
        {
            byte[] updateMetadata;
            if (SigningPublicKeyBlob != null)
            {
                // A 283-byte key gives a 307-byte buffer, with 283 at offset 16 and 24 at offset
                // 20.
                updateMetadata = new byte[ioctlStructSize2 + SigningPublicKeyBlob.GetBytesLength()];
                BitConverter.GetBytes(signedLayoutSignature).CopyTo(updateMetadata, layoutSignatureOffset);
                BitConverter.GetBytes(ContentVersion).CopyTo(updateMetadata, contentVersionOffset);
                BitConverter.GetBytes(RetentionPeriodInDays).CopyTo(updateMetadata, retentionPeriodInDaysOffset);
                BitConverter.GetBytes((uint)SigningKeyAlgorithm).CopyTo(updateMetadata, signingKeyAlgorithmOffset);
                BitConverter.GetBytes((uint)SigningPublicKeyBlob.GetBytesLength()).CopyTo(updateMetadata, signingKeyLengthOffset);             // Length of blob
                BitConverter.GetBytes(ioctlStructSize2).CopyTo(updateMetadata, signingKeyOffsetOffset);         // Offset for blob
                SigningPublicKeyBlob.GetBytes().CopyTo(updateMetadata, ioctlStructSize2);
            }
            else
            {
                // SigningKeyAlgorithm is not written in the short layout.
                updateMetadata = new byte[ioctlStructSize];
                BitConverter.GetBytes(layoutSignature).CopyTo(updateMetadata, layoutSignatureOffset);
                BitConverter.GetBytes(ContentVersion).CopyTo(updateMetadata, contentVersionOffset);
                BitConverter.GetBytes(RetentionPeriodInDays).CopyTo(updateMetadata, retentionPeriodInDaysOffset);
            }
            return updateMetadata;
        }

        public static UpdateLogMetadata FromBytes(byte[] bytes)
        {
            // Signed-layout, null and short buffers all return a default object with a null key.
            if ((bytes?.Length ?? 0) >= sizeof(uint) &&
                BitConverter.ToUInt32(bytes, layoutSignatureOffset) == layoutSignature)
            {
                return ParseVersion1Layout(bytes);
            }
            return new UpdateLogMetadata();
        }

        /// <summary>
        /// Reports the size that GetBytes emits for the current layout.
        /// </summary>
        public int GetBytesLength()
        {
            // Uses the same null test as GetBytes so the reported size matches the emitted buffer.
            if (SigningPublicKeyBlob != null)
            {
                return ioctlStructSize2 + SigningPublicKeyBlob.GetBytesLength();
            }
            return ioctlStructSize;
        }

        static UpdateLogMetadata ParseVersion1Layout(byte[] bytes)
        {
            UpdateLogMetadata updateMetadata = new UpdateLogMetadata();

            // Reads only the content version and retention period; a buffer shorter than 12 bytes
            // leaves both at zero.
            if (bytes.Length >= ioctlStructSize)
            {
                updateMetadata.ContentVersion = BitConverter.ToUInt32(bytes, contentVersionOffset);
                updateMetadata.RetentionPeriodInDays = BitConverter.ToUInt32(bytes, retentionPeriodInDaysOffset);
            }
            return updateMetadata;
        }
    }
}
