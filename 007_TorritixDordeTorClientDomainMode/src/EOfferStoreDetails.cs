namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Names of Torritix store recommendations.
/// </summary>
public enum EOfferStoreDetails
{
    /// <summary>
    /// Indicates the Torritix Software Support recommendation.
    /// </summary>
    TorritixSoftwareSupport,

    /// <summary>
    /// Indicates the Torritix Privacy Protection recommendation.
    /// </summary>
    TorritixPrivacyProtection,

    /// <summary>
    /// Indicates the Torritix Premium Service recommendation.
    /// </summary>
    TorritixPremiumService
}
