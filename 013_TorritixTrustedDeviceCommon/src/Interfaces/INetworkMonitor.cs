/*
 * Raises an event when the network is available and has changed.
 */
using System;

namespace Torritix.TrustedDevice.Common.Interfaces;

public interface INetworkMonitor
{
    event EventHandler NetworkAvailableAndChanged;
}
