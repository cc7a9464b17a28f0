// Stands in for Torritix.Client.Framework.Common.ILogFactory, which hands out the framework's loggers.
using System;

namespace Torritix.Client.Framework.Common
{
    public interface ILogFactory
    {
        ILog CreateLogger(string name, Type type);
    }
}
