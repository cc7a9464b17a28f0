using System;
using System.Collections.Generic;
using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.ServiceRegistry.AgentModel
{
    /// <summary>
    /// This is a data model of SA service(SacAgent)
    /// SacAgent has agent name, agent path & list of plugins
    /// </summary>
    [Serializable]
    public class SacAgent
    {
        /// <summary>
        /// Agent Name
        /// </summary>
        public AgentType AgentName { get; set; }

        /// <summary>
        /// Agentpath
        /// </summary>
        public string AgentPath { get; set; }

        /// <summary>
        /// Plugin List
        /// </summary>
        public List<EServiceType> Plugins { get; set; } = new List<EServiceType>();
    }

    /// <summary>
    /// Holds every agent as one list so the whole set can be saved and loaded together.
    /// </summary>
    [Serializable]
    public class SacAgentsInfo
    {
        /// <summary>
        /// Starts as an empty list, so a new SacAgentsInfo never holds a null SacAgents and callers
        /// can add agents at once.
        /// </summary>
        public List<SacAgent> SacAgents { get; set; } = new List<SacAgent>();
    }

    [Serializable]
    public enum AgentType
    {
        /// <summary>
        /// None is the first member, so it has the value 0 and is the default for an unset
        /// AgentName.
        /// </summary>
        None,
        ServiceAgent,
        HardwareDiagnosticsAgent,
        SoftwareDiagnosticsAgent,
        DataMigrationAgent,
        TechnicianToolkitAgent,
        OsRecoveryAgent
    }
}
