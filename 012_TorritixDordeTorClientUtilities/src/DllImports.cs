using System;
using System.Runtime.InteropServices;
using Torritix.DordeTor.Client.Utilities.Contracts;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// The Win32 functions behind IDllImports (Windows only).
    /// </summary>
    public class DllImports : IDllImports
    {
        public uint WTSGetActiveConsoleSessionId() => Native.WTSGetActiveConsoleSessionId();

        public bool WTSQueryUserToken(uint sessionId, out IntPtr token) => Native.WTSQueryUserToken(sessionId, out token);

        public bool GetTokenInformation(IntPtr tokenHandle, UtilityEnum.TokenInformationClass tokenInformationClass, out IntPtr tokenInformation, int tokenInformationLength, out int returnLength)
            => Native.GetTokenInformation(tokenHandle, tokenInformationClass, out tokenInformation, tokenInformationLength, out returnLength);

        public bool DuplicateTokenEx(IntPtr existingToken, uint desiredAccess, IntPtr tokenAttributes, int impersonationLevel, int tokenType, out IntPtr newToken)
            => Native.DuplicateTokenEx(existingToken, desiredAccess, tokenAttributes, impersonationLevel, tokenType, out newToken);

        public bool CreateEnvironmentBlock(out IntPtr environment, IntPtr token, bool inherit) => Native.CreateEnvironmentBlock(out environment, token, inherit);

        public bool DestroyEnvironmentBlock(IntPtr environment) => Native.DestroyEnvironmentBlock(environment);

        public bool CreateProcessAsUser(IntPtr token, string applicationName, string commandLine, IntPtr processAttributes, IntPtr threadAttributes,
            bool inheritHandles, uint creationFlags, IntPtr environment, string currentDirectory,
            ref UtilityEnum.STARTUPINFO startupInfo, out UtilityEnum.PROCESS_INFORMATION processInformation)
            => Native.CreateProcessAsUser(token, applicationName, commandLine, processAttributes, threadAttributes, inheritHandles, creationFlags,
                environment, currentDirectory, ref startupInfo, out processInformation);

        public uint WaitForSingleObject(IntPtr handle, uint milliseconds) => Native.WaitForSingleObject(handle, milliseconds);

        public bool GetExitCodeProcess(IntPtr process, out uint exitCode) => Native.GetExitCodeProcess(process, out exitCode);

        public bool CloseHandle(IntPtr handle) => Native.CloseHandle(handle);

        private static class Native
        {
            [DllImport("kernel32.dll")]
            internal static extern uint WTSGetActiveConsoleSessionId();

            [DllImport("wtsapi32.dll", SetLastError = true)]
            internal static extern bool WTSQueryUserToken(uint sessionId, out IntPtr token);

            [DllImport("advapi32.dll", SetLastError = true)]
            internal static extern bool GetTokenInformation(IntPtr tokenHandle, UtilityEnum.TokenInformationClass tokenInformationClass, out IntPtr tokenInformation, int tokenInformationLength, out int returnLength);

            [DllImport("advapi32.dll", SetLastError = true)]
            internal static extern bool DuplicateTokenEx(IntPtr existingToken, uint desiredAccess, IntPtr tokenAttributes, int impersonationLevel, int tokenType, out IntPtr newToken);

            [DllImport("userenv.dll", SetLastError = true)]
            internal static extern bool CreateEnvironmentBlock(out IntPtr environment, IntPtr token, bool inherit);

            [DllImport("userenv.dll", SetLastError = true)]
            internal static extern bool DestroyEnvironmentBlock(IntPtr environment);

            // ANSI, as the strings of UtilityEnum.STARTUPINFO are marshaled.
            [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Ansi)]
            internal static extern bool CreateProcessAsUser(IntPtr token, string applicationName, string commandLine, IntPtr processAttributes, IntPtr threadAttributes,
                bool inheritHandles, uint creationFlags, IntPtr environment, string currentDirectory,
                ref UtilityEnum.STARTUPINFO startupInfo, out UtilityEnum.PROCESS_INFORMATION processInformation);

            [DllImport("kernel32.dll", SetLastError = true)]
            internal static extern uint WaitForSingleObject(IntPtr handle, uint milliseconds);

            [DllImport("kernel32.dll", SetLastError = true)]
            internal static extern bool GetExitCodeProcess(IntPtr process, out uint exitCode);

            [DllImport("kernel32.dll", SetLastError = true)]
            internal static extern bool CloseHandle(IntPtr handle);
        }
    }
}
