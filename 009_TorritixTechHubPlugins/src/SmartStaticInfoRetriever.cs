/*
 * Sets up a static SMART retriever; the constructor only keeps the passed logger in m_Log and
 * holds no other state.
 */
using System.Collections.Concurrent;
using System.Management;
using Torritix.TechHub.Datatypes;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;

namespace Torritix.TechHub.Plugins
{
    internal sealed class SmartStaticInfoRetriever : IStorageRetriever<SmartStaticInfo>
    {
        private readonly IDtpLog m_Log;
        public SmartStaticInfoRetriever(IDtpLog Log)
        {
            m_Log = Log;
        }
    }
}
