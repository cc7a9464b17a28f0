/*
 * Finds the integrity level of a Windows process and decides whether that level is allowed by a
 * set of flags; it can also build a WindowsIdentity from another process's token.
 * IsCurrentProcessElevated and IsProcessElevated both call IsProcessIntegrityValid with the
 * default flags. That method validates the flags, calls GetProcessIntegrityLevel, and maps the
 * level it gets back to its one matching flag. All native calls go through the INativeInterop
 * chosen at construction. Each method releases the handles and memory it acquires in finally
 * blocks, whether it returns or throws.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Principal;
using Torritix.Client.Framework.Security.Interfaces;


#pragma warning disable CA1418 // Valid platforms differ from valid platforms of type

namespace Torritix.Client.Framework.Security
{
    public sealed class ProcessSecurityHelper : IProcessManager
    {
        /// <summary>
        /// Access right for OpenProcessToken that allows only querying the token, which is all that
        /// reading the integrity label needs.
        /// </summary>
        private const uint TOKEN_QUERY = 0x0008;

        /// <summary>
        /// Set once in the constructor and never null afterwards; every token, SID and handle
        /// operation in this class goes through it.
        /// </summary>
        private readonly INativeInterop _nativeInterop;

        /// <summary>
        /// Valid integrity level check options bit flags
        /// </summary>
        private const ValidIntegrityLevelOption _validIntegrityLevelOptions =
            ValidIntegrityLevelOption.IncludeUntrusted
            | ValidIntegrityLevelOption.IncludeLow
            | ValidIntegrityLevelOption.IncludeHigh
            | ValidIntegrityLevelOption.IncludeIntegrityLevelProtected
            | ValidIntegrityLevelOption.IncludeIntegrityLevelSecureProcess
            | ValidIntegrityLevelOption.IncludeIntegrityLevelSecureProcessLegacy
            | ValidIntegrityLevelOption.IncludeMedium
            | ValidIntegrityLevelOption.IncludeMediumPlus
            | ValidIntegrityLevelOption.IncludeSystemIntegrity;

        /// <summary>
        /// Default safe valid integrity level check options bit flags
        /// </summary>
        public const ValidIntegrityLevelOption DefaultValidIntegrityLevelOptions =
            ValidIntegrityLevelOption.IncludeIntegrityLevelSecureProcess
            | ValidIntegrityLevelOption.IncludeHigh
            | ValidIntegrityLevelOption.IncludeIntegrityLevelProtected
            | ValidIntegrityLevelOption.IncludeSystemIntegrity;

        /// <summary>
        /// Passing null uses the real native wrapper; callers such as tests can inject their own
        /// INativeInterop instead.
        /// </summary>
        public ProcessSecurityHelper(INativeInterop? nativeInterop = null) 
        {
            nativeInterop ??= new NativeInteropWrapper();
            _nativeInterop = nativeInterop;
        }

        /// <summary>
        /// Return true if the consuming process' (i.e. current process) integrity level meets or exceeds the default
        /// integrity level requirements, false otherwise.
        /// </summary>
        public bool IsCurrentProcessElevated()
        {
            return IsProcessElevated(Process.GetCurrentProcess());
        }

        /// <summary>
        /// Return true if the provided process' integrity level meets or exceeds the default integrity level
        /// requirements, false otherwise.
        /// </summary>
        public bool IsProcessElevated(Process process)
        {
            // The default flags accept High, System, Protected and SecureProcess levels, so
            // Untrusted, Low, Medium, MediumPlus and SecureProcessLegacy processes report false
            // here.
            return IsProcessIntegrityValid(process, DefaultValidIntegrityLevelOptions);
        }

        /// <summary>
        /// Return true if the provided process' integrity level meets or exceeds the provided
        /// <see cref="ValidIntegrityLevelOption"/>s, false otherwise.
        /// </summary>
        /// <param name="process">Process owned executable</param>
        /// <param name="validIntegrityLevelOptions">flag containing valid integrity levels</param>
        /// <seealso cref="GetProcessIntegrityLevel(Process)"/>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="ArgumentException"/>
        /// <exception cref="InvalidOperationException"/>
        /// <exception cref="Win32Exception"/>
        public bool IsProcessIntegrityValid(Process process, ValidIntegrityLevelOption validIntegrityLevelOptions)
        {
            if (process == null)
            {
                throw new ArgumentNullException(nameof(process));
            }

            // The complement of the nine known flags masks every undefined bit, so any unknown bit
            // in the caller's value rejects the call before any native work is done.
            ValidIntegrityLevelOption invalidValidIntegrityLevelOptions = ~_validIntegrityLevelOptions;

            if ((validIntegrityLevelOptions & invalidValidIntegrityLevelOptions) != 0)
            {
                throw new ArgumentException("At least one invalid ValidIntegrityLevelOption flag value detected.", nameof(validIntegrityLevelOptions));
            }

            IntegrityLevel integrityLevel = GetProcessIntegrityLevel(process);

            // Each defined level is checked against exactly one flag; for example, a Medium
            // process passes only when IncludeMedium is set, even if IncludeHigh is also present.
            switch (integrityLevel)
            {
                case IntegrityLevel.Untrusted:
                    return validIntegrityLevelOptions.HasFlag(ValidIntegrityLevelOption.IncludeUntrusted);
                case IntegrityLevel.Low:
                    return validIntegrityLevelOptions.HasFlag(ValidIntegrityLevelOption.IncludeLow);
                case IntegrityLevel.Medium:
                    return validIntegrityLevelOptions.HasFlag(ValidIntegrityLevelOption.IncludeMedium);
                case IntegrityLevel.MediumPlus:
                    return validIntegrityLevelOptions.HasFlag(ValidIntegrityLevelOption.IncludeMediumPlus);
                case IntegrityLevel.High:
                    return validIntegrityLevelOptions.HasFlag(ValidIntegrityLevelOption.IncludeHigh);
                case IntegrityLevel.System:
                    return validIntegrityLevelOptions.HasFlag(ValidIntegrityLevelOption.IncludeSystemIntegrity);
                case IntegrityLevel.ProtectedProcess:
                    return validIntegrityLevelOptions.HasFlag(ValidIntegrityLevelOption.IncludeIntegrityLevelProtected);
                case IntegrityLevel.SecureProcess:
                    return validIntegrityLevelOptions.HasFlag(ValidIntegrityLevelOption.IncludeIntegrityLevelSecureProcess);
                case IntegrityLevel.SecureProcessLegacy:
                    return validIntegrityLevelOptions.HasFlag(ValidIntegrityLevelOption.IncludeIntegrityLevelSecureProcessLegacy);
                default:
                    // Reached only for a level outside the nine cases, which
                    // GetProcessIntegrityLevel does not return, since it throws for unmapped raw
                    // values.
                    throw new InvalidOperationException($"Unsupported integrity level: {integrityLevel}");
            }
        }

        /// <summary>
        /// Retrieve the integrity level of the provided process.
        /// 
        /// see https://learn.microsoft.com/en-us/windows/win32/api/tlhelp32/ns-tlhelp32-processentry32w
        /// </summary>
        /// <param name="process">process</param>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="ArgumentException"/>
        /// <exception cref="InvalidOperationException"/>
        /// <exception cref="Win32Exception"/>
        public IntegrityLevel GetProcessIntegrityLevel(Process process)
        {
            if (process == null)
            {
                throw new ArgumentNullException(nameof(process));
            }

            IntPtr phToken = IntPtr.Zero;
            IntPtr procHandle = IntPtr.Zero;
            IntPtr pTokenInformation = IntPtr.Zero;

            try
            {
                // The handle belongs to the Process object, so the finally below closes only the
                // token and frees only the buffer, never this handle.
                procHandle = process.Handle;

                bool ok = _nativeInterop.OpenProcessTokenWrapper(procHandle, TOKEN_QUERY, out phToken);

                if (ok)
                {
                    uint TokenInformationLength = 0;

                    // The first call passes no buffer and asks only for the required size in
                    // TokenInformationLength; its boolean result is ignored on purpose.
                    _nativeInterop.GetTokenInformationWrapper(phToken, TOKEN_INFORMATION_CLASS.TokenIntegrityLevel, IntPtr.Zero, 0, out TokenInformationLength);

                    // A zero length means the size query produced nothing usable, so the method
                    // stops before allocating a zero-byte buffer.
                    if (TokenInformationLength == 0)
                    {
                        throw new InvalidOperationException("Failed to retrieve token information length!");
                    }

                    // The buffer is allocated with CoTaskMem, so it must be freed with
                    // FreeCoTaskMem in the finally, not with FreeHGlobal.
                    pTokenInformation = Marshal.AllocCoTaskMem((int)TokenInformationLength);
                    ok = _nativeInterop.GetTokenInformationWrapper(phToken, TOKEN_INFORMATION_CLASS.TokenIntegrityLevel, pTokenInformation, TokenInformationLength, out TokenInformationLength);

                    if (ok)
                    {
                        // The token integrity information begins with a pointer to the label SID,
                        // so reading one pointer at the start of the buffer gives that SID.
                        IntPtr integrityLabelSid = Marshal.ReadIntPtr(pTokenInformation);

                        // The integrity value is the SID's last sub-authority: the count byte
                        // minus one gives its index. For example, a label SID with one
                        // sub-authority has count 1, so index 0 is read.
                        int rawIntegrityLevel = Marshal.ReadInt32(_nativeInterop.GetSidSubAuthorityWrapper(
                                            integrityLabelSid,
                                            (uint)(Marshal.ReadByte(_nativeInterop.GetSidSubAuthorityCountWrapper(integrityLabelSid)) - 1)
                                            ));

                        // An exact match with a named level is returned as is. Values that fall
                        // between named levels are mapped by the range tests below, and any other
                        // value throws.
                        if (Enum.IsDefined(typeof(IntegrityLevel), (IntegrityLevel)rawIntegrityLevel))
                        {
                            return (IntegrityLevel)rawIntegrityLevel;
                        }
                        else if (rawIntegrityLevel > (int)IntegrityLevel.Untrusted && rawIntegrityLevel < (int)IntegrityLevel.Low)
                        {
                            return IntegrityLevel.Untrusted;
                        }
                        else if (rawIntegrityLevel > (int)IntegrityLevel.Low && rawIntegrityLevel < (int)IntegrityLevel.Medium)
                        {
                            return IntegrityLevel.Low;
                        }
                        else if (rawIntegrityLevel > (int)IntegrityLevel.Medium && rawIntegrityLevel < (int)IntegrityLevel.High)
                        {
                            return IntegrityLevel.Medium;
                        }
                        else if (rawIntegrityLevel > (int)IntegrityLevel.High && rawIntegrityLevel < (int)IntegrityLevel.System)
                        {
                            // Raw values strictly between High and System are reported as
                            // MediumPlus, not High.
                            return IntegrityLevel.MediumPlus;
                        }
                        else
                        {
                            // Covers values below Untrusted, above System, or otherwise not
                            // matched by a named level or a range above.
                            throw new InvalidOperationException("Failed to retrieve integrity level of process!");
                        }
                    }
                    else
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }
                }
                else
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "GetProcessIntegrityLevel - Failed to retrieve process token");
                }

            }
            finally
            {
                // 1. Check to see if the SID pointer is allocated; if so, free it
                if (pTokenInformation != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pTokenInformation);
                }

                // 2. Check to see if token is non-null; if so, close it
                if (phToken != IntPtr.Zero)
                {
                    // The token is closed after the buffer is freed, and only when
                    // OpenProcessTokenWrapper actually set it to a non-zero handle.
                    _nativeInterop.CloseHandleWrapper(phToken);
                }
            }
        }

        /// <summary>
        /// Attempt to retrieve the user windows identity associated with the process at the specified process id.
        /// </summary>
        /// <param name="processId">process id</param>
        [SupportedOSPlatform("windows")]
        public WindowsIdentity? GetWindowsIdentityFromProcessId(int? processId)
        {
            WindowsIdentity? wsIdentity = null;

            // A null id returns null at once, without opening anything.
            if (null == processId)
            {
                return wsIdentity;
            }

            IntPtr processToken = IntPtr.Zero;
            IntPtr duplicateToken = IntPtr.Zero;
            IntPtr processHandle = IntPtr.Zero;

            try
            {
                const int PROCESS_QUERY_INFORMATION = 0x00000400;

                // A zero handle is the failure signal here; the Win32 error reported is whatever
                // the last error is after the wrapper call.
                processHandle = _nativeInterop.OpenProcessWrapper(PROCESS_QUERY_INFORMATION, false, processId.Value);

                if (processHandle == IntPtr.Zero)
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "OpenProcessWrapper - failed");
                }

                const uint TOKEN_DUPLICATE = 0x00000002;

                try
                {
                    // Only duplicate rights are requested, because the token is used only as the
                    // source for DuplicateTokenExWrapper.
                    bool status = _nativeInterop.OpenProcessTokenWrapper(processHandle, TOKEN_DUPLICATE, out processToken);

                    if (!status)
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error(), "OpenProcessTokenWrapper - failed");
                    }

                    SECURITY_ATTRIBUTES securityAttr = new() { Length = Marshal.SizeOf<SECURITY_ATTRIBUTES>() };

                    const uint MaximumAllowed = 0x02000000;

                    // Creates an impersonation token at delegation level with maximum allowed
                    // access; on failure it throws InvalidOperationException rather than
                    // Win32Exception.
                    status = _nativeInterop.DuplicateTokenExWrapper(processToken, MaximumAllowed, ref securityAttr, (int)SECURITY_IMPERSONATION_LEVEL.SecurityDelegation, (int)TOKEN_TYPE.TokenImpersonation, out duplicateToken);

                    if (!status)
                    {
                        throw new InvalidOperationException("DuplicateTokenExWrapper - failed");
                    }

                    // WindowsIdentity keeps its own copy of the token handle, which lets the
                    // finally below close duplicateToken once the identity has been built.
                    wsIdentity = new WindowsIdentity(duplicateToken);
                }
                finally
                {
                    // The inner finally closes the duplicate and the source tokens before the
                    // outer finally closes the process handle, so handles are released in reverse
                    // order of acquisition.
                    if (duplicateToken != IntPtr.Zero)
                    {
                        _nativeInterop.CloseHandleWrapper(duplicateToken);
                    }

                    if (processToken != IntPtr.Zero)
                    {
                        _nativeInterop.CloseHandleWrapper(processToken);
                    }
                }
            }
            finally
            {
                if (processHandle != IntPtr.Zero)
                {
                    _nativeInterop.CloseHandleWrapper(processHandle);
                }
            }

            // Non-null whenever no exception was thrown, because every failure path after the
            // null-id check throws.
            return wsIdentity;
        }
    }
}
