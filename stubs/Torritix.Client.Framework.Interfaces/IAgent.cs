// Stands in for Torritix.Client.Framework.Interfaces.IAgent, the agent host that loads the plug-ins;
// the members this code calls (others, such as the plug-in manager, are added where their callers are).
namespace Torritix.Client.Framework.Interfaces
{
    public interface IAgent
    {
        /// <summary>Tells the host that a plug-in's state has changed.</summary>
        void NotifyPluginStateChanged();
    }
}
