using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Class to verify Pipe communication
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class CommunicationPipeSignatureVerifier : ICommunicationPipeSignatureVerifier
    {
        /// <summary>
        /// Logger is created per instance from the shared LogManager and is used only to record
        /// caught exceptions and the server-check call.
        /// </summary>
        private readonly ILogger Logger = LogManager.GetLogger(typeof(CommunicationPipeSignatureVerifier));
        private readonly ICertificateUtilityExtn _certificateUtilityExtn;
        private readonly List<string> _requiredCertificates;
        /// <summary>
        /// The syswow64 path is the 32-bit msiexec on a 64-bit Windows, despite the field name;
        /// both paths are built from the Windows folder so they follow the actual install drive.
        /// </summary>
        private readonly string msiExecLocationFor64Bit = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "syswow64", "msiexec.exe");
        private readonly string msiExecLocationFor32Bit = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "system32", "msiexec.exe");

        /// <summary>
        /// Provides functionalities to verify Pipe communications
        /// </summary>
        /// <param name="certificateUtilityExtn">Certification Utilities</param>
        /// <param name="requiredCertificateList"> List of Certificates </param>
        public CommunicationPipeSignatureVerifier(ICertificateUtilityExtn certificateUtilityExtn, IEnumerable<string>? requiredCertificateList = null)
        {
            // When no list is given, the required certificate list stays null and is passed as
            // null to the certificate utility.
            _certificateUtilityExtn = certificateUtilityExtn;
            if(requiredCertificateList != null)
            {
                // The list is copied so later changes to the caller's collection do not change
                // which certificates are required.
                _requiredCertificates = new List<string>(requiredCertificateList);
            }
        }

        /// <summary>
        /// Method to verify Name Pipe Client Process certificate
        /// </summary>
        /// <param name="pipeServer">Pipe in which client process is running</param>
        /// <returns>0 - If certificate is verified and success , exception code otherwise</returns>
        public EReturnCode IsNamePipeClientIsSignedByTorritix(NamedPipeServerStream? pipeServer)
        {
            // Starts as the sign error so that a null pipe, a failed process id lookup or any
            // exception all report failure.
            EReturnCode returnCode = (EReturnCode)ESecurityCryptographicError.TorritixSignError;
            if(pipeServer == null)
            {
                return returnCode;
            }
            try
            {
                uint processID;
                // An invalid handle is replaced by a zero handle, which makes the kernel call fail
                // and leaves the sign error in place instead of throwing.
                if(GetNamedPipeClientProcessId(pipeServer.SafePipeHandle.IsInvalid ? IntPtr.Zero : pipeServer.SafePipeHandle.DangerousGetHandle(), out processID))
                {
                    // The kernel returns the id as unsigned; the cast to int is what the
                    // certificate utility takes.
                    returnCode = _certificateUtilityExtn.IsProcessSignedByTorritix(((int)processID), _requiredCertificates);
                }
            }
            catch(Exception ex)
            {
                // Exceptions are logged and swallowed, so callers only see the return code.
                Logger.Error("Exception occurred while verifying namepipe client Certificate : " + ex.Message);
            }
            return returnCode;
        }

        /// <summary>
        /// Method to verify if the Name Pipe Server is signed by Torritix
        /// </summary>
        /// <param name="pipeStream">Name pipe of the process communication</param>
        /// <returns>0 - If connection verified successfully , exception code otherwise</returns>
        public EReturnCode IsNamePipeServerIsSignedByTorritix(NamedPipeClientStream? pipeStream)
        {
            Logger.Debug("IsNamePipeServerIsSignedByTorritix is called");
            // The server check starts from ValidateError, the same failure (ERROR) as the client
            // check's start value.
            EReturnCode returnCode = EReturnCode.ValidateError;

            if(pipeStream == null)
            {
                return returnCode;
            }
            try
            {
                uint processID;
                // Asks the kernel for the server end's process id, since this side holds the
                // client stream.
                if(GetNamedPipeServerProcessId(pipeStream.SafePipeHandle.IsInvalid ? IntPtr.Zero : pipeStream.SafePipeHandle.DangerousGetHandle(), out processID))
                {                    
                    returnCode = _certificateUtilityExtn.IsProcessSignedByTorritix(((int)processID), _requiredCertificates);
                }
            }
            catch(Exception ex)
            {
                Logger.Error("Exception while verifying Namepipe client certificate : " + ex.Message);
            }
            return returnCode;
        }

        /// <summary>
        /// This method is used to exclude sign validation, only if it is msi or msiexec process
        /// </summary>
        public bool CanExcludeMsiTorritixSignValidation(NamedPipeServerStream? pipeServer)
        {
            // The pipe is not null-checked here; a null pipe throws inside the try and ends as
            // false.
            try
            {
                if(GetNamedPipeClientProcessId(pipeServer.SafePipeHandle.IsInvalid ? IntPtr.Zero : pipeServer.SafePipeHandle.DangerousGetHandle(), out uint processID))
                {
                    // The path is lowered and trimmed so stray spaces or casing do not stop a
                    // match.
                    var processFullPath = _certificateUtilityExtn.GetNamedPipeClientProcessFullPath((int)processID)?.ToLower()?.Trim();
                    // Only the exact msiexec paths in system32 or syswow64 are let through; any
                    // other location, a null path or a lookup failure returns false.
                    return string.Equals(processFullPath, msiExecLocationFor64Bit, StringComparison.InvariantCultureIgnoreCase) || string.Equals(processFullPath, msiExecLocationFor32Bit, StringComparison.InvariantCultureIgnoreCase);
                }
            }
            catch(Exception ex)
            {
                Logger.Error("Exception occured while reading client byte stream:" + ex.Message);
            }
            return false;
        }

        #region DLL Import
        /// <summary>
        /// SetLastError lets the caller read the Win32 error after a failed lookup.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetNamedPipeServerProcessId(IntPtr Pipe, out uint ClientProcessId);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetNamedPipeClientProcessId(IntPtr Pipe, out uint ClientProcessId);
        #endregion
    }
}
