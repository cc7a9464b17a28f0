using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Factory for creating X509  stores wrapped as <see cref="IX509Store"/>
/// </summary>
internal class X509StoreFactory : IX509StoreFactory
{
    /// <summary>
    /// Create an IX509 store for a specific store name and location.
    /// </summary>
    /// <param name="storeName">store name</param>
    /// <param name="storeLocation">store location</param>
    /// <returns><see cref="IX509Store"/></returns>
    public IX509Store Create(string storeName, StoreLocation storeLocation)
    {
        // The returned store is not open yet; callers must call Open before using it.
        return new X509StoreWrapper(storeName, storeLocation);
    }
}
