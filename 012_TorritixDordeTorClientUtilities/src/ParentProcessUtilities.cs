using System;
using System.Runtime.InteropServices;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// The PROCESS_BASIC_INFORMATION that ntdll's NtQueryInformationProcess fills (class 0); it
    /// carries the parent's process id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ParentProcessUtilities
    {
        public IntPtr ExitStatus;
        public IntPtr PebBaseAddress;
        public IntPtr AffinityMask;
        public IntPtr BasePriority;
        public IntPtr UniqueProcessId;
        public IntPtr InheritedFromUniqueProcessId;
    }
}
