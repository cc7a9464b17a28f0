using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.ServiceRegistry.ExtenalAgentModel
{
    /// <summary>
    /// Represents a class for External Agents Information model
    /// </summary>
    [System.Serializable]
    public class ExternalAgentInfo
    {
        /// <summary>
        /// List of Supported External Agents for SA
        /// </summary>
        public List<ExternalAgent> SacAgents { get; set; } = new List<ExternalAgent>();

        /// <summary>
        /// List of Supported External Agents for CRM
        /// </summary>
        public List<ExternalAgent> CRMAgents { get; set; } = new List<ExternalAgent>();
    }

    /// <summary>
    /// Represents a class for an External Agent
    /// </summary>
    [Serializable]
    public class ExternalAgent
    {
        /// <summary>
        /// ID to uniquely identify each External Agent
        /// </summary>
        public ExternalAgentType AgentId { get; set; }

        /// <summary>
        /// Name of the External Agent
        /// </summary>
        public string AgentName { get; set; }

        /// <summary>
        /// Guid of the External Agent
        /// </summary>
        public string AgentGuid { get; set; }

        /// <summary>
        /// Flag to decide whether agent is external
        /// </summary>
        public bool IsExternalAgent { get; set; }

        /// <summary>
        /// List of plugins to be added / happen with this external agent
        /// </summary>
        public List<string> Plugins { get; set; } = new List<string>();
    }
}
