namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Kind of script a custom add-on ships.
/// </summary>
public enum AddonFileType
{
    None,
    Csx,
    Powershell
}
