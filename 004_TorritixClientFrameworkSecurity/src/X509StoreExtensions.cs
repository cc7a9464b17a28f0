using Torritix.Client.Framework.Security.Interfaces;
using System;
using System.Security.Cryptography.X509Certificates;
namespace Torritix.Client.Framework.Security;

/// <summary>
/// Extensions to the X509Store class
/// </summary>
public static class X509StoreExtensions
{
    /// <summary>
    /// Mask value to represent current user
    /// </summary>
    private const uint CERT_SYSTEM_STORE_CURRENT_USER = 0x00010000;

    /// <summary>
    /// Mask value to represent local machine
    /// </summary>
    private const uint CERT_SYSTEM_STORE_LOCAL_MACHINE = 0x00020000;

    /// <summary>
    /// Mask value to specify CertStore should be deleted
    /// </summary>
    private const uint CERT_STORE_DELETE_FLAG = 0x00000010;

    /// <summary>
    /// Deletes the current X509Store if possible
    /// </summary>
    /// <param name="store">current X509Store to close and delete</param>
    /// <returns>If true, it is successfully deleted</returns>
    public static bool Delete(this X509Store store)
    {
        // The store is closed before the location check, so it ends up closed even when an
        // unsupported location throws.
        store.Close();
        uint flags = CERT_STORE_DELETE_FLAG;
        // Only the two system store locations map to a flag.
        switch (store.Location)
        {
            case StoreLocation.CurrentUser:
                flags |= CERT_SYSTEM_STORE_CURRENT_USER;
                break;
            case StoreLocation.LocalMachine:
                flags |= CERT_SYSTEM_STORE_LOCAL_MACHINE;
                break;
            default:
                throw new InvalidOperationException($"Unsupported store location: {store.Location}");
        }
        // Unregisters by the store's Name combined with the location flag, and the wrapper's
        // result is returned unchanged.
        return new NativeInteropWrapper().CertUnregisterSystemStoreWrapper(store.Name, flags);
    }
}
