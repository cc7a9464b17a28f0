/*
 * Declares the kernel32 calls that ProcessHelper uses to read the process id at either end of a
 * named pipe and the full image path of a process. Each import sets the last error so callers can
 * read Marshal.GetLastWin32Error.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Torritix.RPC.Transport.Extensions
{
    internal static class SafeNativeMethods
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetNamedPipeClientProcessId(IntPtr ptrPipe, out uint dwClientProcessId);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetNamedPipeServerProcessId(IntPtr ptrPipe, out uint dwServerProcessId);
        
        /// <summary>
        /// lpdwSize is in/out and counted in characters; lpExeName receives the path.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool QueryFullProcessImageName([In] IntPtr hProcess, [In] int dwFlags, [Out] StringBuilder lpExeName, ref int lpdwSize);
    }
}
