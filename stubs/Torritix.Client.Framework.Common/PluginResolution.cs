// Stands in for Torritix.Client.Framework.Common.PluginResolution: where the plug-in manager looks.
namespace Torritix.Client.Framework.Common
{
    public enum PluginResolution
    {
        /// <summary>Only the plug-ins loaded in this process.</summary>
        CurrentProcess,
        /// <summary>This process's plug-ins and those of every running sub-agent.</summary>
        AllAgents
    }
}
