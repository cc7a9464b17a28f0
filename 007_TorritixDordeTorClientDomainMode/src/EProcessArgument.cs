namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Process arguments for the SARE.exe.
/// </summary>
public enum EProcessArgument
{
    /// <summary>
    /// Names are lower-case, so ToString yields them exactly as written; renaming one changes that
    /// text.
    /// </summary>
    silent,
    silentwithui,
    noargument,
    autoupdate,
    showui,
    esupport,
    restartservice
}
