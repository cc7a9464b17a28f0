using System.Diagnostics;

namespace Torritix.RPC.Transport.Helpers
{
    /// <summary>
    /// The trace source a pipe class logs to when its caller hands in none.
    /// </summary>
    public static class DefaultTraceSource
    {
        /// <summary>
        /// A trace source of the given name, with the platform's default switch and listener, so a
        /// host configures it by name.
        /// </summary>
        public static TraceSource Default(string name)
        {
            return new TraceSource(name);
        }
    }
}
