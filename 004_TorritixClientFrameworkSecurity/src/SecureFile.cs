using System.Runtime.Versioning;
using System.Security.Cryptography;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Secure file that supports encryption and decryption of file contents.
/// </summary>
[SupportedOSPlatform("windows")]
public abstract class SecureFile : IDisposable, ISecureFile
{
    #region Private Data Members

    /// <summary>
    /// Metadata information associated with the file.
    /// </summary>
    protected SecureFileMetadata _metadata = null;

    #endregion Private Data Members

    #region Public methods

    /// <summary>
    /// Check if file exists for the given metadata.
    /// This file on disk should match the filepath and metadata id
    /// </summary>
    /// <param name="metadata">Metadata of file to check.</param>
    /// <returns>True if file exists, false otherwise.</returns>
    public bool Exists(SecureFileMetadata metadata)
    {
        if (metadata == null)
        {
            throw new ArgumentNullException(nameof(metadata));
        }

        // An empty path also throws ArgumentNullException.
        if (string.IsNullOrEmpty(metadata.FilePath))
        {
            throw new ArgumentNullException(nameof(metadata.FilePath));
        }

        // Only the path is checked; metadata.Id plays no part.
        return System.IO.File.Exists(metadata.FilePath);
    }

    /// <summary>
    /// Close the SecureFile object and cleanup resources (duplicate of Dispose)
    /// </summary>
    public void Close()
    {
        Dispose();
    }

    /// <summary>
    /// Dispose the SecureFile object and cleanup resources.
    /// </summary>
    /// <param name="disposing">True if calling managed object.</param>
    protected virtual void Dispose(bool disposing) { }

    /// <summary>
    /// Dispose the SecureFile object and cleanup resources.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // Suppressing finalization also skips derived finalizers, such as SecureFileReader's, once
        // disposal has run.
        GC.SuppressFinalize(this);
    }

    #endregion Public methods

    /// <summary>
    /// Get the keysize for encryption/decryption.
    /// </summary>
    protected int GetKeySize()
    {
        // _metadata must be set first, or this throws. Every version yields 256 bits.
        var version = _metadata.Version;
        return FipsAes.KEY_SIZE_256;
    }
}
