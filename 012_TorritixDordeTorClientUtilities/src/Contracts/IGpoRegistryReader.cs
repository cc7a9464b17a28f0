using Torritix.DordeTor.Client.DomainModel.Deployment;

namespace Torritix.DordeTor.Client.Utilities.Contracts
{
    /// <summary>
    /// Reads the deployment settings that group policy pushes.
    /// </summary>
    public interface IGpoRegistryReader
    {
        MstDeploymentSettings ReadDeploymentSettingsFromRegistry(string registryKey = @"SOFTWARE\\Policies\\Torritix\\DordeTorAgent\\Deployment");
    }
}
