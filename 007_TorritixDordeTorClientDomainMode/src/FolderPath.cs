/*
 * Turns an enum choice plus a caller-supplied root into a directory or executable path, building
 * each one by joining fixed segments with Path.Combine. GetFolderPath covers the main feature
 * folders, while GetSubAgentsPath, GetSARemediationPath and GetSREPath each work from their own
 * root. The two GetExecutableFilePath overloads return either the running process path or a known
 * executable under an install folder. Two private static prefixes are shared by several
 * GetFolderPath cases. Nothing checks that a returned path exists, and enum values a switch does
 * not handle yield null.
 */
using System;
using System.IO;
namespace Torritix.DordeTor.Client.DomainModel
{
    public static class FolderPath
    {
        /// <summary>
        /// Relative prefix shared by most feature cases in GetFolderPath; with a root R, ToolKit
        /// resolves to R\logs\SoftwareActivity\ToolKit on Windows. The setter is private, and
        /// changing it would move every folder built from it.
        /// </summary>
        static string SoftwareActivity { get; set; } = Path.Combine("logs", "SoftwareActivity");
        /// <summary>
        /// Used only by the Hardware case, which returns this prefix directly under the root with
        /// no further segment.
        /// </summary>
        static string HardwareActivity { get; set; } = Path.Combine("logs", "HardwareActivity");
        /// <summary>
        /// Maps one feature value to its folder under programDataPath. Path.Combine throws
        /// ArgumentNullException on a null argument, so a null root fails in most cases. It goes
        /// through without error only for LocalAppData, which ignores the root, for the two cases
        /// that return the root unchanged, and for unhandled values.
        /// </summary>
        public static string GetFolderPath(EFeaurePath featureName, string programDataPath)
        {
            // Stays null for any enum value without a case, because the switch has no default
            // branch; callers must handle a null result.
            string? targetDir = null;
            switch (featureName)
            {
                case EFeaurePath.ToolKit:
                    targetDir = Path.Combine(programDataPath, SoftwareActivity, "ToolKit");
                    break;
                case EFeaurePath.CleanFiles:
                    targetDir = Path.Combine(programDataPath, SoftwareActivity, "CleanFiles");
                    break;
                case EFeaurePath.Hardware:
                    targetDir = Path.Combine(programDataPath, HardwareActivity);
                    break;
                case EFeaurePath.Network:
                    targetDir = Path.Combine(programDataPath, SoftwareActivity, "Network");
                    break;
                case EFeaurePath.Performance:
                    targetDir = Path.Combine(programDataPath, SoftwareActivity, "Performance");
                    break;
                case EFeaurePath.AV:
                    targetDir = Path.Combine(programDataPath, SoftwareActivity, "AV");
                    break;
                case EFeaurePath.DIY:
                    targetDir = Path.Combine(programDataPath, SoftwareActivity, "DIY");
                    break;
                // Parent of the ToolKit, CleanFiles, Network, Performance, AV and DIY folders
                // built above.
                case EFeaurePath.SoftwareActivity:
                    targetDir = Path.Combine(programDataPath, SoftwareActivity);
                    break;
                // ClickFeedLogs lives under logs, while ClickFeeds below sits directly under the
                // root, so the two are separate folders.
                case EFeaurePath.ClickFeedLogs:
                    targetDir = Path.Combine(programDataPath, "logs", "ClickStream");
                    break;
                case EFeaurePath.ClickFeeds:
                    targetDir = Path.Combine(programDataPath, "ClickFeed");
                    break;
                case EFeaurePath.Driver:
                    targetDir = Path.Combine(programDataPath, "logs", "Driver");
                    break;
                case EFeaurePath.MicroSurvey:
                    targetDir = Path.Combine(programDataPath, "logs", "Survey");
                    break;
                case EFeaurePath.UICertificate:
                    targetDir = Path.Combine(programDataPath, "Certificate", "UI");
                    break;
                case EFeaurePath.CDMCertificate:
                    targetDir = Path.Combine(programDataPath, "Certificate", "CDM");
                    break;
                case EFeaurePath.SRECertificate:
                    targetDir = Path.Combine(programDataPath, "Certificate", "SRE");
                    break;
                case EFeaurePath.Certificate:
                    targetDir = Path.Combine(programDataPath, "Certificate");
                    break;
                // Stacked case labels share one folder, so DownloadsAddons and AddOn give
                // identical results, as do DownloadInbuilt and InBuilt.
                case EFeaurePath.DownloadsAddons:
                case EFeaurePath.AddOn:
                    targetDir = Path.Combine(programDataPath, "Downloads", "Notification", "AddOns");
                    break;
                case EFeaurePath.DownloadInbuilt:
                case EFeaurePath.InBuilt:
                    targetDir = Path.Combine(programDataPath, "Downloads", "Notification", "Inbuilt");
                    break;
                case EFeaurePath.ApplicationLogs:
                    targetDir = Path.Combine(programDataPath, "logs", "Application");
                    break;
                case EFeaurePath.OsRecoveryLog:
                    targetDir = Path.Combine(programDataPath, "logs", "OsRecovery");
                    break;
                case EFeaurePath.ESupport:
                    targetDir = Path.Combine(programDataPath, "logs", "ESupport");
                    break;
                case EFeaurePath.Disha:
                    targetDir = Path.Combine(programDataPath, "Disha");
                    break;
                case EFeaurePath.Reports:
                    targetDir = Path.Combine(programDataPath, "reports");
                    break;
                case EFeaurePath.Config:
                    targetDir = Path.Combine(programDataPath, "Downloads", "Config");
                    break;
                case EFeaurePath.HwScripts:
                    targetDir = Path.Combine(programDataPath, "Downloads", "HwScripts");
                    break;
                case EFeaurePath.DriverModel:
                    targetDir = Path.Combine(programDataPath, "Downloads", "DriverModel");
                    break;
                case EFeaurePath.BDBDupLogs:
                    targetDir = Path.Combine(programDataPath, "UpdatePackage", "log");
                    break;
                case EFeaurePath.FullSysInfo:
                    targetDir = Path.Combine(programDataPath, "FullSysInfo");
                    break;
                // Parent of the Config, HwScripts, DriverModel, CustomCatalog, DDAC and
                // Notification subfolders that other cases build.
                case EFeaurePath.Downloads:
                    targetDir = Path.Combine(programDataPath, "Downloads");
                    break;
                case EFeaurePath.CustomCatalog:
                    targetDir = Path.Combine(programDataPath, "Downloads", "CustomCatalog");
                    break;
                case EFeaurePath.Torritix:
                    targetDir = Path.Combine(programDataPath, "Torritix");
                    break;
                case EFeaurePath.Ddac:
                    targetDir = Path.Combine(programDataPath, "Downloads", "DDAC");
                    break;
                case EFeaurePath.Remediation:
                    targetDir = Path.Combine(programDataPath, "Downloads", "Notification", "Remediations");
                    break;
                // Both values return the root exactly as passed, including null or a trailing
                // separator.
                case EFeaurePath.DORDETOR_DATA_PATH:
                case EFeaurePath.UWP:
                    targetDir = programDataPath;
                    break;
                case EFeaurePath.LocalAppData:
                    // Not under the given root: callers may pass a null root with this value.
                    targetDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    break;
            }

            return targetDir;
        }
        /// <summary>
        /// Maps a sub-agent value to its log folder under subAgentsPath; like GetFolderPath, it
        /// returns null for unhandled values and Path.Combine throws on a null root.
        /// </summary>
        public static string GetSubAgentsPath(ESubAgentsPath featureName, string subAgentsPath)
        {
            string? targetDir = null;            
            switch (featureName)
            {
                case ESubAgentsPath.OsRecoverySubAgentLog:
                    targetDir = Path.Combine(subAgentsPath, "DordeTorOsRecoverySubAgent");
                    break;
                case ESubAgentsPath.DordeTorSubAgent:
                    targetDir = Path.Combine(subAgentsPath, "DordeTorServiceSubAgent");
                    break;
                case ESubAgentsPath.HardwareDiagSubAgent:
                    targetDir = Path.Combine(subAgentsPath, "DordeTorHardwareDiagnosticsSubAgent");
                    break;
                case ESubAgentsPath.SoftwareSubAgent:
                    targetDir = Path.Combine(subAgentsPath, "DordeTorSoftwareDiagnosticsSubAgent");
                    break;
                case ESubAgentsPath.DTPDataManager:
                    // Backslashes inside this single segment are kept as written, so they act as
                    // folder separators only where backslash is the directory separator, as on
                    // Windows.
                    targetDir = Path.Combine(subAgentsPath, "DTP\\Logs\\DTP.DataManager.SubAgent");
                    break;
                case ESubAgentsPath.DTPDiagnostics:
                    targetDir = Path.Combine(subAgentsPath, "DTP\\Logs\\DTP.Diagnostics.SubAgent");
                    break;
                case ESubAgentsPath.DTPInstrumentation:
                    targetDir = Path.Combine(subAgentsPath, "DTP\\Logs\\DTP.Instrumentation.SubAgent");
                    break;
                case ESubAgentsPath.DTPUserSessionAgent:
                    targetDir = Path.Combine(subAgentsPath, "DTP\\Logs\\DTP.Instrumentation.UserSessionAgent");
                    break;
                case ESubAgentsPath.BradburyAPISubAgent:
                    // Two segments, the second containing spaces, give
                    // subAgentsPath\Torritix\Bradbury API Sub Agent.
                    targetDir = Path.Combine(subAgentsPath, "Torritix", "Bradbury API Sub Agent");
                    break;
                case ESubAgentsPath.CoreServicesClient:
                    targetDir = Path.Combine(subAgentsPath, "CoreServices.Client");
                    break;
            }

            return targetDir;
        }
        /// <summary>
        /// DeployerLog is the log folder itself, and the plugin and diskmgmt folders are its
        /// children; any other value returns null.
        /// </summary>
        public static string GetSARemediationPath(ESaRemediationPath featureName, string ProgramDataSARemidiationDir)
        {
            string targetDir = null;
            switch (featureName)
            {
                case ESaRemediationPath.PluginLog:
                    targetDir = Path.Combine(ProgramDataSARemidiationDir, "log", "plugin");
                    break;
                case ESaRemediationPath.DeployerLog:
                    targetDir = Path.Combine(ProgramDataSARemidiationDir, "log");
                    break;
                case ESaRemediationPath.SosInstallerToolLog:
                    targetDir = Path.Combine(ProgramDataSARemidiationDir, "log", "diskmgmt");
                    break;
            }
            return targetDir;
        }

        /// <summary>
        /// Only SREHashDb is recognized; every other EFeaurePath value, including SRE, returns null
        /// rather than a folder.
        /// </summary>
        public static string GetSREPath(EFeaurePath featureName, string srePath) 
        {
            string targetDir = null;
            if (featureName == EFeaurePath.SREHashDb)
            {
                targetDir = Path.Combine(srePath, "HashDB");
            }
            return targetDir;        
        }

        /// <summary>
        /// Combines the root with ..\TechnicianToolkit and Logs, then GetFullPath collapses the
        /// parent step. A root R\Data therefore gives R\TechnicianToolkit\Logs, a sibling of the
        /// root rather than a child. A relative root is resolved against the current working
        /// directory.
        /// </summary>
        public static string GetToolKitLogs(string programDataPath)
        {
            return Path.GetFullPath(System.IO.Path.Combine(programDataPath, @"..\TechnicianToolkit", "Logs"));
        }

        /// <summary>
        /// Returns the full path of the running executable.
        /// </summary>
        public static string GetExecutableFilePath()
        {
            // Environment.ProcessPath is typed string? and may be null; the value is passed
            // through unchanged.
            return Environment.ProcessPath;
        }

        /// <summary>
        /// Resolves a known executable for three feature values and returns null for the rest. Only
        /// the Installer case substitutes a value for a missing installDir; the other two pass it
        /// straight to Path.Combine.
        /// </summary>
        public static string GetExecutableFilePath(EFeaurePath featureName, string installDir)
        {
            string? executablePath = null;
            switch (featureName)
            {
                case EFeaurePath.OsRecoveryPlugin:
                    executablePath = Path.Combine(installDir, "OSRecoveryPlugin", "TorritixUpdateDordeTorPlugin.exe");
                    break;
                case EFeaurePath.SRE:
                    executablePath = Path.Combine(installDir, "SRE", "SRE.exe");
                    break;
                case EFeaurePath.Installer:
                    // An empty or null installDir falls back to the process's current working
                    // directory, so the result then depends on where the process was started.
                    if (string.IsNullOrEmpty(installDir))
                    {
                        installDir = Directory.GetCurrentDirectory();
                    }
                    // DirectoryInfo.Name is the last path segment, and it decides whether
                    // installDir already is the FrameworkAgents folder.
                    string folderName = new DirectoryInfo(installDir).Name;
                    // The case-insensitive check makes both X\FrameworkAgents and X resolve to
                    // X\FrameworkAgents\DordeTorInstaller.exe, so callers may pass either the
                    // agents folder or its parent.
                    if (string.Equals("FrameworkAgents", folderName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        executablePath = Path.Combine(installDir, "DordeTorInstaller.exe");
                    }
                    else
                    {
                        executablePath = Path.Combine(installDir, "FrameworkAgents", "DordeTorInstaller.exe");
                    }
                    break;
            }
            return executablePath;
        }
    }
}
