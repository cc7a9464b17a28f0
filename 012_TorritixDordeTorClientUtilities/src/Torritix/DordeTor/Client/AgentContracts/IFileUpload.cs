using System.Collections.Generic;
using System.Threading.Tasks;
using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.AgentContracts
{
    /// <summary>
    /// The agent's upload plug-in, as add-on scripts reach it (implemented by the plug-in; handed
    /// in by the agent).
    /// </summary>
    public interface IFileUpload
    {
        Task<FusDetails> UploadDebugLogsAsync(List<DebugLogsRequest> debugLogsRequests);

        Task<ClientInfoServiceDetails> UploadAddOnInfoAsync(List<AddOnDetails> addOnDetails, EClientInfoUploadReason uploadReason);

        Task<bool> UploadOobeCollectionsAsync();
    }
}
