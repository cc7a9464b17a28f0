// Stands in for Torritix.Client.Framework.Common.ILog, the agent framework's logger interface: the
// members this code calls.
using System;

namespace Torritix.Client.Framework.Common
{
    public interface ILog
    {
        void Info(string message);

        void Error(Exception exception, string message);

        void Error(string format, params object[] args);
    }
}
