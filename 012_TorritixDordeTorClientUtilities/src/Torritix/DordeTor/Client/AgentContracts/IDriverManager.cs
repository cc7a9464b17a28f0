using System.Threading.Tasks;
using Torritix.DordeTor.Client.DomainModel.DriverUpdate;

namespace Torritix.DordeTor.Client.AgentContracts
{
    /// <summary>
    /// The agent's driver update plug-in, as add-on scripts reach it (implemented by the plug-in;
    /// handed in by the agent).
    /// </summary>
    public interface IDriverManager
    {
        Task<bool> ResultCodeExistsInDriverInstallInfoAsync(DriverUpdateProgressResponse driverUpdateProgressResponse, string resultCode);
    }
}
