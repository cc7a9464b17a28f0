using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.Utilities.Contracts;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace Torritix.DordeTor.Client.Utilities
{
    [SupportedOSPlatform("windows")]
    public class ProcessUtility : IProcessUtility
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(ProcessUtility));

        /// <summary>
        /// Used only to launch the shutdown command in RestartSystem.
        /// </summary>
        private readonly IServiceWindowLauncher ServiceWindowLauncher;
        /// <summary>
        /// Gets Process Basic Information
        /// </summary>
        /// <param name="processHandle">Process Handle</param>
        /// <param name="processInformationClass">Process Information Class</param>
        /// <param name="processInformationStr">Process Information</param>
        /// <param name="processInformationLength">Process Information Length</param>
        /// <param name="returnLength">Return Length</param>
        /// <returns>Process Basic Information</returns>
        [DllImport("ntdll.dll")]
        private static extern int NtQueryInformationProcess(IntPtr processHandle, int processInformationClass,
             ref ParentProcessUtilities processInformationStr, int processInformationLength, out int returnLength);

        /// <summary>
        /// Constructor to initialize the members
        /// </summary>
        public ProcessUtility(IServiceWindowLauncher serviceWindowLauncher)
        {
            ServiceWindowLauncher = serviceWindowLauncher;
        }

        /// <summary>
        /// Gets the parent process
        /// </summary>
        /// <returns>Returns the process corresponding to the provided handle</returns>
        public Process GetParentProcess()
        {
            IntPtr processHandle = Process.GetCurrentProcess().Handle;
            return GetParentProcess(processHandle);
        }

        /// <summary>
        /// Gets the parent process corresponding to the provided process id
        /// </summary>
        /// <param name="id"></param>
        /// <returns>Returns the parent process corresponding to the provided process id</returns>
        public Process GetParentProcess(int id)
        {
            Process process = Process.GetProcessById(id);
            return GetParentProcess(process.Handle);
        }

        /// <summary>
        /// Gets the parent process corresponding to the provided process handle
        /// </summary>
        /// <param name="handle"></param>
        /// <returns>Returns the parent process corresponding to the provided process handle</returns>
        public Process GetParentProcess(IntPtr handle)
        {
            ParentProcessUtilities pbi = new ParentProcessUtilities();
            int returnLength;
            // Class 0 requests basic information, which carries the parent process id.
            int status = NtQueryInformationProcess(handle, 0, ref pbi, Marshal.SizeOf(pbi), out returnLength);
            if (status != 0)
            {
                // On failure pbi stays zeroed, so the lookup below uses id 0.
                Logger.Info(string.Format("Unable to get the process information with status code as:{0}", status));
            }

            try
            {
                // The parent id may have exited or been reused by an unrelated process.
                return Process.GetProcessById(pbi.InheritedFromUniqueProcessId.ToInt32());
            }
            catch (ArgumentException argEx)
            {
                Logger.Error(string.Format("An exception occurred while getting the parent process:{0}", argEx.Message));
                // Returns null when no process has that id.
                return null;
            }
        }

        /// <summary>
        /// Gets the process instances corresponding to the provided process name
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public Process[] GetProcessesByName(string processName) => Process.GetProcessesByName(processName);

        /// <summary>
        /// Restarts the system
        /// </summary>
        /// <param name="timeout"></param>
        public void RestartSystem(string timeout = "0")
        {
            Logger.Info("Restart System triggered");
            string shutDownExePath = Path.Combine(Environment.SystemDirectory, "ShutDown");
            // timeout is seconds before the /r restart; "0" restarts immediately and the value is
            // passed without validation.
            ServiceWindowLauncher.StartProcess(shutDownExePath, "/r /t " + timeout, false, null, null);
        }
    }
}
