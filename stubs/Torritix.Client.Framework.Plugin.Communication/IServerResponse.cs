// Stands in for Torritix.Client.Framework.Plugin.Communication.Interfaces.IServerResponse, the
// framework's answer from a server call; this code only passes it on.
namespace Torritix.Client.Framework.Plugin.Communication.Interfaces
{
    public interface IServerResponse
    {
    }
}
