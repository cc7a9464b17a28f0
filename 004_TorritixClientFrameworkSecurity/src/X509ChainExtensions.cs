using Torritix.Client.Framework.Security.Interfaces;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// A collection of extension methods to the X509Chain class
/// </summary>
public static class X509ChainExtensions
{
    /// <summary>
    /// Returns the leaf node certificate from the chain
    /// </summary>
    /// <param name="chain">certificate chain to get leaf node</param>
    /// <returns>X509Certificate2 that represents the leaf node certificate</returns>
    public static X509Certificate2? GetLeafCertificate(this X509Chain chain)
    {
        // A chain that has not been built has no elements.
        if (chain.ChainElements.Count == 0)
        {
            return null;
        }
        // Element 0 is the end-entity certificate the chain was built for.
        return chain.ChainElements[0].Certificate;
    }

    /// <summary>
    /// Returns the root node certificate from the chain
    /// </summary>
    /// <param name="chain">certificate chain to get root node</param>
    /// <returns>X509Certificate2 that represents the root node certificate</returns>
    public static X509Certificate2? GetRootCertificate(this X509Chain chain)
    {
        if (chain.ChainElements.Count == 0)
        {
            return null;
        }
        // The last element is the top of whatever was built. It is a self-signed root only if
        // Build reached one.
        return chain.ChainElements[^1].Certificate;
    }
}
