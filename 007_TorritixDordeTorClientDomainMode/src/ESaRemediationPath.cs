namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for log path
/// </summary>
public enum ESaRemediationPath
{
    /// <summary>
    /// PluginLog is 0 and is the default.
    /// </summary>
    PluginLog,
    DeployerLog,
    SosInstallerToolLog,
}
