/*
 * Defines an exception for an unregistered device, with the three usual constructor forms passing
 * straight to the base Exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Torritix.TrustedDevice.Common.Exceptions
{ 
    /// <summary>
    /// Exceptions for when the device is not registered
    /// </summary>
    public class DeviceNotRegisteredException : Exception
    {
        [ExcludeFromCodeCoverage]
        public DeviceNotRegisteredException() : base()
        {
        }

        public DeviceNotRegisteredException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException so its stack trace is not lost.
        /// </summary>
        public DeviceNotRegisteredException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
