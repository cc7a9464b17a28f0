/*
 * Network-retrying primary action that performs device registration through a REST provider and
 * exposes the registration data.
 */
using Torritix.TrustedDevice.Common.DataObjects;
using System.Threading;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IPrimaryActionDeviceRegistration : IPrimaryActionNetworkRetry
    {
        /// <summary>
        /// All options default, so only the provider and parameters are required.
        /// </summary>
        bool PerformDeviceRegistrationAction(IDeviceRegistrationRestProvider deviceRegistrationRestProvider, object[] parameters, bool registerAgain = false, DeviceValidations deviceValidationFlags = default(DeviceValidations), CancellationToken cancellationToken = default(CancellationToken));
        DeviceRegistrationData DeviceRegistrationData { get; }
    }
}
