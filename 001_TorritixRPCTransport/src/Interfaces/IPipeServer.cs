/*
 * Pipe server controller identified by pipe name, plus a per-connection context that carries the
 * peer's process id, executable path and TLS flag, and can be compared for equality.
 */
using System;

namespace Torritix.RPC.Transport.Interfaces
{
    public interface IPipeServer : IServerTransportStreamController
    {
        string PipeName { get; }
    }

    public interface IPipeTransportContext : ITransportContext, IEquatable<IPipeTransportContext>
    {
        string ProcessId { get; }
        string ExecutablePath { get; }
        bool TLS_Enabled { get; }
    }
}
