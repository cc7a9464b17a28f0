namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for network connection type.
/// </summary>
public enum ENetworkConnection
{
    /// <summary>
    /// ConnectedWithProxy is 0, so an unset value does not read as NoInternet.
    /// </summary>
    ConnectedWithProxy,
    ConnectedWithDirect,
    NoInternet
}
