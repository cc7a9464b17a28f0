namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Tells whether the network is up and raises an event when that changes.
    /// </summary>
    public interface INetworkConnectionChecker
    {
        event NetworkStatusChangedHandler OnNetworkStausChanged;

        void StartListeningNetworkStatus(bool isitialStatusEventRequired);

        NetworkStatus IsNetworkAvailable();
    }
}
