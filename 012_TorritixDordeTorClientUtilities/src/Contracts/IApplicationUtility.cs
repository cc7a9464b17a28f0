using System;

namespace Torritix.DordeTor.Client.Utilities.Contracts
{
    /// <summary>
    /// Starts the UI helpers and the DDV summary generator after their certificates are checked.
    /// </summary>
    public interface IApplicationUtility
    {
        Tuple<string, bool> LaunchShowUIHelper(string path, string arguments, bool waitForExit = true);

        Tuple<string, bool> LaunchUIHelper(string path, string arguments, bool waitForExit = true);

        void GenerateDDVSummaryFileimmediately();
    }
}
