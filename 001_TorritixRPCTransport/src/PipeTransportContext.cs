using System;
using Torritix.RPC.Transport.Interfaces;

namespace Torritix.RPC.Transport
{
    /// <summary>
    /// What the pipe security check learnt of the process at the other end. A value type, filled
    /// through <c>ref</c> while a connection is verified.
    /// </summary>
    public struct PipeTransportContext : IPipeTransportContext
    {
        public string ProcessId { get; set; }

        public string ExecutablePath { get; set; }

        public bool TLS_Enabled { get; set; }

        /// <summary>
        /// A pipe peer is known by its process id.
        /// </summary>
        public string ClientIdentifier => ProcessId;

        public bool Equals(IPipeTransportContext other)
        {
            return other is not null && ProcessId == other.ProcessId && ExecutablePath == other.ExecutablePath && TLS_Enabled == other.TLS_Enabled;
        }

        public override bool Equals(object obj) => obj is IPipeTransportContext other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(ProcessId, ExecutablePath, TLS_Enabled);
    }
}
