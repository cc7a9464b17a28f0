namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Indicates supported settings that can be open.
/// </summary>
public enum EOpenSettings
{
    /// <summary>
    /// None is 0 and is the default.
    /// </summary>
    None,
    WindowsUpdate,
    SetupEmail,
    SetupPrinter,
    DesktopBackground,
    StoreSettings,
    InternetOptions
}
