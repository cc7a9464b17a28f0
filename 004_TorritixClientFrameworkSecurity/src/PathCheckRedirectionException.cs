using System;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// The check of a path for links, junctions or device paths failed.
/// </summary>
[Serializable]
public class PathCheckRedirectionException : Exception
{
    public PathCheckRedirectionException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
