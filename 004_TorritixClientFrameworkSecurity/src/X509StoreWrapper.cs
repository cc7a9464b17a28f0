using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Wrapper for X509 store wrapped as <see cref="IX509Store"/>
/// </summary>
internal class X509StoreWrapper : IX509Store, IDisposable
{
    /// <summary>
    /// Get certificates inside store wrapped as <see cref="X509Certificate2Collection"/>
    /// </summary>
#pragma warning disable CA1416
    public X509Certificate2Collection Certificates => _store.Certificates;
#pragma warning restore CA1416
    /// <summary>
    /// Open a store with specific flags.
    /// </summary>
    /// <param name="flags">flags</param>
    /// <remarks>
    /// Must call this method after creating wrapper <see cref="X509StoreFactory.Create"/>
    /// </remarks>
    public void Open(OpenFlags flags)
    {
        // Certificates and the add and remove methods require the store to have been opened first.
        _store.Open(flags);
    }

    /// <summary>
    /// Add certificate to store.
    /// </summary>
    /// <param name="certificate">certificate to add</param>
    public void Add(X509Certificate2 certificate)
    {
        _store.Add(certificate);
    }

    /// <summary>
    /// Add range of certificates to store.
    /// </summary>
    /// <param name="certificates">the collection of certificates to add to this store</param>
    public void AddRange(X509Certificate2Collection certificates)
    {
        _store.AddRange(certificates);
    }

    /// <summary>
    /// Remove a certificate from wrapped store.
    /// </summary>
    /// <param name="certificate">certificate to remove</param>
    public void Remove(X509Certificate2 certificate)
    {
        _store.Remove(certificate);
    }

    /// <summary>
    /// Remove a range of certificates from wrapped store
    /// </summary>
    /// <param name="certificates">collection of certificates to remove</param>
    public void RemoveRange(X509Certificate2Collection certificates)
    {
        _store.RemoveRange(certificates);
    }

    /// <summary>
    /// Close wrapped store.
    /// </summary>
    public void Close()
    {
        _store.Close();
    }

    /// <summary>
    /// Delete the store.
    /// </summary>
    /// <returns><c>true</c> if store was delete, otherwise <c>false</c></returns>
    public bool Delete()
    {
        // .NET's X509Store has no Delete; this calls the X509StoreExtensions.Delete extension.
        return _store.Delete();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="storeName">name of store</param>
    /// <param name="storeLocation">store location</param>
    public X509StoreWrapper(string storeName, StoreLocation storeLocation)
    {
        // The wrapper always creates its store itself, so it always owns it.
        _disposeX509Store = true;
        _store = new X509Store(storeName, storeLocation);
    }

    /// <summary>
    /// Dispose resources
    /// </summary>
    /// <param name="disposing"><c>true</c> if disposing, otherwise <c>false</c></param>
    private void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                // free managed resources
                if (_disposeX509Store)
                {
                    // Close releases the store handle and marks it unusable afterwards.
                    _store?.Close();
                }
            }

            _disposed = true;
        }
    }

    #region IDisposable Members
    /// <summary>
    /// Dispose of resources
    /// </summary>
    public void Dispose()
    {
        // Dispose of managed resources.
        Dispose(true);

        // Tell GC not to call it's finalizer
        GC.SuppressFinalize(this);
    }

    private readonly X509Store _store;
    private bool _disposed;
    private readonly bool _disposeX509Store;
    #endregion
}
