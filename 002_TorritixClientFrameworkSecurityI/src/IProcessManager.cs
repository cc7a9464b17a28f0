using System.Diagnostics;
using System.Security.Principal;

namespace Torritix.Client.Framework.Security.Interfaces
{
    /// <summary>
    /// Integrity level and identity of local processes; "elevated" means the process runs at one
    /// of the default valid integrity levels.
    /// </summary>
    public interface IProcessManager
    {
        bool IsCurrentProcessElevated();
        bool IsProcessElevated(Process process);
        bool IsProcessIntegrityValid(Process process, ValidIntegrityLevelOption validIntegrityLevelOptions);
        IntegrityLevel GetProcessIntegrityLevel(Process process);
        WindowsIdentity GetWindowsIdentityFromProcessId(int? processId);
    }
}
