using System.Threading.Tasks;
using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.AgentContracts
{
    /// <summary>
    /// The agent's warranty plug-in, as add-on scripts reach it (implemented by the plug-in; handed
    /// in by the agent).
    /// </summary>
    public interface IWarranty
    {
        /// <summary>
        /// The warranty when it expires within 90 days; null when it has expired.
        /// </summary>
        Task<WarrantyDetails> GetWarrantyDetailsBeforeExpiryAsync();
    }
}
