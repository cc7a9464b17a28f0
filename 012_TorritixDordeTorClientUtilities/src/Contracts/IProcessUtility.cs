using System;
using System.Diagnostics;

namespace Torritix.DordeTor.Client.Utilities.Contracts
{
    /// <summary>
    /// Parent process look-up and machine restart.
    /// </summary>
    public interface IProcessUtility
    {
        Process GetParentProcess();

        Process GetParentProcess(int id);

        Process GetParentProcess(IntPtr handle);

        Process[] GetProcessesByName(string processName);

        void RestartSystem(string timeout = "0");
    }
}
