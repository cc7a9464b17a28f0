using System.Runtime.Versioning;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// SecureFileMetadata serves to contain contextual information about a secure file.
/// </summary>
[SupportedOSPlatform("windows")]
public class SecureFileMetadata : IDisposable
{
    #region Private data members

    private bool _disposed;

    /// <summary>
    /// Key, IV and Version are write-once, as enforced by their setters.
    /// </summary>
    private SecureByteArray _encryptionKey;

    private SecureByteArray _iv;

    private SecureFileVersion _version;

    #endregion Private data members

    #region Public properties

    #region Read-only Public Properties

    /// <summary>
    /// Identifier specified in metadata section.
    /// </summary>
    public string Id { get; private set; }

    #endregion Read-only Public Properties

    /// <summary>
    /// AES key used for encryption and decryption.
    /// </summary>
    public SecureByteArray EncryptionKey
    {
        get
        {
            return _encryptionKey;
        }
        set
        {
            // A second assignment throws even with the same value. Assigning null leaves the
            // property open to another set.
            if (_encryptionKey is not null)
            {
                throw new InvalidOperationException("EncryptionKey was already set");
            }
            _encryptionKey = value;
        }
    }

    /// <summary>
    /// AES initialization vector.
    /// </summary>
    public SecureByteArray IV
    {
        get
        {
            return _iv;
        }
        set
        {
            // Same write-once rule as EncryptionKey.
            if (_iv is not null)
            {
                throw new InvalidOperationException("IV was already set");
            }
            _iv = value;
        }
    }

    /// <summary>
    /// File path associated with the object.
    /// </summary>
    public string FilePath { get; private set; }

    /// <summary>
    /// The format of the data being encrypted.
    /// </summary>
    public SecureFileDataFormat DataFormat { get; private set; }

    /// <summary>
    /// The secure file version being used
    /// </summary>
    public SecureFileVersion Version
    {
        get
        {
            return _version;
        }
        set
        {
            // Settable only while the value is None, so assigning None keeps it open.
            if (_version != SecureFileVersion.Unassigned)
            {
                throw new InvalidOperationException("Version was already set");
            }
            _version = value;
        }
    }

    #endregion Public properties

    /// <summary>
    /// Constructs a metadata object for use with secure file.
    /// </summary>
    /// <param name="id">File identifier.</param>
    /// <param name="filePath">File path.</param>
    /// <param name="dataFormat">Default data format is Json.</param>
    public SecureFileMetadata(string id, string filePath, SecureFileDataFormat dataFormat = SecureFileDataFormat.Json)
    {
        this.Id = id;
        this.FilePath = filePath;
        this.DataFormat = dataFormat;
    }

    /// <summary>
    /// Destructor
    /// </summary>
    ~SecureFileMetadata()
    {
        // The finalizer passes false, so managed members such as the key are left to their own
        // finalizers.
        this.Dispose(false);
    }

    /// <summary>
    /// Cleanup object.
    /// </summary>
    /// <param name="disposing">Is object disposing.</param>
    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                //Dispose managed resources
                this.Id = null;
                this.FilePath = null;
                // The fields are cleared after disposal, so the write-once setters would accept
                // new values afterward.
                this.EncryptionKey?.Dispose();
                _encryptionKey = null;
                this.IV?.Dispose();
                _iv = null;
            }
            // Marked disposed on both paths, so a later Dispose does nothing.
            _disposed = true;
        }
    }

    /// <summary>
    /// Cleanup sensitive information.
    /// </summary>
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
