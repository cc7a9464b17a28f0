/*
 * Event ids passed to TraceEvent. NoException is 0 and the rest count up from 1 in declared order,
 * so Exception is 1 and InvalidProcessIdException is 9. Inserting a member shifts the ids of those
 * after it.
 */
namespace Torritix.RPC.Transport.Helpers
{
    public enum TraceSourceErrorEventId
    {
        NoException = 0,
        Exception ,
        ArgumentOutOfRangeException ,
        ArgumentException ,
        OperationCanceledException ,
        IOException ,
        InvalidProgramException ,
        ArgumentNullException ,
        TaskCanceledException ,
        InvalidProcessIdException 
    }
}
