namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Auto case setting of a policy.
/// </summary>
public enum EAutoCaseType
{
    NONE,
    ANALYTIC
}
