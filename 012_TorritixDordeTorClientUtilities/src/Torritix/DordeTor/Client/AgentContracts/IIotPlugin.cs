using System.Threading.Tasks;

namespace Torritix.DordeTor.Client.AgentContracts
{
    /// <summary>
    /// The agent's IoT (remote command) plug-in, as add-on scripts reach it (implemented by the
    /// plug-in; handed in by the agent).
    /// </summary>
    public interface IIotPlugin
    {
        Task<string> GetIotScanNameAsync();
    }
}
