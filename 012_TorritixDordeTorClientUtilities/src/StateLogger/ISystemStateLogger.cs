using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.Utilities.StateLogger
{
    /// <summary>
    /// Records the agent's registration, remote-command and installer states.
    /// </summary>
    public interface ISystemStateLogger
    {
        bool LogRegistryState(string registryStateInfo, LogOwners logOwners, SystemStateLogLevel logLevel = SystemStateLogLevel.Information);

        bool LogRemoteCommandState(string remoteCommandStateInfo, LogOwners logOwners, SystemStateLogLevel logLevel = SystemStateLogLevel.Information);

        bool LogInstallerState(string installationState, LogOwners logOwners, SystemStateLogLevel logLevel = SystemStateLogLevel.Information);
    }
}
