using Torritix.DordeTor.Client.Logger;
using System;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.Versioning;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Utility class to handle DordeTor shortcut operations
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class ShortcutUtility : IShortcutUtility
    {
        /// <summary>
        /// File name for DordeTor shortcut
        /// </summary>
        private const string SaLinkFileName = "DordeTor.lnk";

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILogger logger = LogManager.GetLogger(typeof(ShortcutUtility));

        /// <summary>
        /// Creates DordeTor start menu shortcut.
        /// </summary>
        public void CreateStartMenuShortcut()
        {
            logger.Info("Creating Start Menu Shortcut.");
            string startMenuPath = GetStartMenuPath();
            CreateApplicationShortcut(startMenuPath);
        }

        /// <summary>
        /// Creates DordeTor taskbar shortcut.
        /// </summary>
        public void CreateTaskBarShortcut()
        {
            logger.Info("Creating Task Bar Shortcut.");
            // Path relative to the roaming application data folder; DeleteTaskbarShortcut repeats
            // this string, so both must change together.
            string speicalFolderName = @"Microsoft\Internet Explorer\Quick Launch\User Pinned\TaskBar";
            string taskBarShortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), speicalFolderName);

            CreateApplicationShortcut(taskBarShortcutPath);
        }

        /// <summary>
        /// Creates common desktop shortcut.
        /// </summary>
        public void CreateCommonDesktopShortcut()
        {
            logger.Info("Creating Public Desktop Shortcut.");
            string commonDesktopPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);

            // Create the shortcut
            CreateApplicationShortcut(commonDesktopPath);
        }

        /// <summary>
        /// Creates DordeTor shortcut in desktop/start menu.
        /// </summary>
        /// <param name="shortCutPath">Path of the directory where the shortcut will be created</param>
        public void CreateApplicationShortcut(string shortCutPath)
        {
            try
            {
                logger.Info($"Creating Shortcut. Path : {shortCutPath}");
                // No shortcut is built here. A ready-made DordeTor.lnk that sits beside the
                // executing assembly is copied instead, and if it is absent nothing is created.
                string shortcutSourcePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), SaLinkFileName);
                if (!File.Exists(shortcutSourcePath))
                {
                    logger.Warning($"Shortcut Base File does not exist at location : {shortcutSourcePath}.");
                    logger.Error("Could not create shortcut.");
                    return;
                }

                string destinationShortcutPath = Path.Combine(shortCutPath, SaLinkFileName);
                // The target folder is created first so the copy does not fail when the folder
                // does not exist yet, such as the vendor folder under the Start Menu.
                DirectoryUtility.CreateDirectory(shortCutPath);
                // With overwrite set to true, an existing link is replaced, so calling this again
                // gives the same result.
                File.Copy(shortcutSourcePath, destinationShortcutPath, true);
                logger.Info($"Shortcut Created. Path : {shortCutPath}");
            }
            catch (Exception ex)
            {
                // Every failure is logged and swallowed, so callers get no signal that the
                // shortcut is missing.
                logger.Error($"Some error occurred while creating shortcut. | Error : {ex.Message}");
            }
        }

        /// <summary>
        /// Deletes DordeTor shortcut in desktop/start menu.
        /// </summary>
        /// <param name="shortCutPath">Path of the directory where the shortcut link is present</param>
        public void DeleteShortcut(string shortCutPath)
        {
            logger.Info($"Deleting Shortcut from location : {shortCutPath}");
            try
            {
                // A null or blank path, or a folder without the link, is a no-op rather than an
                // error.
                if (!string.IsNullOrWhiteSpace(shortCutPath)
                    && File.Exists(Path.Combine(shortCutPath, SaLinkFileName)))
                {
                    File.Delete(Path.Combine(shortCutPath, SaLinkFileName));
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Some error occurred while deleting shortcut. Error : {ex.Message}");
            }
        }

        /// <summary>
        /// Deletes start menu shortcut.
        /// </summary>
        public void DeleteStartMenuShortcut()
        {
            logger.Info("Deleting Start Menu Shortcut.");
            // The path is worked out again from the manufacturer, so removal only finds the link
            // if the manufacturer still matches the value used at creation.
            string startMenuPath = GetStartMenuPath();
            DeleteShortcut(startMenuPath);
        }

        /// <summary>
        /// Deletes taskbar shortcut.
        /// </summary>
        public void DeleteTaskbarShortcut()
        {
            logger.Info("Deleting Taskbar Shortcut.");
            string taskBarShortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Internet Explorer\Quick Launch\User Pinned\TaskBar");
            DeleteShortcut(taskBarShortcutPath);
        }

        /// <summary>
        /// Deletes common desktop shortcut.
        /// </summary>
        public void DeleteCommonDesktopShortcut()
        {
            logger.Info("Deleting Common Desktop Shortcut.");
            string commonDesktopPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);
            DeleteShortcut(commonDesktopPath);
        }

        /// <summary>
        /// Gets the start manu path based on OEM manufacturer
        /// </summary>
        /// <returns>start menu path</returns>
        private static string GetStartMenuPath()
        {
            logger.Info("Fetching start menu path.");
            string systemManufacturer = string.Empty;

            // Default folder is the all-users Start Menu Programs\Torritix. It is replaced below
            // only when the manufacturer matches.
            string startMenuPath = Path.Combine(@Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs", "Torritix\\");
            ManagementObjectSearcher mObject = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");

            // The first Win32_ComputerSystem instance with a non-empty Manufacturer wins.
            foreach (ManagementObject mo in mObject.Get())
            {
                systemManufacturer = Convert.ToString(mo["Manufacturer"]);
                if (!string.IsNullOrEmpty(systemManufacturer))
                {
                    break;
                }
            }

            if (!string.IsNullOrEmpty(systemManufacturer))
            {
                // This is a case-insensitive substring test in the current culture, so any
                // manufacturer name that contains "cyberel" selects the CybeRel folder.
                if (systemManufacturer.Contains("cyberel", StringComparison.CurrentCultureIgnoreCase))
                {
                    startMenuPath = Path.Combine(@Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs", "CybeRel\\");
                }
            }

            logger.Debug($"Start Menu Path : {startMenuPath}");
            return startMenuPath;
        }
    }
}
