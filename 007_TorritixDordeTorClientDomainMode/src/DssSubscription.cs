namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represents the DSS subscription information
    /// </summary>
    public class DssSubscription : ExclusiveEntitlementDetails
    {

    }
}
