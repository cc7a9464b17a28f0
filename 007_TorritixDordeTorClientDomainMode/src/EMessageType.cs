namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Message types received by the client.
/// </summary>
public enum EMessageType
{
    /// <summary>
    /// Ack is 0 and is the default; Unknown is the last member.
    /// </summary>
    Ack,
    Completed,
    InProgress,
    New,
    Terminate,
    Unknown
}
