/*
 * Converts the driver's log metadata between a byte buffer and an object, in a newer layout that
 * starts with a signature and carries a retention period, and in a legacy layout that has neither.
 * Each buffer is a fixed header of uint fields, then the signing key blob, then the log file
 * entries packed back to back. The header stores the offset and length of the blob and of the
 * entries. FromBytes checks the signature and hands off to ParseVersion1Layout, while
 * FromLegacyBytes reads the legacy header directly. Both read the scalars, copy the key blob if it
 * fits, then pass the entry range to ProcessLogFileInfo, which walks it entry by entry. A buffer
 * that is too short or has no signature yields an object whose fields keep their defaults.
 */
using Torritix.TrustedDevice.Common;
using System;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Class that contains information about the metadata file
    /// </summary>
    public class GetLogMetadata : IDriverInterfaceObject
    {
        /// <summary>
        /// Marker written at offset zero of the newer layout; FromBytes compares the first four
        /// bytes with it to decide whether the buffer uses that layout.
        /// </summary>
        private const uint layoutSignature = 3630824846u;

        /// <summary>
        /// Every header field is a 4-byte uint placed right after the previous one, so the twelve
        /// fields give a 48-byte header (ioctlStructSize). The signature is at 0, retention at 24,
        /// the current-file offset at 36 and the key offset at 44.
        /// </summary>
        private const int layoutSignatureOffset = 0;
        private const int contentVersionOffset = (layoutSignatureOffset + sizeof(uint));
        private const int recordLengthOffset = (contentVersionOffset + sizeof(uint));
        private const int signingKeyAlgorithmOffset = (recordLengthOffset + sizeof(uint));
        private const int hashAlgorithmOffset = (signingKeyAlgorithmOffset + sizeof(uint));
        private const int hashLengthOffset = (hashAlgorithmOffset + sizeof(uint));
        private const int retentionPeriodInDaysOffset = (hashLengthOffset + sizeof(uint));
        private const int fileInfoOffsetOffset = (retentionPeriodInDaysOffset + sizeof(uint));
        private const int fileInfoLengthOffset = (fileInfoOffsetOffset + sizeof(uint));
        private const int ioctlCurrentFileInfoOffset = (fileInfoLengthOffset + sizeof(uint));
        private const int signingKeyLengthOffset = (ioctlCurrentFileInfoOffset + sizeof(uint));
        private const int signingKeyOffsetOffset = (signingKeyLengthOffset + sizeof(uint));
        private const int ioctlStructSize = (signingKeyOffsetOffset + sizeof(uint));

        // Legacy (3.0) layout offsets
        private const int legacyContentVersionOffset = 0;
        /// <summary>
        /// Same field order without the signature and retention fields, so each offset is 4 smaller
        /// up to the hash length and the legacy header is 40 bytes.
        /// </summary>
        private const int legacyRecordLengthOffset = (legacyContentVersionOffset + sizeof(uint));
        private const int legacySigningKeyAlgorithmOffset = (legacyRecordLengthOffset + sizeof(uint));
        private const int legacyHashAlgorithmOffset = (legacySigningKeyAlgorithmOffset + sizeof(uint));
        private const int legacyHashLengthOffset = (legacyHashAlgorithmOffset + sizeof(uint));
        private const int legacyFileInfoOffsetOffset = (legacyHashLengthOffset + sizeof(uint));
        private const int legacyFileInfoLengthOffset = (legacyFileInfoOffsetOffset + sizeof(uint));
        private const int legacyIoctlCurrentFileInfoOffset = (legacyFileInfoLengthOffset + sizeof(uint));
        private const int legacySigningKeyLengthOffset = (legacyIoctlCurrentFileInfoOffset + sizeof(uint));
        private const int legacySigningKeyOffsetOffset = (legacySigningKeyLengthOffset + sizeof(uint));
        private const int legacyIoctlStructSize = (legacySigningKeyOffsetOffset + sizeof(uint));

        /// <summary>
        /// Gets or sets the content version.
        /// </summary>
        public uint ContentVersion { get; set; }

        /// <summary>
        /// Gets or sets the length of the log record.
        /// </summary>
        public uint RecordLength { get; set; }

        /// <summary>
        /// Gets or sets the hash algorithm.
        /// </summary>
        public DtdselHash HashAlgorithm { get; set; }

        /// <summary>
        /// Gets or sets the length of the hash.
        /// </summary>
        public uint HashLength { get; set; }

        /// <summary>
        /// Gets or sets the signing public key blob.
        /// </summary>
        public BcryptRsaKey SigningPublicKeyBlob { get; set; }

        /// <summary>
        /// Gets or sets the signing key algorithm.
        /// </summary>
        public DtdselAlgorithm SigningKeyAlgorithm { get; set; }

        /// <summary>
        /// Gets or sets the log files that currently exist.
        /// </summary>
        public List<MetadataLogFileInfo> LogFiles { get; set; }

        /// <summary>
        /// Gets the current log file.
        /// </summary>
        public MetadataLogFileInfo? CurrentLogFile { get; set; }

        /// <summary>
        /// Gets or sets the retention period.
        /// </summary>
        public uint RetentionPeriodInDays { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public GetLogMetadata()
        {
            // LogFiles starts as an empty list, so the serializers can loop over it and
            // ProcessLogFileInfo can add to it without a null check.
            this.LogFiles = new List<MetadataLogFileInfo>();
        }

        /// <summary>
        /// Returns the byte representation of this structure.
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes()
        {
            // The entries are sized first so the whole buffer can be allocated once before
            // anything is copied into it.
            int logFilesLength = 0;

            foreach (var logFile in this.LogFiles)
            {
                logFilesLength += logFile.GetBytesLength();
            }

            // Offset Zero
            // +-------... DRIVER  HEADER SPACE ...----------------------+
            // +------------------ ioctlStructSize --------------------+
            // +-base--+--content-+--record-+-signing+--hash--+..........
            // |-sig  -|-version -|-length-|-algo--|-algo--|-hash length..
            //                                      |-info...
            //
            // ..+---------------------------------------DRIVER  HEADER SPACE-------...
            // ..+------------------ signing key blob-----------------------+------...
            //
            // ..+---------------------------- log files -------------------------...
            // ...-------------+------+----------+-----------+------...
            // ...-log 1-------|-name-|-cur hash-|-init hash-|-
            // ...-------------+------+----------+-----------+------...

            byte[] data = new byte[ioctlStructSize + this.SigningPublicKeyBlob.GetBytesLength() + logFilesLength];

            // Only the newer layout writes the signature, which is how FromBytes later recognises
            // the buffer.
            BitConverter.GetBytes(layoutSignature).CopyTo(data, 0);
            BitConverter.GetBytes(this.ContentVersion).CopyTo(data, contentVersionOffset);
            BitConverter.GetBytes(this.RecordLength).CopyTo(data, recordLengthOffset);
            BitConverter.GetBytes((uint)this.HashAlgorithm).CopyTo(data, hashAlgorithmOffset);
            BitConverter.GetBytes(this.HashLength).CopyTo(data, hashLengthOffset);
            BitConverter.GetBytes(this.RetentionPeriodInDays).CopyTo(data, retentionPeriodInDaysOffset);

            BitConverter.GetBytes((uint)this.SigningKeyAlgorithm).CopyTo(data, signingKeyAlgorithmOffset);
            BitConverter.GetBytes((uint)this.SigningPublicKeyBlob.GetBytesLength()).CopyTo(data, signingKeyLengthOffset);
            // The key blob always sits right after the 48-byte header, so its stored offset is the
            // constant ioctlStructSize.
            BitConverter.GetBytes((uint)ioctlStructSize).CopyTo(data, signingKeyOffsetOffset);
            this.SigningPublicKeyBlob.GetBytes().CopyTo(data, ioctlStructSize);

            // Entries begin after the blob; with a 100-byte blob, for example, they start at 48 +
            // 100 = 148, and that value goes into the file-info offset field.
            int offset = ioctlStructSize + this.SigningPublicKeyBlob.GetBytesLength();

            BitConverter.GetBytes((uint)offset).CopyTo(data, fileInfoOffsetOffset);
            BitConverter.GetBytes((uint)logFilesLength).CopyTo(data, fileInfoLengthOffset);

            // Entries are copied in list order and offset advances by each entry's byte length.
            // Because those lengths were summed above, the last copy ends exactly at the end of
            // the buffer.
            foreach (var logFile in this.LogFiles)
            {
                byte[] info = logFile.GetBytes();
                info.CopyTo(data, offset);
                offset += info.Length;
            }

            return data;
        }

        /// <summary>
        /// Fills the GetLogMetadata class with the metadata from an IOCTL read.
        /// </summary>
        /// <param name="bytes">Driver metadata buffer.</param>
        /// <returns></returns>
        public static GetLogMetadata FromBytes(byte[] bytes)
        {
            GetLogMetadata l;
            // The signature is read only when at least four bytes exist. A legacy buffer starts
            // with its content version instead, so it falls to the empty-object branch here and is
            // read by FromLegacyBytes.
            if( (bytes != null) && (bytes.Length >= sizeof(uint)) && (BitConverter.ToUInt32(bytes, layoutSignatureOffset) == layoutSignature) )
            {
                l = ParseVersion1Layout(bytes);
            }
            else 
            {
                l = new GetLogMetadata();
            }

            return l;
        }

        /// <summary>
        /// Parses the driver metadata file info buffer. Gracefully deals with size.
        /// </summary>
        /// <param name="l">Metadata object (returned from {FromBytes}).</param>
        /// <param name="offset">File info start offset within input buffer.</param>
        /// <param name="length">Number of file info bytes within input buffer.</param>
        /// <param name="currentLogFile">File info offset for current file.</param>
        /// <param name="bytes">Full IOCTL output buffer.</param>
        public static void ProcessLogFileInfo(GetLogMetadata l, uint offset, uint length, uint currentLogFile, byte[] bytes)
        {
            // The whole entry range must lie inside the buffer, or no entries are added and
            // CurrentLogFile is left as it was.
            if ((l != null) && (bytes != null) && ((bytes.Length >= (offset + length))))
            {
                uint current = offset;
                l.CurrentLogFile = null;
                while (current < (offset + length))
                {
                    // Each entry gets a copy running from its start to the end of the range, so
                    // the offsets inside the entry are read relative to its own first byte.
                    byte[] logFileInfo = new byte[(offset + length) - current];
                    Array.Copy(bytes, current, logFileInfo, 0, logFileInfo.Length);
                    // The hash length from the header sets how many bytes each hash takes, so
                    // HashLength must be filled in before this method is called.
                    MetadataLogFileInfo logFileInfoObj = MetadataLogFileInfo.FromBytes(logFileInfo, l.HashLength);
                    l.LogFiles.Add(logFileInfoObj);

                    // currentLogFile is an absolute buffer offset, so the entry that starts
                    // exactly at that position becomes CurrentLogFile.
                    if (current == currentLogFile)
                    {
                        l.CurrentLogFile = logFileInfoObj;
                    }

                    // The step is computed from the parsed entry: a 16-byte entry header, the
                    // UTF-16 name and both hashes. For example, an entry at 148 with a
                    // 20-character name (40 bytes) and two 32-byte hashes gives the next entry at
                    // 148 + 120 = 268.
                    current += (uint)logFileInfoObj.GetBytesLength();
                }
            }
        }

        /// <summary>
        /// Returns the byte representation of this structure in legacy format (3.0).
        /// </summary>
        /// <returns></returns>
        public byte[] GetLegacyBytes()
        {
            int logFilesLength = 0;

            foreach (var logFile in this.LogFiles)
            {
                logFilesLength += logFile.GetBytesLength();
            }

            byte[] data = new byte[(legacyIoctlStructSize + this.SigningPublicKeyBlob.GetBytesLength() + logFilesLength)];

            // The legacy content version is always written as 1, whatever ContentVersion holds,
            // and retention is dropped because the legacy header has no field for it.
            BitConverter.GetBytes((uint)1).CopyTo(data, legacyContentVersionOffset);
            BitConverter.GetBytes(this.RecordLength).CopyTo(data, legacyRecordLengthOffset);
            BitConverter.GetBytes((uint)this.SigningKeyAlgorithm).CopyTo(data, legacySigningKeyAlgorithmOffset);
            BitConverter.GetBytes((uint)this.HashAlgorithm).CopyTo(data, legacyHashAlgorithmOffset);
            BitConverter.GetBytes(this.HashLength).CopyTo(data, legacyHashLengthOffset);
            // Legacy entries start right after the 40-byte header and the blob, for example at 140
            // with a 100-byte blob.
            int offset = legacyIoctlStructSize + this.SigningPublicKeyBlob.GetBytesLength();
            BitConverter.GetBytes((uint)offset).CopyTo(data, legacyFileInfoOffsetOffset);
            BitConverter.GetBytes((uint)logFilesLength).CopyTo(data, legacyFileInfoLengthOffset);
            // The current-file field is written as zero in the legacy buffer.
            BitConverter.GetBytes((uint)0).CopyTo(data, legacyIoctlCurrentFileInfoOffset);
            BitConverter.GetBytes((uint)this.SigningPublicKeyBlob.GetBytesLength()).CopyTo(data, legacySigningKeyLengthOffset);
            BitConverter.GetBytes((uint)legacyIoctlStructSize).CopyTo(data, legacySigningKeyOffsetOffset);
            // The blob goes directly after the 40-byte legacy header, matching the key offset
            // written just above.
            this.SigningPublicKeyBlob.GetBytes().CopyTo(data, legacyIoctlStructSize);
            
            foreach (var logFile in this.LogFiles)
            {
                byte[] info = logFile.GetBytes();
                info.CopyTo(data, offset);
                offset += info.Length;
            }

            return data;
        }

        /// <summary>
        /// Fills the GetLogMetadata class with the metadata from an IOCTL read(in legacy metadata format).
        /// </summary>
        /// <param name="bytes">Driver metadata buffer.</param>
        /// <returns></returns>
        public static GetLogMetadata FromLegacyBytes(byte[] bytes)
        {
            GetLogMetadata l = new GetLogMetadata();

            // No signature is checked here, so any buffer of at least 40 bytes is read with the
            // legacy offsets. Shorter input returns an empty object.
            if ((bytes != null) && (bytes.Length >= legacyIoctlStructSize)) 
            {
                l.ContentVersion = BitConverter.ToUInt32(bytes, legacyContentVersionOffset);
                l.RecordLength = BitConverter.ToUInt32(bytes, legacyRecordLengthOffset);
                l.HashAlgorithm = (DtdselHash)BitConverter.ToUInt32(bytes, legacyHashAlgorithmOffset);
                l.HashLength = BitConverter.ToUInt32(bytes, legacyHashLengthOffset);
                l.SigningKeyAlgorithm = (DtdselAlgorithm)BitConverter.ToUInt32(bytes, legacySigningKeyAlgorithmOffset);

                uint offset = BitConverter.ToUInt32(bytes, legacySigningKeyOffsetOffset);
                uint size = BitConverter.ToUInt32(bytes, legacySigningKeyLengthOffset);
                // The blob is copied only when its whole range fits in the buffer; otherwise
                // SigningPublicKeyBlob stays unset.
                if ((offset + size) <= bytes.Length)
                {
                    l.SigningPublicKeyBlob = new BcryptRsaKey();
                    l.SigningPublicKeyBlob.SetBlob(bytes, (int)offset, (int)size);
                }
                
                offset = BitConverter.ToUInt32(bytes, legacyFileInfoOffsetOffset);
                size = BitConverter.ToUInt32(bytes, legacyFileInfoLengthOffset);
                uint currentLogFile = BitConverter.ToUInt32(bytes, legacyIoctlCurrentFileInfoOffset);
                // ProcessLogFileInfo reads HashLength, which is set a few lines earlier, to size
                // each entry's hashes.
                ProcessLogFileInfo(l, offset, size, currentLogFile, bytes);
            }

            return l;
        }

        /// <summary>
        /// Returns the size of the metadata based on the bytes.
        /// </summary>
        /// <returns></returns>
        public int GetBytesLength()
        {
            // The length covers only the header and the key blob, not the log file entries, so it
            // is smaller than GetBytes().Length when LogFiles is not empty. It needs
            // SigningPublicKeyBlob to be set.
            return (ioctlStructSize + this.SigningPublicKeyBlob.GetBytesLength());
        }

        /// <summary>
        /// Returns the size of the metadata based on the bytes in legacy format (3.0).
        /// </summary>
        /// <returns></returns>
        public int GetLegacyBytesLength()
        {
            // Like GetBytesLength, but based on the 40-byte legacy header; entries are again left
            // out.
            return (legacyIoctlStructSize + this.SigningPublicKeyBlob.GetBytesLength());
        }

        /// <summary>
        /// Reached only after FromBytes has matched the signature. A buffer shorter than the
        /// 48-byte header returns an object with default fields and an empty list.
        /// </summary>
        private static GetLogMetadata ParseVersion1Layout(byte[] bytes)
        {
            uint currentLogFile = 0;
            GetLogMetadata l = new GetLogMetadata();

            if (bytes.Length >= ioctlStructSize)
            {
                l.ContentVersion = BitConverter.ToUInt32(bytes, contentVersionOffset);
                l.RecordLength = BitConverter.ToUInt32(bytes, recordLengthOffset);
                l.HashAlgorithm = (DtdselHash)BitConverter.ToUInt32(bytes, hashAlgorithmOffset);
                l.HashLength = BitConverter.ToUInt32(bytes, hashLengthOffset);
                l.RetentionPeriodInDays = BitConverter.ToUInt32(bytes, retentionPeriodInDaysOffset);
                l.SigningKeyAlgorithm = (DtdselAlgorithm)BitConverter.ToUInt32(bytes, signingKeyAlgorithmOffset);

                // The key offset and length come from the buffer itself. The blob is taken only if
                // offset plus length stays within the buffer.
                uint offset = BitConverter.ToUInt32(bytes, signingKeyOffsetOffset);
                uint size = BitConverter.ToUInt32(bytes, signingKeyLengthOffset);
                if ((offset + size) <= bytes.Length)
                {
                    l.SigningPublicKeyBlob = new BcryptRsaKey();
                    l.SigningPublicKeyBlob.SetBlob(bytes, (int)offset, (int)size);
                }

                // The same two locals are reused for the file-info range once the key has been
                // read.
                offset = BitConverter.ToUInt32(bytes, fileInfoOffsetOffset);
                size = BitConverter.ToUInt32(bytes, fileInfoLengthOffset);
                currentLogFile = BitConverter.ToUInt32(bytes, ioctlCurrentFileInfoOffset);
                ProcessLogFileInfo(l, offset, size, currentLogFile, bytes);
            }
            
            return l;
        }
    }
}
