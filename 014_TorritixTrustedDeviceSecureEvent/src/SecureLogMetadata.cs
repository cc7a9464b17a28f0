#nullable enable
using System;
using System.Security.Cryptography;
using Torritix.TrustedDevice.SecureEventLog.DriverInterface;
using Torritix.TrustedDevice.SecureEventLog.Interfaces;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.SecureEventLog
{
    /// <summary>
    /// Class that contains some driver-level metadata
    /// </summary>
    public class SecureLogMetadata
    {
        /// <summary>
        ///  Gets or sets the content version.
        /// </summary>
        public uint ContentVersion { get; set; }

        /// <summary>
        /// Gets or sets the length of the log record.
        /// </summary>
        public uint RecordLength { get; set; }

        /// <summary>
        /// Gets or sets the signing algorithm of the log file.
        /// </summary>
        public DtdselAlgorithm SigningAlgorithm { get; set; }

        /// <summary>
        /// Gets or sets the hash algorithm of the log file.
        /// </summary>
        public DtdselHash HashAlgorithm { get; set; }

        /// <summary>
        /// Gets or sets the signature padding of the log file.
        /// </summary>
        public DtdselSignaturePadding SignaturePadding { get; set; }

        /// <summary>
        /// Gets or sets the signing key of the log file.
        /// </summary>
        public byte[]? SigningKey { get; set; }

        /// <summary>
        /// Gets or sets signing key length.
        /// </summary>
        public int SigningKeyLengthInBytes { get; set; }

        /// <summary>
        /// Gets the hash length based on the hash algorithm
        /// </summary>
        public uint HashLength
        {
            get
            {
                // Only Sha256 maps to a length (32 bytes); every other hash algorithm yields 0.
                uint l = 0;
                if (this.HashAlgorithm == DtdselHash.Sha256)
                {
                    l = 32;
                }

                return l;
            }
        }

        /// <summary>
        /// Gets or sets the retention period.
        /// </summary>
        public uint RetentionPeriodInDays { get; set; }

        /// <summary>
        /// Gets or sets the object used to read Metadata for the Log file
        /// </summary>
        public IMetadataFile? MetadataObject { get; set; }

        /// <summary>
        /// Get the Properties of the class
        /// </summary>
        /// <returns>Properties dictionary</returns>
        /// <exception cref="NotImplementedException">Key Length has not been set</exception>
        public Dictionary<string, object> GetProperties()
        {
            // A zero key length is rejected before building the dictionary, so callers always get
            // a set SigningKeyLength.
            if (this.SigningKeyLengthInBytes == 0)
            {
                throw new NotImplementedException("Must set signing key length");
            }

            // SigningKey and MetadataObject are added as they stand and may be null; the
            // null-forgiving operator only silences the compiler.
            var properties = new Dictionary<string, object>
            {
                { "Version", this.ContentVersion },
                { "RecordLength", this.RecordLength },
                { "SigningAlgorithm", this.SigningAlgorithm },
                { "HashAlgorithm", this.HashAlgorithm },
                { "SigningKey", this.SigningKey! },
                { "MetadataObject", this.MetadataObject! },
                { "SigningKeyLength", this.SigningKeyLengthInBytes },
                { "SignaturePadding", this.SignaturePadding },
                { "RetentionPeriodInDays", this.RetentionPeriodInDays }
            };
            return properties;
        }
    }
}
