namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Browser Pages.
/// </summary>
public enum EPage
{
    /// <summary>
    /// This is the first page. At this point, a scan can be started.
    /// </summary>
    Home,

    /// <summary>
    /// An issue has been found and the issue page is shown.
    /// </summary>
    Issue,

    /// <summary>
    /// No issue has been found and summary page is shown.
    /// </summary>
    Summary,

    /// <summary>
    /// DDv7 reference only
    /// Troubleshooter list for mobile LOB
    /// </summary>
    TroubleShoot,

    /// <summary>
    /// Status
    /// Manual case
    /// </summary>
    ManualCase,

    /// <summary>
    /// When the response is active UI.
    /// </summary>
    ActivateUI,

    /// <summary>
    /// DDv7 reference only
    /// </summary>
    scanerroroccurred
}
