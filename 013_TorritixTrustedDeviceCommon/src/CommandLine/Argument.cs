/*
 * Base for command-line argument handlers that holds the name, help text and hidden flag, and
 * leaves to subclasses how Handle consumes the remaining argument queue and reports success.
 */
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.CommandLine
{
    public abstract class Argument : IArgument
    {
        protected Argument(string name, string description, bool hidden)
        {
            Name = name;
            Description = description;
            Hidden = hidden;
        }

        public string Name { get; }

        public string Description { get; }

        public bool Hidden { get; }

        public abstract bool Handle(ref Queue<string> argsQ);
    }
}
