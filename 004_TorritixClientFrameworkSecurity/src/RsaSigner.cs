using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// RSA Signing implementation of the ISigner interface.
    /// </summary>
    public abstract class RsaSigner : Signer
    {
        /// <summary>
        /// Handles the actual signing of the stream of data.
        /// </summary>
        /// <param name="rsa">public / private key pair to sign or verify with.</param>
        /// <param name="bytesToSign">Bytes we are signing.</param>
        /// <returns>The generated signature bytes.</returns>
        protected abstract byte[] HandleSigning(System.Security.Cryptography.RSA rsa, byte[] bytesToSign);

        /// <summary>
        /// Handles the actual verification of the input data.
        /// </summary>
        /// <param name="rsa">public / private key pair to verify with.</param>
        /// <param name="bytesToVerify">Bytes to verify</param>
        /// <param name="signatureBytes">Signature bytes used to verify the data.</param>
        /// <returns>The verification of the specified data and signature.</returns>
        protected abstract bool HandleVerifying(System.Security.Cryptography.RSA rsa, byte[] bytesToVerify, byte[] signatureBytes);

        /// <summary>
        /// Handles the signing of the payload.
        /// </summary>
        /// <param name="signingCert">Certificate containing the private key for signing.</param>
        /// <param name="bytesToSign">The data we are signing.</param>
        /// <returns>Signature bytes.</returns>
        public override byte[] Sign(X509Certificate2 signingCert, byte[] bytesToSign)
        {
            // Argument checks run before the key is touched, so a null certificate or data throws
            // ArgumentNullException rather than SigningException.
            if (signingCert == null)
            {
                throw new ArgumentNullException(nameof(signingCert));
            }
            if (bytesToSign == null)
            {
                throw new ArgumentNullException(nameof(bytesToSign));
            }
            if (!signingCert.HasPrivateKey)
            {
                throw new ArgumentException("Signing certificate does not contain a private key", nameof(signingCert));
            }

            // This is null when the certificate's key is not RSA, e.g. an ECDSA certificate. The
            // type test below turns that case into an ArgumentException.
            var privateKey = signingCert.GetRSAPrivateKey();

            RSA rsa;
            if (privateKey is RSA provider)
            {
                rsa = provider;
            }
            else
            {
                // This check sits outside the try, so here it surfaces as ArgumentException. In
                // Verify the same check is wrapped into SigningException.
                throw new ArgumentException("Invalid RSA crypto service provider provided when signing payload", nameof(signingCert));
            }

            // Any failure in the subclass is rethrown as SigningException, with the original
            // exception kept as the inner exception.
            try
            {
                using (rsa)
                {
                    return HandleSigning(rsa, bytesToSign);
                }
            }
            catch (Exception ex)
            {
                throw new SigningException("Failed to sign data.", ex);
            }
        }

        /// <summary>
        /// Handles the signing of the payload.
        /// </summary>
        /// <param name="signingCert">Certificate containing the private key for signing.</param>
        /// <param name="stream">The data we are signing.</param>
        /// <returns>Signature bytes.</returns>
        public override byte[] Sign(X509Certificate2 signingCert, Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            // The stream is turned into an array, so both overloads sign exactly the same bytes.
            return Sign(signingCert, stream.ToByteArray());
        }

        /// <summary>
        /// Handles the verification of the input data.
        /// </summary>
        /// <param name="signingCert">Certificate containing the public key for verifying.</param>
        /// <param name="bytesToVerify">Bytes to verify</param>
        /// <param name="signatureBytes">Signature bytes used to verify the data.</param>
        /// <returns>The verification of the specified data and signature.</returns>
        public override bool Verify(X509Certificate2 signingCert, byte[] bytesToVerify, byte[] signatureBytes)
        {
            if (signingCert == null)
            {
                throw new ArgumentNullException(nameof(signingCert));
            }
            if (bytesToVerify == null)
            {
                throw new ArgumentNullException(nameof(bytesToVerify));
            }
            if (signatureBytes == null)
            {
                throw new ArgumentNullException(nameof(signatureBytes));
            }

            // Everything in this block, including the key-type check, is wrapped into
            // SigningException. A signature that does not match returns false rather than
            // throwing.
            try
            {
                var publicKey = signingCert.GetRSAPublicKey();

                RSA rsa;
                if (publicKey is RSA provider)
                {
                    rsa = provider;
                }
                else
                {
                    throw new ArgumentException("Invalid RSA crypto service provider provided when verifying signed payload", nameof(signingCert));
                }

                using (rsa)
                {
                    return HandleVerifying(rsa, bytesToVerify, signatureBytes);
                }
            }
            catch (Exception ex)
            {
                throw new SigningException("Failed to verify data.", ex);
            }
        }

        /// <summary>
        /// Handles the verification of the input data and signature.
        /// </summary>
        /// <param name="signingCert">Certificate containing the public key for verifying.</param>
        /// <param name="stream">The input bytes used for verification.</param>
        /// <param name="signatureBytes">Signature bytes used to verify the data.</param>
        /// <returns>The verification of the specified data and signature.</returns>
        public override bool Verify(X509Certificate2 signingCert, Stream stream, byte[] signatureBytes)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            // The stream is turned into an array, so both overloads verify exactly the same bytes.
            return Verify(signingCert, stream.ToByteArray(), signatureBytes);
        }
    }
}
