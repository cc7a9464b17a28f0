namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum with different values driver type.
/// </summary>
public enum EDriverType
{
    /// <summary>
    /// CatalogListDriver is 0 and is the default type.
    /// </summary>
    CatalogListDriver,
    AutoUpgrade
}
