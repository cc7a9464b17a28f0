/*
 * Builds fixed-length signed event records and reads their headers back. An event is serialized
 * into a 20-byte header plus its data, then padded with random bytes up to RecordLength minus
 * SigningKeyLength. That payload is hashed after a chaining value and the record's byte offset,
 * and the RSA-PSS signature of the hash fills the end of the record. Deserialize reverses the
 * header layout and skips the trailing padding and signature.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.SecureEventLog.DriverInterface;
using Torritix.TrustedDevice.SelCrypt.Cryptography;
using Torritix.TrustedDevice.Sel.Common.DataElements;
using Torritix.TrustedDevice.Sel.Common.Utils;
using System.Linq;

namespace Torritix.TrustedDevice.SecureEventLog
{

    public sealed class SecuredSerializer
    {
        public uint RecordLength { get; private set; }

        public uint SigningKeyLength { get; private set; }

        public long RecordOffset { get; private set; }

        public BcryptRsaKey SigningKey { get; private set; }

        public byte[] InitialHash { get; private set; }

        public HashAlgorithmName HashAlgorithmProviderName { get; private set; }

        public Action<byte[]> RandomNumberGenerator { get; private set; }

        public RSAEncryptionPadding EncryptionPadding { get; private set; }

        public RSASignaturePadding SigningPadding { get; private set; }

        /// <summary>
        /// Keeps concurrent SignObject calls on one instance from interleaving.
        /// </summary>
        private readonly object syncObj = new object(); // Lock object
        /// <summary>
        /// Zero is rejected; the hash name, SHA256 by default, drives both the chaining hash and
        /// the signature.
        /// </summary>
        public SecuredSerializer(uint signingKeyLength, string hashAlgorithm = "SHA256")
        {
            if (signingKeyLength < 1)
            {
                throw new ArgumentNullException(nameof(signingKeyLength));
            }
            SigningKeyLength = signingKeyLength;

            HashAlgorithmProviderName = new HashAlgorithmName(hashAlgorithm);

            RandomNumberGenerator = (bytes) =>
            {
                var rng = new TorritixRandomNumberGenerator();
                rng.GetBytes(bytes);
            };

            EncryptionPadding = RSAEncryptionPadding.OaepSHA256;
            SigningPadding = RSASignaturePadding.Pss;
        }

        /// <summary>
        /// SignObject needs every value set here; the shorter constructor leaves SigningKey and
        /// InitialHash null.
        /// </summary>
        public SecuredSerializer(uint recordLength, uint signingKeyLength, byte[] initialHash, long offset, BcryptRsaKey signingKey,
            string hashAlgorithm = "SHA256") : this(signingKeyLength, hashAlgorithm)
        {
            RecordLength = recordLength;
            RecordOffset = offset;
            SigningKey = signingKey;
            InitialHash = initialHash;
        }

        /// <summary>
        /// Example: RecordLength 512, SigningKeyLength 256 and 30 bytes of event data give a
        /// 50-byte serialization, 206 random padding bytes, a 256-byte payload and the signature in
        /// the last 256 bytes. The 8-byte recordId comes from RecordOffset, which this method never
        /// changes.
        /// </summary>
        public byte[] SignObject(RawEventData data)
        {
            byte[] signedData = null;
            if (null == data)
            {
                throw new ArgumentNullException(nameof(data));
            }

            byte[] recordId = BitConverter.GetBytes(RecordOffset);
            lock (syncObj)
            {
                //1 Fill the necessary data
                byte[] rawData = Serialize(data);
                // The arithmetic is done in long, so an event too big for the record goes negative
                // and is caught below instead of wrapping around.
                long paddingLength = RecordLength - (SigningKeyLength + rawData.Length);

                if(paddingLength < 0)
                {
                    throw new InvalidDataException("Record is not large enough to accommodate signature and data");
                }
                byte[] paddingData = GetRandomBytes(paddingLength);
                byte[] Payload = new byte[rawData.Length + paddingLength];


                // 2 Combine in order rawdata and padding data
                rawData.CopyTo(Payload, 0);
                paddingData.CopyTo(Payload, rawData.Length);


                // 3 Get hashed data
                byte[] hash = GetHashedData(Payload, InitialHash, recordId, HashAlgorithmProviderName.Name);


                // 4 Get Signed hash data
                byte[] signedHash = GetSignedHashData(hash, SigningKey);

                // 5 Combine everything to generate the final event
                signedData = new byte[RecordLength];
                Payload.CopyTo(signedData, 0);
                // The signature follows the payload directly and fills the record only when its
                // length equals SigningKeyLength.
                signedHash.CopyTo(signedData, Payload.Length);
            }

            return signedData;
        }

        /// <summary>
        /// Fixed header: ticks at offset 0, severity at 8, component id at 12, message id at 14,
        /// data length as an int at 16, data from 20. Null Data writes length 0, and 10 data bytes
        /// give a 30-byte buffer.
        /// </summary>
        public byte[] Serialize(RawEventData data)
        {
            if (null == data)
            {
                throw new ArgumentNullException(nameof(data));
            }

            var dataLength = data.Data?.Length ?? 0;
            var buffer = new byte[20 + dataLength];

            BitConverter.GetBytes(data.Timestamp.Ticks).CopyTo(buffer, 0);
            UnderlyingEnumBitConverter.ToBytes(data.Severity).CopyTo(buffer, 8);
            BitConverter.GetBytes(data.ComponentId).CopyTo(buffer, 12);
            BitConverter.GetBytes(data.MessageId).CopyTo(buffer, 14);
            BitConverter.GetBytes(data.Data?.Length ?? 0).CopyTo(buffer, 16);
            data.Data?.CopyTo(buffer, 20);

            return buffer;
        }

        /// <summary>
        /// Reads the header written by Serialize. Data is filled only when the stored length is
        /// positive and fits the buffer, so a signed record's padding and signature are ignored. An
        /// empty buffer throws ArgumentNullException, and one shorter than the header makes
        /// BitConverter throw.
        /// </summary>
        public RawEventData Deserialize(byte[] serializedData)
        {
            RawEventData output = new RawEventData();
            if (null == serializedData || 0 == serializedData.Length)
            {
                throw new ArgumentNullException(nameof(serializedData));
            }

            output.Timestamp = new DateTime(BitConverter.ToInt64(serializedData, 0));
            output.Severity = UnderlyingEnumBitConverter.FromBytes<Torritix.TrustedDevice.Sel.Interfaces.EventSeverity>(serializedData.Skip(8).ToArray());
            output.ComponentId = BitConverter.ToUInt16(serializedData, 12);
            output.MessageId = BitConverter.ToUInt16(serializedData, 14);
            var dataLength = BitConverter.ToInt32(serializedData, 16);

            if (dataLength > 0 && (dataLength + 20) <= serializedData.Length)
            {
                output.Data = new byte[dataLength];
                System.Array.Copy(serializedData, 20, output.Data, 0, output.Data.Length);
            }

            return output;
        }


        /// <summary>
        /// Hashes initialHash, then recordId, then value as one stream; it returns null when any
        /// input is null or empty, or when the algorithm name does not resolve to a hash.
        /// </summary>
        public byte[] GetHashedData(byte[] value, byte[] initialHash, byte[] recordId, string hashAlgorithm = "SHA256")
        {
            //value: rawData + padding
            //initialHash: hash of the previous record or logname for first event
            //recordId : byteoffset

            //Next signature is computed based on signature of this event + byte offset of next event
            if (value == null || value.Length == 0 || initialHash == null || initialHash.Length == 0 ||
                recordId == null || recordId.Length == 0)
            {
                return null;
            }
            byte[] hash = null;
            // SHA256
            using (var sha = System.Security.Cryptography.HashAlgorithm.Create(hashAlgorithm))
            {
                // Compute hash value only when hash algorithm is not null
                if (sha != null)
                {
                    sha.TransformBlock(initialHash, 0, initialHash.Length, null, 0);
                    sha.TransformBlock(recordId, 0, recordId.Length, null, 0);
                    sha.TransformFinalBlock(value, 0, value.Length);
                    hash = sha.Hash;
                }
            }
            return hash;
        }

        private byte[] GetSignedHashData(byte[] value, BcryptRsaKey signingKey)
        {
            if(value == null || value.Length == 0 || signingKey == null)
            {
                return null;
            }
            return signingKey.SignHash(value, HashAlgorithmProviderName, SigningPadding);
        }

        /// <summary>
        /// Padding is random bytes rather than zeros.
        /// </summary>
        private byte[] GetRandomBytes(long byteLength)
        {
            byte[] randomBytes = new byte[byteLength];
            TorritixRandomNumberGenerator torritix = new TorritixRandomNumberGenerator();
            torritix.GetBytes(randomBytes);
            return randomBytes;
        }
    }
}
