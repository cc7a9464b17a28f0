using System.IO;

namespace Torritix.DordeTor.Client.DomainModel.Utility
{
    /// <summary>
    /// Where the hardware diagnostics leave their result files.
    /// </summary>
    public static class DiagnosticUtility
    {
        /// <summary>
        /// The result file of the given kind in the FullSysInfo folder under the data root.
        /// </summary>
        public static string GetHwDiagResultsFilePath(string programDataDir, EHwDiagFileType fileType)
        {
            string fileName = fileType == EHwDiagFileType.FullSysInfoBase ? "full_sysinfo_base.json" : "full_sysinfo.json";
            return Path.Combine(FolderPath.GetFolderPath(EFeaurePath.FullSysInfo, programDataDir), fileName);
        }
    }
}
