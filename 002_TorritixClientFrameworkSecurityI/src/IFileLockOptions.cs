/*
 * Carries the FileAccess and FileShare modes that IFileLock.Lock accepts.
 */
using System.IO;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IFileLockOptions
    {
        FileAccess FileAccess { get; set; }
        FileShare FileShare { get; set; }
    }
}
