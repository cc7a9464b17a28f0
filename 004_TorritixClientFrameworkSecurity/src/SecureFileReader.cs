using System.Runtime.Versioning;
using System.Security.Cryptography;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// SecureFileReader serves to decrypt file contents with a metadata object.
/// </summary>
[SupportedOSPlatform("windows")]
public sealed class SecureFileReader : SecureFile, ISecureFileReader
{
    #region Public methods

    /// <summary>
    /// Get a StreamReader for the given SecureFileMetadata.
    /// </summary>
    /// <param name="metadata">Metadata to use for reading file.</param>
    /// <returns>StreamReader for the given SecureFileMetadata.</returns>
    public StreamReader GetFileReader(SecureFileMetadata metadata)
    {
        // With no shared stream, the reader opens the file itself and closes it on disposal.
        return GetFileReader(metadata, null);
    }

    /// <summary>
    /// Get a StreamReader for the given SecureFileMetadata and using the shared FileStream.
    /// </summary>
    /// <param name="metadata">Metadata to use for reading file.</param>
    /// <param name="sharedFS">Should be a shared file stream that can be used to prefix encrypted data</param>
    /// <returns>StreamReader for the given SecureFileMetadata.</returns>
    /// <exception cref="InvalidOperationException">If StreamReader is already in use.</exception>
    /// <exception cref="ArgumentNullException">Either metadata, id, filepath, encryption key, or iv are null.</exception>
    internal StreamReader GetFileReader(SecureFileMetadata metadata, FileStream sharedFS)
    {
        if (metadata == null)
        {
            throw new ArgumentNullException(nameof(metadata));
        }

        if (string.IsNullOrEmpty(metadata.FilePath))
        {
            throw new ArgumentNullException(nameof(metadata.FilePath));
        }

        if (string.IsNullOrEmpty(metadata.Id))
        {
            throw new ArgumentNullException(nameof(metadata.Id));
        }

        // Key and IV are decrypted with LocalMachine scope here only to check them, and decrypted
        // again when the cipher is set up.
        if (metadata.EncryptionKey?.ToDecryptedBytes(DataProtectionScope.LocalMachine)?.Data == null)
        {
            throw new ArgumentNullException(nameof(metadata.EncryptionKey));
        }

        if (metadata.IV?.ToDecryptedBytes(DataProtectionScope.LocalMachine)?.Data == null)
        {
            throw new ArgumentNullException(nameof(metadata.IV));
        }

        // The lock serializes concurrent calls on one instance, so only one of them can install a
        // reader.
        lock (_lock)
        {
            // _streamReader is cleared only in Dispose. Even after the caller closes the reader,
            // this instance cannot read again.
            if (_streamReader != null)
            {
                //One may not simply use the same instance to read multiple files
                throw new InvalidOperationException("SecureFile instance already in use for reading.");
            }

            _metadata = metadata;

            // This writes V1 into the caller's metadata. Because Version is write-once, it stays
            // V1.
            if (_metadata.Version == SecureFileVersion.Unassigned)
            {
                // 'None' is interpretted as V1 for ease-of-use
                metadata.Version = SecureFileVersion.V1;
            }

            CreateReaderCryptoStream(sharedFS);
        }

        // The reader stays owned by this instance, and disposing the instance disposes it.
        return _streamReader;
    }

    #endregion Public methods

    #region Private methods

    private void CreateReaderCryptoStream(FileStream sharedFS = null)
    {
        // Cipher settings must match those used to encrypt: CBC with PKCS7 padding. Assigning Key
        // afterwards resets KeySize to the key's actual length.
        _aesAlgoritm = Aes.Create();
        _aesAlgoritm.KeySize = GetKeySize();
        _aesAlgoritm.Mode = CipherMode.CBC;
        _aesAlgoritm.Padding = PaddingMode.PKCS7;
        _aesAlgoritm.Key = _metadata.EncryptionKey?.ToDecryptedBytes(DataProtectionScope.LocalMachine)?.Data;
        _aesAlgoritm.IV = _metadata.IV?.ToDecryptedBytes(DataProtectionScope.LocalMachine)?.Data;

        var aesDecryptor = _aesAlgoritm.CreateDecryptor();

        // A shared stream belongs to the caller and stays open after the CryptoStream is disposed.
        // An own stream is opened with FileShare.None, so no other handle may open the file while
        // it is held.
        bool leaveInnerStreamOpen = sharedFS is not null;

        //We can only use one file at a time to restrict access and allow proper disposal
        var fs = sharedFS ?? new FileStream(_metadata.FilePath, FileMode.Open, FileAccess.Read, FileShare.None);

        _cryptoStreamForReader = new CryptoStream(fs, aesDecryptor, CryptoStreamMode.Read, leaveInnerStreamOpen);
        // StreamReader defaults to UTF-8 and detects a byte order mark.
        _streamReader = new StreamReader(_cryptoStreamForReader);
    }

    #endregion Private methods

    #region Private data members

    private readonly object _lock = new();
    private Aes _aesAlgoritm;
    private CryptoStream _cryptoStreamForReader;
    private StreamReader _streamReader;
    private bool _disposed;

    #endregion Private data members

    #region Dispose

    /// <summary>
    /// Destructor
    /// </summary>
    ~SecureFileReader()
    {
        this.Dispose(false);
    }

    /// <summary>
    /// Dispose the object
    /// </summary>
    /// <param name="disposing">True if calling managed object</param>
    protected override void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                //Dispose managed resources
                lock (_lock)
                {
                    // Disposal runs from the reader to the crypto stream to the cipher. The reader
                    // already closes the crypto stream, so disposing it again has no further
                    // effect.
                    _streamReader?.Dispose();
                    _streamReader = null;

                    _cryptoStreamForReader?.Dispose();
                    _cryptoStreamForReader = null;

                    _aesAlgoritm?.Dispose();
                    _aesAlgoritm = null;
                }
            }

            // Marked disposed on both paths, so a later Dispose does nothing.
            _disposed = true;
        }
    }

    #endregion Dispose
}
