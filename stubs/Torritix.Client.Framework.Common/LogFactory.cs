// Stands in for the agent framework's ILogFactory implementation: each logger is a Log writing to
// the given file (standard error when none), under the name it is asked for.
using System;

namespace Torritix.Client.Framework.Common
{
    public class LogFactory : ILogFactory
    {
        private readonly string _filePath;

        public LogFactory(string filePath = null)
        {
            _filePath = filePath;
        }

        public ILog CreateLogger(string name, Type type) => new Log(name, _filePath);
    }
}
