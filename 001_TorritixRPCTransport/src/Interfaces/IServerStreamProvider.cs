/*
 * Server-side source that raises NewConnectionEvent with a ConnectionInfo for each connection.
 */
using System;

namespace Torritix.RPC.Transport.Interfaces
{
    public interface IServerStreamProvider : Microsoft.IDisposableObservable
    {
        event EventHandler<ConnectionInfo> NewConnectionEvent;
    }
}
