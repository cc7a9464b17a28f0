// Stands in for the agent framework's plug-in conditions (Torritix.Client.Framework.Common.PluginConditions):
// the state a plug-in reports, of which this code tests only for "running".
using System.Threading.Tasks;

namespace Torritix.Client.Framework.Common.PluginConditions
{
    /// <summary>A state a plug-in reports itself in.</summary>
    public class PluginCondition
    {
    }

    /// <summary>The plug-in is up and serves calls.</summary>
    public class PluginRunningCondition : PluginCondition
    {
    }

    /// <summary>A plug-in that reports its condition.</summary>
    public interface IFrameworkPluginConditionNotification
    {
        Task<PluginCondition> CurrentConditionAsync();
    }
}
