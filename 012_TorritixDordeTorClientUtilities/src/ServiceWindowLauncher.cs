using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.Utilities.Contracts;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Starts processes for the agent. A Windows service (session 0) starts them in the session of
    /// the user logged on to the console, with that user's token (its elevated linked token when
    /// elevation is asked for) and environment. Elsewhere, and when the identity is not to be
    /// converted (runAs "System"), the process runs as the caller.
    /// </summary>
    public class ServiceWindowLauncher : IServiceWindowLauncher
    {
        private const string RunAsElevated = "runas";
        private const string RunAsSystem = "System";

        private const int ServicesSessionId = 0;
        private const uint NoConsoleSession = 0xFFFFFFFF;
        private const uint MaximumAllowed = 0x02000000;
        private const int SecurityImpersonation = 2;
        private const int TokenPrimary = 1;
        private const uint StartfUseShowWindow = 0x1;
        private const uint StartfUseStdHandles = 0x100;
        private const short SwHide = 0;
        private const short SwShow = 5;
        private const uint CreateNewConsole = 0x10;
        private const uint CreateUnicodeEnvironment = 0x400;
        private const uint CreateNoWindow = 0x08000000;
        private const uint Infinite = 0xFFFFFFFF;

        private readonly ILogger _logger = LogManager.GetLogger(typeof(ServiceWindowLauncher));
        private readonly IDllImports _dllImports;

        public ServiceWindowLauncher(IDllImports dllImports)
        {
            _dllImports = dllImports;
        }

        public bool LaunchProcessAndReadStdOutput(ILaunchProcessArguments launchArguments, string workingDirectory = "")
        {
            return Launch(launchArguments, workingDirectory, launchArguments.WaitForExit, null);
        }

        public int StartProcess(string fileName, string arguments, bool waitForExit, string runAs = null, string workingDirectory = null)
        {
            var launchArguments = new LaunchProcessArguments
            {
                ExePath = fileName,
                Arguments = arguments,
                WaitForExit = waitForExit,
                IsElevationRequired = string.Equals(runAs, RunAsElevated, StringComparison.OrdinalIgnoreCase),
                CanSkipIdentityConversion = string.Equals(runAs, RunAsSystem, StringComparison.OrdinalIgnoreCase)
            };

            if (!Launch(launchArguments, workingDirectory, false, launchArguments.IsElevationRequired ? RunAsElevated : null))
            {
                return -1;
            }

            return waitForExit ? Convert.ToInt32(launchArguments.ExitCode) : 0;
        }

        private bool Launch(ILaunchProcessArguments launchArguments, string workingDirectory, bool readOutput, string verb)
        {
            _logger.Info($"Launching {launchArguments.ExePath} | wait : {launchArguments.WaitForExit}");
            bool isService = OperatingSystem.IsWindows() && Process.GetCurrentProcess().SessionId == ServicesSessionId;
            return isService && !launchArguments.CanSkipIdentityConversion
                ? LaunchInUserSession(launchArguments, workingDirectory, readOutput)
                : LaunchAsCaller(launchArguments, workingDirectory, readOutput, verb);
        }

        private bool LaunchAsCaller(ILaunchProcessArguments launchArguments, string workingDirectory, bool readOutput, string verb)
        {
            var startInfo = new ProcessStartInfo(launchArguments.ExePath, launchArguments.Arguments ?? string.Empty)
            {
                CreateNoWindow = launchArguments.NoWindow,
                WorkingDirectory = workingDirectory ?? string.Empty,
                RedirectStandardOutput = readOutput,
                RedirectStandardError = readOutput
            };
            if (verb != null && OperatingSystem.IsWindows())
            {
                startInfo.UseShellExecute = true;
                startInfo.Verb = verb;
            }

            try
            {
                using Process process = Process.Start(startInfo);
                Task<string> error = readOutput ? process.StandardError.ReadToEndAsync() : null;
                if (readOutput)
                {
                    launchArguments.Output = process.StandardOutput.ReadToEnd();
                }

                if (launchArguments.WaitForExit)
                {
                    process.WaitForExit();
                    launchArguments.ExitCode = process.ExitCode.ToString();
                }

                if (readOutput)
                {
                    launchArguments.Error = error.Result;
                }

                return true;
            }
            catch (Exception ex)
            {
                launchArguments.ErrorCode = (ex as Win32Exception)?.NativeErrorCode ?? -1;
                _logger.Error($"Unable to launch {launchArguments.ExePath} : {ex.Message}");
                return false;
            }
        }

        private bool LaunchInUserSession(ILaunchProcessArguments launchArguments, string workingDirectory, bool readOutput)
        {
            IntPtr userToken = IntPtr.Zero, linkedToken = IntPtr.Zero, primaryToken = IntPtr.Zero, environment = IntPtr.Zero;
            var processInformation = new UtilityEnum.PROCESS_INFORMATION();
            AnonymousPipeServerStream outputPipe = null, errorPipe = null;
            try
            {
                uint sessionId = _dllImports.WTSGetActiveConsoleSessionId();
                if (sessionId == NoConsoleSession || !_dllImports.WTSQueryUserToken(sessionId, out userToken))
                {
                    return Fail(launchArguments, "no user is logged on to the console");
                }

                // An administrator's session token is the filtered one; its linked token is the
                // elevated one. A user without one runs with the session token.
                IntPtr sourceToken = userToken;
                if (launchArguments.IsElevationRequired
                    && _dllImports.GetTokenInformation(userToken, UtilityEnum.TokenInformationClass.TokenLinkedToken, out linkedToken, IntPtr.Size, out _))
                {
                    sourceToken = linkedToken;
                }

                if (!_dllImports.DuplicateTokenEx(sourceToken, MaximumAllowed, IntPtr.Zero, SecurityImpersonation, TokenPrimary, out primaryToken))
                {
                    return Fail(launchArguments, "the user's token could not be duplicated");
                }

                if (!_dllImports.CreateEnvironmentBlock(out environment, primaryToken, false))
                {
                    return Fail(launchArguments, "the user's environment could not be made");
                }

                var startupInfo = new UtilityEnum.STARTUPINFO
                {
                    cb = Marshal.SizeOf<UtilityEnum.STARTUPINFO>(),
                    lpDesktop = @"winsta0\default",
                    dwFlags = StartfUseShowWindow,
                    wShowWindow = launchArguments.NoWindow ? SwHide : SwShow
                };
                if (readOutput)
                {
                    outputPipe = new AnonymousPipeServerStream(PipeDirection.In, HandleInheritability.Inheritable);
                    errorPipe = new AnonymousPipeServerStream(PipeDirection.In, HandleInheritability.Inheritable);
                    startupInfo.dwFlags |= StartfUseStdHandles;
                    startupInfo.hStdOutput = outputPipe.ClientSafePipeHandle.DangerousGetHandle();
                    startupInfo.hStdError = errorPipe.ClientSafePipeHandle.DangerousGetHandle();
                }

                uint creationFlags = CreateUnicodeEnvironment | (launchArguments.NoWindow ? CreateNoWindow : CreateNewConsole);
                string commandLine = $"\"{launchArguments.ExePath}\" {launchArguments.Arguments}";
                if (!_dllImports.CreateProcessAsUser(primaryToken, null, commandLine, IntPtr.Zero, IntPtr.Zero, readOutput, creationFlags, environment,
                    string.IsNullOrEmpty(workingDirectory) ? null : workingDirectory, ref startupInfo, out processInformation))
                {
                    return Fail(launchArguments, "the process could not be created");
                }

                Task<string> output = null, error = null;
                if (readOutput)
                {
                    // The child holds the write ends now; the pipes end when it exits.
                    outputPipe.DisposeLocalCopyOfClientHandle();
                    errorPipe.DisposeLocalCopyOfClientHandle();
                    output = new StreamReader(outputPipe).ReadToEndAsync();
                    error = new StreamReader(errorPipe).ReadToEndAsync();
                }

                if (launchArguments.WaitForExit)
                {
                    _dllImports.WaitForSingleObject(processInformation.hProcess, Infinite);
                    _dllImports.GetExitCodeProcess(processInformation.hProcess, out uint exitCode);
                    launchArguments.ExitCode = unchecked((int)exitCode).ToString();
                }

                if (readOutput)
                {
                    launchArguments.Output = output.Result;
                    launchArguments.Error = error.Result;
                }

                return true;
            }
            finally
            {
                foreach (IntPtr handle in new[] { processInformation.hThread, processInformation.hProcess, primaryToken, linkedToken, userToken })
                {
                    if (handle != IntPtr.Zero)
                    {
                        _dllImports.CloseHandle(handle);
                    }
                }

                if (environment != IntPtr.Zero)
                {
                    _dllImports.DestroyEnvironmentBlock(environment);
                }

                outputPipe?.Dispose();
                errorPipe?.Dispose();
            }
        }

        private bool Fail(ILaunchProcessArguments launchArguments, string reason)
        {
            launchArguments.ErrorCode = Marshal.GetLastWin32Error();
            _logger.Error($"Unable to launch {launchArguments.ExePath} in the user's session: {reason} (error {launchArguments.ErrorCode})");
            return false;
        }
    }
}
