/*
 * Sets up a dynamic SMART retriever whose constructor only stores the given logger in m_Log.
 */
using Torritix.TechHub.Datatypes;
using Torritix.TechHub.Sdk.Common.Utilities.Logging;

namespace Torritix.TechHub.Plugins
{
    internal sealed class SmartDynamicInfoRetriever : IStorageRetriever<SmartDynamicInfo>
    {
        private readonly IDtpLog m_Log;

        public SmartDynamicInfoRetriever(IDtpLog Log)
        {
            m_Log = Log;
        }
    }
}
