using System;

namespace Torritix.DordeTor.Client.ServiceRegistry.ExtenalAgentModel
{
    /// <summary>
    /// Represents External Agent Types supported
    /// </summary>
    [Serializable]
    public enum ExternalAgentType
    {
        /// <summary>
        /// This informs that there is no valid External Agents or Sac Agents available
        /// </summary>
        None = 0,
        /// <summary>
        /// Supports the Sac External Services
        /// </summary>
        DordeTorSubAgentService = 1,
        /// <summary>
        /// Represents Hardware Diag Agent
        /// </summary>
        HardwareDiagnosticsAgent = 2,
        /// <summary>
        /// Represents the Software Diag agent
        /// </summary>
        SoftwareDiagnosticsService = 3,
        /// <summary>
        /// Represents Data Migration Agent
        /// </summary>
        DataMigrationAgent = 4,
        /// <summary>
        /// Represents the TTK agent.
        /// </summary>
        TechnicianToolkitAgent = 5,
        /// <summary>
        /// Represents the DordeTor Os recovery agent.
        /// </summary>
        OsRecoveryAgent = 6,

        /// <summary>
        /// BDBAgent
        /// </summary>
        BDBAgent = 7,

        /// <summary>
        /// DataSanitizationAgent
        /// </summary>
        DataSanitizationAgent = 8,

        /// <summary>
        /// DeviceManager Agent 
        /// </summary>
        DeviceManagerAgent = 9,

        /// <summary>
        /// Represents the Crm Service Agent.
        /// </summary>
        CRMServiceSubAgent = 18,
    }
}
