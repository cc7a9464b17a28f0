using System;

namespace Torritix.DordeTor.Client.Utilities.Contracts
{
    /// <summary>
    /// The Win32 calls ServiceWindowLauncher makes to start a process in the logged-on user's
    /// session (DllImports makes them). Each sets the last Win32 error on failure.
    /// </summary>
    public interface IDllImports
    {
        uint WTSGetActiveConsoleSessionId();

        bool WTSQueryUserToken(uint sessionId, out IntPtr token);

        bool GetTokenInformation(IntPtr tokenHandle, UtilityEnum.TokenInformationClass tokenInformationClass, out IntPtr tokenInformation, int tokenInformationLength, out int returnLength);

        bool DuplicateTokenEx(IntPtr existingToken, uint desiredAccess, IntPtr tokenAttributes, int impersonationLevel, int tokenType, out IntPtr newToken);

        bool CreateEnvironmentBlock(out IntPtr environment, IntPtr token, bool inherit);

        bool DestroyEnvironmentBlock(IntPtr environment);

        bool CreateProcessAsUser(IntPtr token, string applicationName, string commandLine, IntPtr processAttributes, IntPtr threadAttributes,
            bool inheritHandles, uint creationFlags, IntPtr environment, string currentDirectory,
            ref UtilityEnum.STARTUPINFO startupInfo, out UtilityEnum.PROCESS_INFORMATION processInformation);

        uint WaitForSingleObject(IntPtr handle, uint milliseconds);

        bool GetExitCodeProcess(IntPtr process, out uint exitCode);

        bool CloseHandle(IntPtr handle);
    }
}
