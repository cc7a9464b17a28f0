namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum define recommendation status name, value should match trust score recommendation
/// </summary>
public enum ERecommendationStatus
{
    /// <summary>
    /// Default store recommendation value, no action should be taken
    /// </summary>
    None,

    /// <summary>
    /// Trust score no action
    /// </summary>
    NO,

    /// <summary>
    /// Display preconfigured options to the user
    /// </summary>
    DP,

    /// <summary>
    /// Fetch recommended online page URL from eStore and display the page to the user
    /// </summary>
    CA,

    /// <summary>
    /// Alert states read by the add-on checks: 2 is an open case, 3 updates available.
    /// </summary>
    OpenCase = 2,
    UpdatesAvailable = 3
}
