/*
 * Names plugin lifecycle states, numbered 0 (Register) to 5 (RequestRestart).
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public enum PluginStateReport
    {
        Register,
        RequestStart,
        Started,
        RequestStop,
        Stopped,
        RequestRestart,
    }
}
