/*
 * Contract for event data carrying a settable message string, implemented by MessageEventArgs.
 */
namespace Torritix.DordeTor.Client.PipeCommunication
{
    public interface IMessageEventArgs
    {
        string Message { get; set; }
    }
}
