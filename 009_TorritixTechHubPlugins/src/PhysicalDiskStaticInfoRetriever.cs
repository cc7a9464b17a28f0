/*
 * Sets up a static physical disk retriever holding a logger and its own lock object.
 */
using System.Management;
using Torritix.TechHub.Datatypes;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;

namespace Torritix.TechHub.Plugins
{
    internal sealed class PhysicalDiskStaticInfoRetriever : IStorageRetriever<PhysicalDiskStaticInfo>
    {
        private readonly object m_lockObject;
        private readonly IDtpLog m_Log;

        private const int Smbios_Type_OEMStrings = 11;
        private const int OEMStringsCount = 4;

        public PhysicalDiskStaticInfoRetriever(IDtpLog log)
        {
            // A new object for each instance means locking on it serializes work only within one
            // retriever.
            m_lockObject = new object();
            m_Log = log;
        }
    }
}
