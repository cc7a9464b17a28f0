namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Stages in Migration.
/// </summary>
public enum EMigrationStage
{
    /// <summary>
    /// Init is 0 and is the default stage.
    /// </summary>
    Init,
    Precheck,
    Pairing
}
