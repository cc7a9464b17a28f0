namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Indicates the available proxy options to configure the proxy details.
/// </summary>
public enum EProxyOption
{
    /// <summary>
    /// Direct connection to the internet.
    /// </summary>
    Direct,

    /// <summary>
    /// Manual configuration of the proxy server details.
    /// </summary>
    Manual,

    /// <summary>
    /// No proxy: the same as a direct connection.
    /// </summary>
    None = Direct
}
