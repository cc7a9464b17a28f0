namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Whether the machine has a working network connection.
    /// </summary>
    public enum NetworkStatus
    {
        Down,
        Up
    }

    /// <summary>
    /// Raised with the new status when the network goes up or down.
    /// </summary>
    public delegate void NetworkStatusChangedHandler(object sender, NetworkStatus networkStatus);
}
