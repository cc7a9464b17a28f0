/*
 * Sets up a dynamic physical disk retriever whose constructor stores the logger and then builds
 * its query state.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Timers;
using Torritix.TechHub.Common.Utilities;
using Torritix.TechHub.Datatypes;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;

namespace Torritix.TechHub.Plugins
{
    internal sealed partial class PhysicalDiskDynamicInfoRetriever : IStorageRetriever<PhysicalDiskDynamicInfo>
    {
        private readonly IDtpLog m_Log;
        private IPdhQuery m_Query;
        private Dictionary<string, IPdhCounter[]> m_PdhCountersMap;

        public PhysicalDiskDynamicInfoRetriever(IDtpLog log)
        {
            m_Log = log;

            // Runs after m_Log is assigned, so the refresh step can already use the logger.
            RefreshPdhQuery();
        }
    }
}
