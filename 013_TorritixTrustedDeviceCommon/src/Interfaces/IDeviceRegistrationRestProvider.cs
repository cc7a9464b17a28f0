/*
 * Performs a device registration call with a bearer token and untyped parameters, and exposes a
 * server error and a network exception as properties.
 */
using System.Net;
using Torritix.Client.Framework.Plugin.Communication.Interfaces;
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IDeviceRegistrationRestProvider
    {
        ServerResponseError ResponseError { get; }
        WebException NetworkConnectivityException { get; }
        IServerResponse DeviceRegistrationAction(string bearerToken, DeviceRegistrationData deviceRegistrationData, object[] parameters);
    }
}
