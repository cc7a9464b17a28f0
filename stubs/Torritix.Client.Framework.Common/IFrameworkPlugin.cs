// Stands in for IFrameworkPlugin, what every plug-in the agent host loads is; this code names it only
// as a base interface. Its callers (013's plug-in contracts, 005) find it through
// `using Torritix.Client.Framework.Common`, so it stands in that namespace.
namespace Torritix.Client.Framework.Common
{
    public interface IFrameworkPlugin
    {
    }
}
