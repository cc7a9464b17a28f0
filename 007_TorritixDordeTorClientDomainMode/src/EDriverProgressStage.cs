namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum values driver progress stage.
/// </summary>
public enum EDriverProgressStage
{
    /// <summary>
    /// Values follow declaration order from 0 to 8, so inserting or reordering a stage changes
    /// every later number.
    /// </summary>
    NotStarted,
    CheckingUpdatingComponents,
    Scanning,
    CheckingForUpdates,
    Downloading,
    ExtractingAdrCab,
    ValidatingAdrCab,
    CreatingSystemRestore,
    Applying
}
