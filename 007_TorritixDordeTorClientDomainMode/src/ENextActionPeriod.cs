namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Indicates when to perform the next action: Immediate (automatically), User Input Expire (user acceptance required), or Schedule
/// </summary>
public enum ENextActionPeriod
{
    /// <summary>
    /// Immediate is 0 and is the default.
    /// </summary>
    Immediate,
    UserInput,
    Scheduled
}
