namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum representation of keys in error details tag in driver messages payloads.
/// </summary>
public enum EErrorDetails
{
    /// <summary>
    /// Members name keys inside the error details tag of driver payloads.
    /// </summary>
    ErrorCategory,
    ApplicationsList
}
