/*
 * Signals a registry value of the wrong type. Each constructor starts the message with a fixed
 * text, adds any given message after a colon, and keeps any inner exception. BaseUri catches this
 * exception and logs it.
 */
using System;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    [Serializable]
    public class RegistryValueTypeException : Exception
    {
        public RegistryValueTypeException()
            : base("Registry value type is incorrect") { }


        public RegistryValueTypeException(Exception ex)
            : base("Registry value type is incorrect", ex) { }

        public RegistryValueTypeException(string msg)
            : base("Registry value type is incorrect: " + msg) { }

        public RegistryValueTypeException(string msg, Exception ex)
            : base("Registry value type is incorrect: " + msg, ex) { }

    }
}
