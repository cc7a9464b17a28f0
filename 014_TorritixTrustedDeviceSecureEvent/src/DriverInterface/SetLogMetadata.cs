/*
 * Builds and parses the set-log-metadata buffer: a fixed header of uint fields followed by a
 * serialized BcryptRsaKey whose length and offset the header records. GetBytes emits the current
 * layout: a signature word, content version, record and hash details, retention period and key
 * fields in a 36-byte header. GetLegacyBytes emits a 28-byte header that begins with version 1 and
 * has no signature, content version or retention field. FromBytes only recognises the current
 * layout by its signature word.
 */
using System;

namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Set Log Metadata ioctl structure
    /// </summary>
    public class SetLogMetadata : IDriverInterfaceObject
    {
        /// <summary>
        /// FromBytes compares the first uint of a buffer with this value to decide whether it holds
        /// the current layout.
        /// </summary>
        const uint layoutSignature = 0xF29758BA;

        /// <summary>
        /// Each field is one uint, so the offsets run 0, 4, 8 through 32, and the key blob follows
        /// at 36.
        /// </summary>
        const int layoutSignatureOffset = 0;            // uint
        const int contentVersionOffset = layoutSignatureOffset + sizeof(uint);          // uint
        const int recordLengthOffset = contentVersionOffset + sizeof(uint);             // uint
        const int hashAlgorithmOffset = recordLengthOffset + sizeof(uint);              // uint
        const int hashLengthOffset = hashAlgorithmOffset + sizeof(uint);                // uint
        const int retentionPeriodInDaysOffset = hashLengthOffset + sizeof(uint);        // uint
        const int signingKeyAlgorithmOffset = retentionPeriodInDaysOffset + sizeof(uint);  // uint
        const int signingKeyLengthOffset = signingKeyAlgorithmOffset + sizeof(uint);    // uint
        const int signingKeyOffsetOffset = signingKeyLengthOffset + sizeof(uint);       // uint
        const int ioctlStructSize = signingKeyOffsetOffset + sizeof(uint);              // 36

        /// <summary>
        /// Legacy offsets run 0 through 24, and the key blob follows at 28.
        /// </summary>
        const int legacyVersionOffset = 0;      // uint - 1.0
        const int legacyRecordLengthOffset = legacyVersionOffset + sizeof(uint);             // uint
        const int legacyHashAlgorithmOffset = legacyRecordLengthOffset + sizeof(uint);              // uint
        const int legacyHashLengthOffset = legacyHashAlgorithmOffset + sizeof(uint);                // uint
        const int legacySigningKeyAlgorithmOffset = legacyHashLengthOffset + sizeof(uint);        // uint
        const int legacySigningKeyLengthOffset = legacySigningKeyAlgorithmOffset + sizeof(uint);    // uint
        const int legacySigningKeyOffsetOffset = legacySigningKeyLengthOffset + sizeof(uint);  // uint
        const int legacyIoctlStructSize = legacySigningKeyOffsetOffset + sizeof(uint);              // 28

        public uint ContentVersion { get; set; }
        public uint RecordLength { get; set; }
        public DtdselHash HashAlgorithm { get; set; }
        public uint HashLength { get; set; }
        /// <summary>
        /// Must be set before GetBytes, GetLegacyBytes or either length method is called; a null
        /// key throws NullReferenceException there.
        /// </summary>
        public BcryptRsaKey SigningPublicKeyBlob { get; set; }
        public DtdselAlgorithm SigningKeyAlgorithm { get; set; }
        public uint RetentionPeriodInDays { get; set; }

        /// <summary>
        /// Converts structure to ioctl buffer.
        /// </summary>
        /// <returns>Ioctl buffer</returns>
        public byte[] GetBytes()
        {
            // For a public key with a 3-byte exponent and a 256-byte modulus the key blob is 283
            // bytes, so the buffer is 319 bytes. The field at 28 holds 283 and the field at 32
            // holds 36.
            byte[] metadata = new byte[ioctlStructSize + SigningPublicKeyBlob.GetBytesLength()];

            BitConverter.GetBytes(layoutSignature).CopyTo(metadata, layoutSignatureOffset);
            BitConverter.GetBytes(ContentVersion).CopyTo(metadata, contentVersionOffset);
            BitConverter.GetBytes(RecordLength).CopyTo(metadata, recordLengthOffset);
            BitConverter.GetBytes((uint)HashAlgorithm).CopyTo(metadata, hashAlgorithmOffset);
            BitConverter.GetBytes(HashLength).CopyTo(metadata, hashLengthOffset);          // Hash Length
            BitConverter.GetBytes(RetentionPeriodInDays).CopyTo(metadata, retentionPeriodInDaysOffset);
            BitConverter.GetBytes((uint)SigningKeyAlgorithm).CopyTo(metadata, signingKeyAlgorithmOffset);
            BitConverter.GetBytes((uint)SigningPublicKeyBlob.GetBytesLength()).CopyTo(metadata, signingKeyLengthOffset);             // Length of blob
            // The key is always placed right after the header, so its offset equals the header
            // size.
            BitConverter.GetBytes(ioctlStructSize).CopyTo(metadata, signingKeyOffsetOffset);         // Offset for blob

            SigningPublicKeyBlob.GetBytes().CopyTo(metadata, ioctlStructSize);

            return metadata;
        }

        public byte[] GetLegacyBytes()
        {
            byte[] metadata = new byte[legacyIoctlStructSize + SigningPublicKeyBlob.GetBytesLength()];

            // The constant 1 takes the place of the signature word, and the content version and
            // retention period are not written.
            BitConverter.GetBytes((uint)1).CopyTo(metadata, legacyVersionOffset);  // Version 1
            BitConverter.GetBytes(RecordLength).CopyTo(metadata, legacyRecordLengthOffset);
            BitConverter.GetBytes((uint)HashAlgorithm).CopyTo(metadata, legacyHashAlgorithmOffset);
            BitConverter.GetBytes(HashLength).CopyTo(metadata, legacyHashLengthOffset);          // Hash Length
            BitConverter.GetBytes((uint)SigningKeyAlgorithm).CopyTo(metadata, legacySigningKeyAlgorithmOffset);
            BitConverter.GetBytes((uint)SigningPublicKeyBlob.GetBytesLength()).CopyTo(metadata, legacySigningKeyLengthOffset);             // Length of blob
            BitConverter.GetBytes(legacyIoctlStructSize).CopyTo(metadata, legacySigningKeyOffsetOffset);         // Offset for blob

            SigningPublicKeyBlob.GetBytes().CopyTo(metadata, legacyIoctlStructSize);

            return metadata;
        }

        /// <summary>
        ///  Length of ioctl buffer.
        /// </summary>
        /// <returns>Length of ioctl buffer</returns>
        public int GetBytesLength()
        {
            return ioctlStructSize + SigningPublicKeyBlob.GetBytesLength();
        }

        public int GetLegacyBytesLength()
        {
            return legacyIoctlStructSize + SigningPublicKeyBlob.GetBytesLength();
        }

        /// <summary>
        /// Converts ioctl buffer into managed object.
        /// </summary>
        /// <param name="bytes">Buffer</param>
        /// <returns>Managed object</returns>
        public static SetLogMetadata FromBytes(byte[] bytes)
        {
            // Null, short or unsigned input, such as a legacy buffer, yields a default object with
            // a null key instead of an exception.
            if ((bytes?.Length ?? 0) >= sizeof(uint) &&
                BitConverter.ToUInt32(bytes, layoutSignatureOffset) == layoutSignature)
            {
                return ParseVersion1Layout(bytes);
            }
            return new SetLogMetadata();
        }

        static SetLogMetadata ParseVersion1Layout(byte[] bytes)
        {
            SetLogMetadata metadata = new SetLogMetadata();

            // A buffer shorter than the 36-byte header returns an object with every field at its
            // default value.
            if (bytes.Length >= ioctlStructSize)
            {
                metadata.ContentVersion = BitConverter.ToUInt32(bytes, contentVersionOffset);
                metadata.RecordLength = BitConverter.ToUInt32(bytes, recordLengthOffset);
                metadata.HashAlgorithm = (DtdselHash)BitConverter.ToUInt32(bytes, hashAlgorithmOffset);
                metadata.HashLength = BitConverter.ToUInt32(bytes, hashLengthOffset);
                metadata.RetentionPeriodInDays = BitConverter.ToUInt32(bytes, retentionPeriodInDaysOffset);
                metadata.SigningKeyAlgorithm = (DtdselAlgorithm)BitConverter.ToUInt32(bytes, signingKeyAlgorithmOffset);

                uint signingKeyOffset = BitConverter.ToUInt32(bytes, signingKeyOffsetOffset);
                uint signingKeyLength = BitConverter.ToUInt32(bytes, signingKeyLengthOffset);

                // The key is parsed only if the stated offset plus length fits inside the buffer;
                // otherwise SigningPublicKeyBlob stays null. The offset is passed on so SetBlob
                // reads the key in place.
                if ((signingKeyOffset + signingKeyLength) <= bytes.Length)
                {
                    metadata.SigningPublicKeyBlob = new BcryptRsaKey();
                    metadata.SigningPublicKeyBlob.SetBlob(bytes, (int)signingKeyOffset, (int)signingKeyLength);
                }
            }
            return metadata;
        }
    }
}
