using System.Threading.Tasks;
using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.AgentContracts
{
    /// <summary>
    /// The agent's UI plug-in, as add-on scripts reach it (implemented by the plug-in; handed in by
    /// the agent).
    /// </summary>
    public interface IUIPlugin
    {
        Task<HistorySummary> Get90DayHistorySummaryAsync();

        Task InitiateOsRecoverySetupStatusAsync();
    }
}
