/*
 * Client-side connector whose ConnectAsync yields ConnectionInfo, with a default timeout of 100000
 * ms.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Torritix.RPC.Transport.Interfaces
{
    public interface IClientStreamProvider : Microsoft.IDisposableObservable
    {
        Task<ConnectionInfo> ConnectAsync(CancellationToken cancellationToken, int timeoutInMs = 100000);
    }
}
