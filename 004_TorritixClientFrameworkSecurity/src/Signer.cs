using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Base class for representing signing algorithms.
/// See the RsaSigner implementation for the RSA based signer.
/// </summary>
public abstract class Signer : ISigner, IDisposable
{
    /// <summary>
    /// Represents the signing algorithm type.
    /// </summary>
    public abstract SigningAlgorithmType SigningAlgorithm { get; }

    /// <summary>
    /// Represents the signing algorithm type as a string.
    /// </summary>
    public abstract string SigningAlgorithmName { get; }

    /// <summary>
    /// Represents the hash type algorithm.
    /// </summary>
    public abstract HashType HashingAlgorithm { get; }

    /// <summary>
    /// Represents the signing of the byte[] passed in.
    /// </summary>
    /// <param name="signingCert">Certificate used for private key signing.</param>
    /// <param name="bytesToSign">Bytes to sign.</param>
    /// <returns>Signature bytes.</returns>
    public abstract byte[] Sign(X509Certificate2 signingCert, byte[] bytesToSign);

    /// <summary>
    /// Represents the signing of the stream passed in.
    /// </summary>
    /// <param name="signingCert">Certificate used for private key signing.</param>
    /// <param name="stream">Bytes to sign.</param>
    /// <returns>Signature bytes.</returns>
    public abstract byte[] Sign(X509Certificate2 signingCert, Stream stream);

    /// <summary>
    /// Verifies the data and signature passed in.
    /// </summary>
    /// <param name="signingCert">Certificate used to provide the public key used for verification.</param>
    /// <param name="bytesToVerify">Bytes to verify.</param>
    /// <param name="signatureBytes">Signature bytes used for verification.</param>
    /// <returns>Verification result.</returns>
    public abstract bool Verify(X509Certificate2 signingCert, byte[] bytesToVerify, byte[] signatureBytes);

    /// <summary>
    /// Verifies the stream and signature passed in.
    /// </summary>
    /// <param name="signingCert">Certificate used to provide the public key used for verification.</param>
    /// <param name="stream">Bytes to verify.</param>
    /// <param name="signatureBytes">Signature bytes used for verification.</param>
    /// <returns>Verification result.</returns>
    public abstract bool Verify(X509Certificate2 signingCert, Stream stream, byte[] signatureBytes);

    /// <summary>
    /// Disposes of the signer.
    /// </summary>
    public void Dispose()
    {
        // Subclasses that hold resources override Dispose(bool) and release them when disposing is
        // true. The base version does nothing.
        Dispose(true);
        // No finalizer is declared here, so this only stops a finalizer that a subclass may add
        // from running after an explicit Dispose.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposes of the signer with the option used when inheriting.
    /// </summary>
    /// <param name="disposing"></param>
    protected virtual void Dispose(bool disposing)
    {
    }
}
