/*
 * Verifies a locked file and returns an int; exceptions occur only on request.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IFileSigningVerifier : ISigningVerifier
    {
        int Verify(IFileLock fileLock, bool throwExceptions = false);
    }
}
