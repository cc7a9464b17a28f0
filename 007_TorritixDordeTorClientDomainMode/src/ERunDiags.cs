/*
 * Keys for run-diagnostics messages, valued from 0, from ParentPID through ScanName.
 */
namespace Torritix.DordeTor.Client.DomainModel;

public enum ERunDiags
{
    ParentPID,
    ParentWindowHandle,
    Script,
    DeviceID,
    Message,
    Type,
    ScanName
}
