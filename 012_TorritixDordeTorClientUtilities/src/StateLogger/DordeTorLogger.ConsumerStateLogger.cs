using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.Utilities.StateLogger
{
    /// <summary>
    /// A state logger whose methods log nothing and always return true, so callers that depend on
    /// ISystemStateLogger need no special case for consumer systems.
    /// </summary>
    public class ConsumerStateLogger : ISystemStateLogger
    {
        /// <summary>
        /// We Doesn't required to provide support of System State Logger for consumer.
        /// </summary>
        public bool LogRegistryState(string registryStateInfo, LogOwners logOwners, SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            return true;
        }

        /// <summary>
        /// We Doesn't required to provide support of System State Logger for consumer.
        /// </summary>
        public bool LogRemoteCommandState(string remoteCommandStateInfo, LogOwners logOwners, SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            return true;
        }

        /// <summary>
        /// We Doesn't required to provide support of System State Logger for consumer.
        /// </summary>
        /// <param name="installationState"></param>
        /// <param name="logOwners"></param>
        /// <param name="logLevel"></param>
        /// <returns></returns>
        public bool LogInstallerState(string installationState, LogOwners logOwners, SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            return true;
        }
    }
}
