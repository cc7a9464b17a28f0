/*
 * Parameterless void callback type; an invocation carries no payload for its handlers.
 */
namespace Torritix.TrustedDevice.Common.DataObjects
{
    public delegate void NotifyTdpmStateChange();
}
