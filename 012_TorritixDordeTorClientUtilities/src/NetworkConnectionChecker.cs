/*
 * Reports network up/down changes through OnNetworkStausChanged. StartListeningNetworkStatus
 * subscribes to the system address and availability events and records a baseline. Each later
 * system event checks the interfaces again and raises the event only when the computed status
 * differs from the last one stored, so repeated notifications without a change are suppressed.
 */
using System;
using System.Net.NetworkInformation;

namespace Torritix.DordeTor.Client.Utilities
{
    public class NetworkConnectionChecker : INetworkConnectionChecker
    {
        public event NetworkStatusChangedHandler OnNetworkStausChanged;
        /// <summary>
        /// Last reported status; it starts as Down until StartListeningNetworkStatus measures it.
        /// </summary>
        private NetworkStatus IsAvailable { get; set; } = NetworkStatus.Down;
        public void StartListeningNetworkStatus(bool isitialStatusEventRequired)
        {
            NetworkChange.NetworkAvailabilityChanged += OnNetworkAvailabilityChanged;
            NetworkChange.NetworkAddressChanged += OnNetworkAddressChanged;

            IsAvailable = IsNetworkAvailable();
            // Lets the caller receive the baseline at once instead of waiting for the first
            // change.
            if (isitialStatusEventRequired)
            {
                InvokeEvent(this, IsAvailable);
            }

        }

        public NetworkStatus IsNetworkAvailable()
        {
            NetworkStatus networkStatus = NetworkStatus.Down;

            // A false quick check returns Down without enumerating interfaces.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return networkStatus;
            }

            foreach (NetworkInterface net in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Up needs at least one interface that is up, is neither tunnel nor loopback, and
                // has both sent and received IPv4 bytes; an adapter that is up but has received
                // zero bytes still counts as down.
                if (net.OperationalStatus == OperationalStatus.Up && net.NetworkInterfaceType != NetworkInterfaceType.Tunnel && net.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    IPv4InterfaceStatistics stats = net.GetIPv4Statistics();

                    if (stats.BytesReceived > 0 && stats.BytesSent > 0)
                    {
                        networkStatus = NetworkStatus.Up;
                        break;
                    }
                }
            }

            return networkStatus;
        }
        private void OnNetworkAddressChanged(object sender, EventArgs e)
        {
            SignalAvailabilityChange(sender);
        }

        private void OnNetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            SignalAvailabilityChange(sender);
        }

        private void SignalAvailabilityChange(object sender)
        {
            var currentStatus = IsNetworkAvailable();

            if (currentStatus == IsAvailable)
            {
                return;
            }

            IsAvailable = currentStatus;
            InvokeEvent(sender, IsAvailable);
        }

        private void InvokeEvent(object sender, NetworkStatus change)
        {
            OnNetworkStausChanged?.Invoke(sender, change);
        }
    }
}
