/*
 * Parameterless void callback type; an invocation tells subscribers nothing beyond firing.
 */
namespace Torritix.TrustedDevice.Common.DataObjects
{
    public delegate void NotifyAgentStateChange();
}
