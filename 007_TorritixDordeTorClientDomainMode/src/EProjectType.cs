namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Project Type.
/// </summary>
public enum EProjectType
{
    /// <summary>
    /// Consumer is 0 and is the default.
    /// </summary>
    Consumer,
    Commercial,

    /// <summary>
    /// ProManage project.
    /// </summary>
    ProManage
}
