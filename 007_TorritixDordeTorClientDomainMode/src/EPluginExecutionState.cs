namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Plugin execution state.
/// </summary>
public enum EPluginExecutionState
{
    /// <summary>
    /// Disabled is 0, so an unset state reads as Disabled.
    /// </summary>
    Disabled,
    Stopped,
    Starting,
    Running,
    Stopping,
    Active
}
