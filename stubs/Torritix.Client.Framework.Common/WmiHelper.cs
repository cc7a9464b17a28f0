// Stands in for Torritix.Client.Framework.Common.WmiHelper, the framework's WMI query helper: it
// runs "select * from <class>" in a namespace on a computer through System.Management (Windows only).
using System;
using System.Management;

namespace Torritix.Client.Framework.Common
{
    public class WmiHelper : IDisposable
    {
        private readonly ManagementObjectSearcher _searcher;

        public WmiHelper(string wmiNamespace, string wmiClass, string computer)
        {
            _searcher = new ManagementObjectSearcher(new ManagementScope($@"\\{computer}\{wmiNamespace}"), new SelectQuery(wmiClass));
            Collection = _searcher.Get();
        }

        public ManagementObjectCollection Collection { get; }

        /// <summary>The property's value as text; empty when it is missing or null.</summary>
        public static string GetProp(ManagementBaseObject wmiObject, string propertyName)
        {
            return wmiObject[propertyName]?.ToString() ?? string.Empty;
        }

        public void Dispose()
        {
            Collection.Dispose();
            _searcher.Dispose();
        }
    }
}
