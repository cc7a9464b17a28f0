/*
 * Describes a named, optionally hidden command-line argument whose Handle reads from a queue of
 * argument strings.
 */
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IArgument
    {
        string Name { get; }
        string Description { get; }
        bool Hidden { get; }

        bool Handle(ref Queue<string> argsQ);
    }
}
