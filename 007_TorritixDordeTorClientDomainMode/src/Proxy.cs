using System;

namespace Torritix.DordeTor.Client.DomainModel
{
  /// <summary>
  /// Domain Model for Proxy
  /// </summary>
  public class Proxy
  {
    /// <summary>
    /// Proxy Address
    /// </summary>
    public string ProxyAddress { get; set; }

    /// <summary>
    /// Proxy Domain
    /// </summary>
    public string ProxyDomain { get; set; }

    /// <summary>
    /// User Name
    /// </summary>
    public string ProxyUserName { get; set; }

    /// <summary>
    /// Password
    /// </summary>
    public string ProxySecretCode { get; set; }

    /// <summary>
    /// Proxy Port
    /// </summary>
    public int ProxyPort { get; set; }

    /// <summary>
    /// Proxy configuration option
    /// </summary>
    public EProxyOption ProxyOption { get; set; }

    /// <summary>
    /// Connection type
    /// </summary>
    public string ConnectionType { get; set; }

    /// <summary>
    /// chech whether authentication is required
    /// </summary>
    public bool IsAuthenticationRequired { get; set; }

    /// <summary>
    /// Modified Time
    /// </summary>
    public DateTime ModifiedTime { get; set; }

    /// <summary>
    /// Convert to string
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      // Joins six fields with '-' in a fixed order; a null or empty field leaves two hyphens side
      // by side. ConnectionType, ProxyType, IsAuthenticationRequired and ModifiedTime are left
      // out, so proxies differing only in those give the same string.
      return $"{ProxyAddress}-{ProxyDomain}-{ProxyUserName}-{ProxySecretCode}-{ProxyPort}-{ProxyOption}";
    }


    /// <summary>
    /// Proxy Type
    /// </summary>
    public string ProxyType { get; set; }
  }
}
