/*
 * Holds an RSA key as separate big-endian component arrays and converts it to and from the CNG
 * BCRYPT_RSAKEY_BLOB byte layout. That layout is a 24-byte header of six uints (magic, bit length,
 * then the lengths of the public exponent, modulus, prime1 and prime2), written in machine byte
 * order through BitConverter, followed by the components in a fixed order. Magic decides which
 * components a blob carries: public (exponent and modulus), private (adds both primes) or full
 * private (also adds the two CRT exponents, the coefficient and the private exponent). SetBlob
 * fills the properties from such bytes, and GetBytes and GetBytesLength rebuild them. The crypto
 * methods pass the same arrays into a .NET RSA object through RSAParameters.
 */
using System;
using System.Security.Cryptography;
using NativeMethods = Torritix.TrustedDevice.SecureEventLog.DriverInterface.CngKeyNative;

namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Bcrypt Rsa key representation
    /// </summary>
    public sealed class BcryptRsaKey : IDriverInterfaceObject, IDisposable
    {
        // Version of the BCRYPT_RSAKEY_BLOB structure being used.
        public uint Magic { get; set; }
        // Actual bit length of the modulus.
        public uint BitLength { get; set; }

        // Key members

        // Expressed as byte array in big endian format
        public byte[] PublicExponent { get; set; }
        // Expressed as byte array in big endian format
        public byte[] Modulus { get; set; }
        // Expressed as byte array in big endian format
        public byte[] Prime1 { get; set; }
        // Expressed as byte array in big endian format
        public byte[] Prime2 { get; set; }
        // Expressed as byte array in big endian format
        public byte[] Exponent1 { get; set; }
        // Expressed as byte array in big endian format
        public byte[] Exponent2 { get; set; }
        // Expressed as byte array in big endian format
        public byte[] Coefficient { get; set; }
        // Expressed as byte array in big endian format
        public byte[] PrivateExponent { get; set; }

        /// <summary>
        /// Parses the whole array as one key blob; a null array throws NullReferenceException
        /// before any parsing starts.
        /// </summary>
        public void SetBlob(byte[] blob)
        {
            SetBlob(blob, 0, blob.Length);
        }

        /// <summary>
        /// The length argument is not used while parsing: the component sizes in the header decide
        /// how many bytes are read, and Array.Copy throws if they run past the end of blob. An
        /// unrecognised magic sets only Magic and BitLength and leaves every component as it was.
        /// </summary>
        public void SetBlob(byte[] blob, int offset, int length)
        {
            this.Magic = BitConverter.ToUInt32(blob, offset);

            this.BitLength = BitConverter.ToUInt32(blob, offset + 4);
            // cbPublicExp sits at header offset 8, so i starts at 12, the position of cbModulus,
            // which every branch reads next.
            uint cbPublicExp = BitConverter.ToUInt32(blob, offset + 8);
            int i = 12;
            if (this.Magic == CngKeyNative.BCRYPT_RSAPUBLIC_MAGIC)
            {
                // A public blob still has the full 24-byte header; adding 12 skips cbModulus and
                // the unused prime-length fields at 16 and 20. With a 3-byte exponent and a
                // 256-byte modulus, the exponent is read from offset+24 and the modulus from
                // offset+27.
                uint cbModulus = BitConverter.ToUInt32(blob, offset + i);
                i += 12;
                this.PublicExponent = new byte[cbPublicExp];
                Array.Copy(blob, offset + i, this.PublicExponent, 0, cbPublicExp);
                i += (int)cbPublicExp;
                this.Modulus = new byte[cbModulus];
                Array.Copy(blob, offset + i, this.Modulus, 0, cbModulus);
            }
            else if (this.Magic == CngKeyNative.BCRYPT_RSAPRIVATE_MAGIC)
            {
                // The private layout takes all three remaining lengths from the header and stores
                // the components back to back: exponent, modulus, prime1, prime2.
                uint cbModulus = BitConverter.ToUInt32(blob, offset + i);
                uint cbPrime1 = BitConverter.ToUInt32(blob, offset + i + 4);
                uint cbPrime2 = BitConverter.ToUInt32(blob, offset + i + 8);
                i += 12;
                this.PublicExponent = new byte[cbPublicExp];
                Array.Copy(blob, offset + i, this.PublicExponent, 0, cbPublicExp);
                i += (int)cbPublicExp;
                this.Modulus = new byte[cbModulus];
                Array.Copy(blob, offset + i, this.Modulus, 0, cbModulus);
                i += (int)cbModulus;
                this.Prime1 = new byte[cbPrime1];
                Array.Copy(blob, offset + i, this.Prime1, 0, cbPrime1);
                i += (int)cbPrime1;
                this.Prime2 = new byte[cbPrime2];
                Array.Copy(blob, offset + i, this.Prime2, 0, cbPrime2);
            }
            else if (this.Magic == CngKeyNative.BCRYPT_RSAFULLPRIVATE_MAGIC)
            {
                // After the primes, the full private layout stores Exponent1 (cbPrime1 bytes),
                // Exponent2 (cbPrime2), Coefficient (cbPrime1) and PrivateExponent (cbModulus).
                // For a 2048-bit key with a 3-byte exponent and 128-byte primes, the private
                // exponent starts at 24+3+256+5*128 = 923, and the blob ends at 1179.
                uint cbModulus = BitConverter.ToUInt32(blob, offset + i);
                uint cbPrime1 = BitConverter.ToUInt32(blob, offset + i + 4);
                uint cbPrime2 = BitConverter.ToUInt32(blob, offset + i + 8);
                i += 12;
                this.PublicExponent = new byte[cbPublicExp];
                Array.Copy(blob, offset + i, this.PublicExponent, 0, cbPublicExp);
                i += (int)cbPublicExp;
                this.Modulus = new byte[cbModulus];
                Array.Copy(blob, offset + i, this.Modulus, 0, cbModulus);
                i += (int)cbModulus;
                this.Prime1 = new byte[cbPrime1];
                Array.Copy(blob, offset + i, this.Prime1, 0, cbPrime1);
                i += (int)cbPrime1;
                this.Prime2 = new byte[cbPrime2];
                Array.Copy(blob, offset + i, this.Prime2, 0, cbPrime2);
                i += (int)cbPrime2;
                this.Exponent1 = new byte[cbPrime1];
                Array.Copy(blob, offset + i, this.Exponent1, 0, cbPrime1);
                i += (int)cbPrime1;
                this.Exponent2 = new byte[cbPrime2];
                Array.Copy(blob, offset + i, this.Exponent2, 0, cbPrime2);
                i += (int)cbPrime2;
                this.Coefficient = new byte[cbPrime1];
                Array.Copy(blob, offset + i, this.Coefficient, 0, cbPrime1);
                i += (int)cbPrime1; // p length
                this.PrivateExponent = new byte[cbModulus];
                Array.Copy(blob, offset + i, this.PrivateExponent, 0, cbModulus);
            }
        }

        /// <summary>
        /// Builds a public-magic key that shares this key's Modulus and PublicExponent arrays by
        /// reference. All private components stay null, so its RSAParameters carry only the public
        /// part.
        /// </summary>
        public BcryptRsaKey GetPublic()
        {
            BcryptRsaKey ret = new BcryptRsaKey();
            ret.Magic = CngKeyNative.BCRYPT_RSAPUBLIC_MAGIC;
            ret.BitLength = BitLength;
            ret.Modulus = Modulus;
            ret.PublicExponent = PublicExponent;
            return ret;
        }

        /// <summary>
        /// Builds a private-magic key that shares the modulus, exponent and prime arrays. The CRT
        /// values and the private exponent are not carried over, so GetBytes on the result emits
        /// the shorter private layout.
        /// </summary>
        public BcryptRsaKey GetPrivate()
        {
            BcryptRsaKey ret = new BcryptRsaKey();
            ret.Magic = CngKeyNative.BCRYPT_RSAPRIVATE_MAGIC;
            ret.BitLength = BitLength;
            ret.Modulus = Modulus;
            ret.PublicExponent = PublicExponent;
            ret.Prime1 = Prime1;
            ret.Prime2 = Prime2;
            return ret;
        }

        /// <summary>
        /// Maps each component one to one onto RSAParameters fields, passing the arrays by
        /// reference; any component the key lacks is null in the result.
        /// </summary>
        public RSAParameters RSAParameters
        {
            get
            {
                return new RSAParameters()
                {
                    D = this.PrivateExponent,
                    DP = this.Exponent1,
                    DQ = this.Exponent2,
                    Exponent = this.PublicExponent,
                    InverseQ = this.Coefficient,
                    Modulus = this.Modulus,
                    P = this.Prime1,
                    Q = this.Prime2
                };
            }
        }

        /// <summary>
        /// Attempt to encrypt data using this key.
        /// </summary>
        /// <param name="data">Data</param>
        /// <param name="padding">RSAEncryptionPadding</param>
        /// <returns>Encrypted data</returns>
        public byte[] Encrypt(byte[] data, RSAEncryptionPadding padding)
        {
            // Only the public part is imported, so this works for all three magics as long as
            // Modulus and PublicExponent are set.
            byte[] encryptedData = null;
            using (RSA rsa = RSA.Create())
            {
                rsa.ImportParameters(this.GetPublic().RSAParameters);
                encryptedData = rsa.Encrypt(data, padding);
            }
            return encryptedData;
        }

        public byte[] Decrypt(byte[] data, RSAEncryptionPadding padding)
        {
            byte[] decryptedData = null;
            using (RSA rsa = RSA.Create())
            {
                // Imports every component, so decryption needs the private values that a full
                // private blob supplies.
                rsa.ImportParameters(this.RSAParameters);
                decryptedData = rsa.Decrypt(data, padding);
            }
            return decryptedData;
        }

        public byte[] SignHash(byte[] hash, HashAlgorithmName hashAlg, RSASignaturePadding padding)
        {
            byte[] signature = null;
            // The guard compares byte lengths: a 32-byte SHA-256 hash against a 256-byte modulus
            // passes, while a hash at least as long as the modulus throws InvalidProgramException.
            // A null Modulus throws NullReferenceException.
            if (hash.Length >= this.Modulus.Length)
            {
                throw new InvalidProgramException("Data length must be less than modulus length");
            }
            using (RSA rsa = RSA.Create())
            {
                rsa.ImportParameters(this.RSAParameters);
                signature = rsa.SignHash(hash, hashAlg, padding);
            }
            return signature;
        }

        public bool VerifyHash(byte[] hash, byte[] signature, HashAlgorithmName hashAlg, RSASignaturePadding padding)
        {
            bool verify = false;

            // Same length guard as SignHash. Verification imports only the public part, so a
            // public-only key is enough.
            if (hash.Length >= this.Modulus.Length)
            {
                throw new InvalidProgramException("Data length must be less than modulus length");
            }

            using (RSA rsa = RSA.Create())
            {
                rsa.ImportParameters(this.GetPublic().RSAParameters);
                verify = rsa.VerifyHash(hash, signature, hashAlg, padding);
            }

            return verify;
        }

        /// <summary>
        /// Writes the header in the same order SetBlob reads it and returns null for an
        /// unrecognised magic.
        /// </summary>
        public byte[] GetBytes()
        {
            byte[] bytes = null;
            if (this.Magic == NativeMethods.BCRYPT_RSAPUBLIC_MAGIC)
            {
                bytes = new byte[24 + this.PublicExponent.Length + this.Modulus.Length];
                BitConverter.GetBytes(this.Magic).CopyTo(bytes, 0);
                BitConverter.GetBytes(this.BitLength).CopyTo(bytes, 4);
                BitConverter.GetBytes((uint)this.PublicExponent.Length).CopyTo(bytes, 8);
                BitConverter.GetBytes((uint)this.Modulus.Length).CopyTo(bytes, 12);
                // The public layout writes zero for both prime lengths, so the header stays 24
                // bytes and a SetBlob call can read it back.
                BitConverter.GetBytes((uint)0).CopyTo(bytes, 16);
                BitConverter.GetBytes((uint)0).CopyTo(bytes, 20);
                Array.Copy(this.PublicExponent, 0, bytes, 24, this.PublicExponent.Length);
                Array.Copy(this.Modulus, 0, bytes, 24 + this.PublicExponent.Length, this.Modulus.Length);
            }
            else if (this.Magic == NativeMethods.BCRYPT_RSAPRIVATE_MAGIC)
            {
                // For a 3-byte exponent, a 256-byte modulus and 128-byte primes this is
                // 24+3+256+128+128 = 539 bytes.
                bytes = new byte[24 + this.PublicExponent.Length + this.Modulus.Length + this.Prime1.Length + this.Prime2.Length];
                BitConverter.GetBytes(this.Magic).CopyTo(bytes, 0);
                BitConverter.GetBytes(this.BitLength).CopyTo(bytes, 4);
                BitConverter.GetBytes((uint)this.PublicExponent.Length).CopyTo(bytes, 8);
                BitConverter.GetBytes((uint)this.Modulus.Length).CopyTo(bytes, 12);
                BitConverter.GetBytes((uint)this.Prime1.Length).CopyTo(bytes, 16);
                BitConverter.GetBytes((uint)this.Prime2.Length).CopyTo(bytes, 20);

                int offset = 24;
                Array.Copy(this.PublicExponent, 0, bytes, offset, this.PublicExponent.Length);
                offset += this.PublicExponent.Length;
                Array.Copy(this.Modulus, 0, bytes, offset, this.Modulus.Length);
                offset += this.Modulus.Length;
                Array.Copy(this.Prime1, 0, bytes, offset, this.Prime1.Length);
                offset += this.Prime1.Length;
                Array.Copy(this.Prime2, 0, bytes, offset, this.Prime2.Length);
            }
            else if (this.Magic == NativeMethods.BCRYPT_RSAFULLPRIVATE_MAGIC)
            {
                // The header records only four lengths, so the size assumes Exponent1 and
                // Coefficient match Prime1, Exponent2 matches Prime2, and PrivateExponent matches
                // Modulus; the checks below enforce this.
                bytes = new byte[24 + this.PublicExponent.Length + (2 * this.Modulus.Length) + (3 * this.Prime1.Length) + (2 * this.Prime2.Length)];
                BitConverter.GetBytes(this.Magic).CopyTo(bytes, 0);
                BitConverter.GetBytes(this.BitLength).CopyTo(bytes, 4);
                BitConverter.GetBytes((uint)this.PublicExponent.Length).CopyTo(bytes, 8);
                BitConverter.GetBytes((uint)this.Modulus.Length).CopyTo(bytes, 12);
                BitConverter.GetBytes((uint)this.Prime1.Length).CopyTo(bytes, 16);
                BitConverter.GetBytes((uint)this.Prime2.Length).CopyTo(bytes, 20);

                // A mismatch throws InvalidOperationException after the header has been written
                // into the local array but before any array is returned.
                if (this.Modulus.Length != this.PrivateExponent.Length)
                {
                    throw new InvalidOperationException("Private exponent length is invalid");
                }

                if (this.Exponent1.Length != this.Prime1.Length)
                {
                    throw new InvalidOperationException("Exponent1 length is invalid");
                }

                if (this.Exponent2.Length != this.Prime2.Length)
                {
                    throw new InvalidOperationException("Exponent2 length is invalid");
                }

                if (this.Coefficient.Length != this.Prime1.Length)
                {
                    throw new InvalidOperationException("Coefficient length is invalid");
                }

                int offset = 24;
                Array.Copy(this.PublicExponent, 0, bytes, offset, this.PublicExponent.Length);
                offset += this.PublicExponent.Length;

                Array.Copy(this.Modulus, 0, bytes, offset, this.Modulus.Length);
                offset += this.Modulus.Length;

                Array.Copy(this.Prime1, 0, bytes, offset, this.Prime1.Length);
                offset += this.Prime1.Length;

                Array.Copy(this.Prime2, 0, bytes, offset, this.Prime2.Length);
                offset += this.Prime2.Length;

                // Copy lengths come from the primes and modulus, which the checks above have made
                // equal to each component's own length.
                Array.Copy(this.Exponent1, 0, bytes, offset, this.Prime1.Length);
                offset += this.Prime1.Length;

                Array.Copy(this.Exponent2, 0, bytes, offset, this.Prime2.Length);
                offset += this.Prime2.Length;

                Array.Copy(this.Coefficient, 0, bytes, offset, this.Prime1.Length);
                offset += this.Prime1.Length;

                Array.Copy(this.PrivateExponent, 0, bytes, offset, this.Modulus.Length);
            }
            return bytes;
        }

        /// <summary>
        /// Computes the same sizes as GetBytes without building the array. It returns 0 for an
        /// unrecognised magic and throws if a component it needs is null.
        /// </summary>
        public int GetBytesLength()
        {
            int len = 0;

            if (this.Magic == CngKeyNative.BCRYPT_RSAPUBLIC_MAGIC)
            {
                len = 24 + this.PublicExponent.Length + this.Modulus.Length;
            }
            else if (this.Magic == CngKeyNative.BCRYPT_RSAPRIVATE_MAGIC)
            {
                len = 24 + this.PublicExponent.Length + this.Modulus.Length + this.Prime1.Length + this.Prime2.Length;
            }
            else if (this.Magic == CngKeyNative.BCRYPT_RSAFULLPRIVATE_MAGIC)
            {
                len = 24 + this.PublicExponent.Length + (2 * this.Modulus.Length) + (3 * this.Prime1.Length) + (2 * this.Prime2.Length);
            }
            return len;
        }

        /// <summary>
        /// Overwrites the modulus and all private components in place with zeros, skipping null
        /// arrays; PublicExponent is left unchanged. Because the arrays may be shared with
        /// GetPublic or GetPrivate results, an RsaKeyBlobCsp, or RSAParameters values, those
        /// objects see the zeros too.
        /// </summary>
        public void Dispose()
        {
            this.ZeroOutArray(this.Modulus);
            this.ZeroOutArray(this.Prime1);
            this.ZeroOutArray(this.Prime2);
            this.ZeroOutArray(this.Exponent1);
            this.ZeroOutArray(this.Exponent2);
            this.ZeroOutArray(this.Coefficient);
            this.ZeroOutArray(this.PrivateExponent);
        }

        private void ZeroOutArray(byte[] source)
        {
            if (source == null)
            {
                return;
            }

            for (int i = 0; i < source.Length; i++)
            {
                source[i] = 0;
            }
        }
    }
}
