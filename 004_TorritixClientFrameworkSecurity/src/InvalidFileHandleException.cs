using System;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// A file handle opened for a path check is null or invalid.
/// </summary>
[Serializable]
public class InvalidFileHandleException : Exception
{
    public InvalidFileHandleException(string message) : base(message)
    {
    }
}
