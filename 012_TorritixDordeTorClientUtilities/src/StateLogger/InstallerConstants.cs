/*
 * Maps installer exit and status codes to readable messages. A fixed private list pairs Windows
 * Installer result codes and a few small numeric codes with their text, and GetInstallerStatus
 * searches that list by exact string match. When no entry matches, it falls back to a status that
 * carries only the code. Separately, public static properties expose a 9000-series set of
 * installer step statuses for callers to use directly. None of these codes is in the list, so the
 * lookup never returns them. All values are built by static initializers before any member of the
 * class is first used.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.Utilities.StateLogger
{
    /// <summary>
    /// Every property has a public setter, so assigning one replaces that status for every reader
    /// in the process. The list cannot be reached from outside the class.
    /// </summary>
    public static class InstallerConstants
    {
        /// <summary>
        /// Returns the list entry whose StatusCode equals the argument, or a new status for an
        /// unknown code. Matching is ordinal and case-sensitive on the whole string, so leading
        /// zeros count: "0013" finds the invalid-data entry, while "13" does not and gets a fresh
        /// status with that code. A null argument does not throw, because string equality accepts
        /// null. No entry has a null code, so a new status with a null code comes back.
        /// </summary>
        public static InstallerStatus GetInstallerStatus(string statusCode)
        {
            // Find scans the list in order and stops at the first match. The codes in the list are
            // distinct, so order does not change the result. A found entry is the shared list
            // instance, not a copy, so changing its properties changes what later lookups return.
            InstallerStatus installerStatus = InstallerStatusList.Find(x => x.StatusCode == statusCode);
              
            // An unknown code yields a new object on each call. Its StatusMessage is not set here
            // and keeps whatever default InstallerStatus gives it, for example for "9000" or "42".
            if (installerStatus is not null)
                return installerStatus;
            else
                return new InstallerStatus { StatusCode = statusCode };
        }


        /// <summary>
        /// Code 9000 is not in the lookup list, so GetInstallerStatus("9000") does not return this
        /// message. Use the property itself to keep the text.
        /// </summary>
        public static InstallerStatus MstDataDecryptionFailed { get; set; } = new InstallerStatus
        {
            StatusCode = "9000",
            StatusMessage = "MST data decryption failed."
        };

        /// <summary>
        /// Like every property here, this is one shared instance created once, so a caller that
        /// changes its StatusMessage changes it for every later use.
        /// </summary>
        public static InstallerStatus MstRedeploySuccessfully { get; set; } = new InstallerStatus
        {
            StatusCode = "9001",
            StatusMessage = "Mst redeploy has been updated successfully."
        };

        /// <summary>
        /// 9002 and 9003 cover proxy problems: a rejected user name and proxy details that could
        /// not be read.
        /// </summary>
        public static InstallerStatus InvalidProxyUserName { get; set; } = new InstallerStatus
        {
            StatusCode = "9002",
            StatusMessage = "Invalid proxy user name."
        };

        public static InstallerStatus UnabletoGetProxyInfo { get; set; } = new InstallerStatus
        {
            StatusCode = "9003",
            StatusMessage = "Unable to get proxy information."
        };

        /// <summary>
        /// 9004 and 9005 are the two outcomes of reading CRM information from MST settings: absent,
        /// or saved.
        /// </summary>
        public static InstallerStatus CrmInfoNotAvailableInMst { get; set; } = new InstallerStatus
        {
            StatusCode = "9004",
            StatusMessage = "CRM information is not available in mst settings."
        };

        public static InstallerStatus CrmInfoSavedFromMst { get; set; } = new InstallerStatus
        {
            StatusCode = "9005",
            StatusMessage = "CRM information has been saved successfully from mst settings."
        };

        /// <summary>
        /// 9006 and 9007 likewise pair failure and success for the SymmetricKey read from MST.
        /// </summary>
        public static InstallerStatus UnableToReadSymmetrickKeyFromMst { get; set; } = new InstallerStatus
        {
            StatusCode = "9006",
            StatusMessage = "Unable to read SymmetricKey from MST."
        };

        public static InstallerStatus SymmetrickKeySavedSucessfully { get; set; } = new InstallerStatus
        {
            StatusCode = "9007",
            StatusMessage = "SymmetricKey has been saved successfully."
        };



        /// <summary>
        /// Codes 9009 to 9013 cover the deployment settings save and the registration step. 9012
        /// and 9013 report whether a registration call is made after that save.
        /// </summary>
        public static InstallerStatus DeploymentSettingSavedSuccessfully { get; set; } = new InstallerStatus
        {
            StatusCode = "9009",
            StatusMessage = "Deployment settings saved sucessfully."
        };

        public static InstallerStatus DeviceGroupNameSavedSuccessfully { get; set; } = new InstallerStatus
        {
            StatusCode = "9010",
            StatusMessage = "Device Group Name has been saved successfully."
        };

        public static InstallerStatus DeviceGroupNameRemovedFromDeploymentSettings { get; set; } = new InstallerStatus
        {
            StatusCode = "9011",
            StatusMessage = "Device group name removed from Deployment Settings"
        };

        public static InstallerStatus RegistrationDidNotAttemptedDuetoInternalError { get; set; } = new InstallerStatus
        {
            StatusCode = "9012",
            StatusMessage = "Registration did not attempted due to internal error"
        };

        public static InstallerStatus RegistrationAttemptedAfterSuccessfulDeploymentSettingSave { get; set; } = new InstallerStatus
        {
            StatusCode = "9013",
            StatusMessage = "Attempting registration call after deployment setting saving."
        };

        /// <summary>
        /// 9019 to 9022 cover removing an older installed version. 9020 and 9021 split its failure
        /// into an uninstaller signature problem and an exception.
        /// </summary>
        public static InstallerStatus UninstallingOlderVersionOfDordeTor { get; set; } = new InstallerStatus
        {
            StatusCode = "9019",
            StatusMessage = "Uninstalling DordeTor older version."
        };

        public static InstallerStatus FailToUnInstallOlderSaDueToInvalidSignature { get; set; } = new InstallerStatus
        {
            StatusCode = "9020",
            StatusMessage = "Fail to uninstall older DordeTor, due to invalid UnInstaller signature."
        };

        public static InstallerStatus FailToUnInstallOlderSaDueToUnknownError { get; set; } = new InstallerStatus
        {
            StatusCode = "9021",
            StatusMessage = "Fail to uninstall older DordeTor, due to exception."
        };

        public static InstallerStatus UnInstallingAppxPackage { get; set; } = new InstallerStatus
        {
            StatusCode = "9022",
            StatusMessage = "Un-Installing DordeTor Appx."
        };

        /// <summary>
        /// The list also holds code "4" with a similar message. The lookup returns that entry for
        /// "4" and never this one for "9023".
        /// </summary>
        public static InstallerStatus HigherVersionIsInstalled { get; set; } = new InstallerStatus
        {
            StatusCode = "9023",
            StatusMessage = "Higher version is already installed in the system."
        };

        /// <summary>
        /// 9026 is the general install or upgrade failure. Code "7" in the list carries a similar
        /// message for lookups.
        /// </summary>
        public static InstallerStatus DordeTorInstallationFailed { get; set; } = new InstallerStatus
        {
            StatusCode = "9026",
            StatusMessage = "DordeTor Commercial Install/Upgrade failed."
        };

        /// <summary>
        /// Code "5" in the list has the same meaning under a different code. RegistrationConstants
        /// has a property of the same name, typed RegistrationStatus with code RG001, and the two
        /// are not linked.
        /// </summary>
        public static InstallerStatus InvalidDeploymentKey { get; set; } = new InstallerStatus
        {
            StatusCode = "9027",
            StatusMessage = "Invalid Deployment Key."
        };


        /// <summary>
        /// Code "2" in the list carries a similar file-not-found message, which is what
        /// GetInstallerStatus returns for "2".
        /// </summary>
        public static InstallerStatus InstallerFileNotFound { get; set; } = new InstallerStatus
        {
            StatusCode = "9028",
            StatusMessage = "Installer file not found."
        };

        /// <summary>
        /// The properties use codes between 9000 and 9029, and none of them overlaps a code in the
        /// list below.
        /// </summary>
        public static InstallerStatus FipsEnabled { get; set; } = new InstallerStatus
        {
            StatusCode = "9029",
            StatusMessage = "Fips Enabled."
        };

        /// <summary>
        /// Holds Windows Installer result codes, codes "1" to "8", and two codes in the 60000
        /// range, each listed once. Entries "0", "3010" and "1641" have messages describing
        /// success, so a non-zero code is not by itself a failure. The 3010 message contains
        /// non-breaking spaces around ForceReboot, so plain-space text searches for that phrase
        /// will not match it. Within this class only GetInstallerStatus reads the list.
        /// </summary>
        private static List<InstallerStatus> InstallerStatusList = new List<InstallerStatus>
        {
            new InstallerStatus { StatusCode = "0", StatusMessage = "The action completed successfully." },
            new InstallerStatus { StatusCode = "3010", StatusMessage = "A restart is required to complete the install. This message indicates success. This does not include installs where the\u00A0ForceReboot\u00A0action is run." },
            new InstallerStatus { StatusCode = "1641", StatusMessage = "The installer has initiated a restart. This message indicates success."},
            new InstallerStatus { StatusCode = "0013", StatusMessage = "The data is invalid." },
            new InstallerStatus { StatusCode = "0087", StatusMessage = "One of the parameters was invalid." },
            new InstallerStatus { StatusCode = "0120", StatusMessage = "This value is returned when a custom action attempts to call a function that can't be called from custom actions. The function returns the value ERROR_CALL_NOT_IMPLEMENTED." },
            new InstallerStatus { StatusCode = "1259", StatusMessage = "If Windows Installer determines a product might be incompatible with the current operating system, it displays a dialog box informing the user and asking whether to try to install anyway. This error code is returned if the user chooses not to try the installation." },
            new InstallerStatus { StatusCode = "1601", StatusMessage = "The Windows Installer service couldn't be accessed. Contact your support personnel to verify that the Windows Installer service is properly registered."},
            new InstallerStatus { StatusCode = "1602", StatusMessage = "The user canceled installation."},
            new InstallerStatus { StatusCode = "1603", StatusMessage = "A fatal error occurred during installation."},
            new InstallerStatus { StatusCode = "1604", StatusMessage = "Installation suspended, incomplete."},
            new InstallerStatus { StatusCode = "1605", StatusMessage = "This action is only valid for products that are currently installed."},
            new InstallerStatus { StatusCode = "1606", StatusMessage = "The feature identifier isn't registered."},
            new InstallerStatus { StatusCode = "1607", StatusMessage = "The component identifier isn't registered."},
            new InstallerStatus { StatusCode = "1608", StatusMessage = "This is an unknown property."},
            new InstallerStatus { StatusCode = "1609", StatusMessage = "The handle is in an invalid state."},
            new InstallerStatus { StatusCode = "1610", StatusMessage = "The configuration data for this product is corrupt. Contact your support personnel."},
            new InstallerStatus { StatusCode = "1611", StatusMessage = "The component qualifier not present."},
            new InstallerStatus { StatusCode = "1612", StatusMessage = "The installation source for this product isn't available. Verify that the source exists and that you can access it." },
            new InstallerStatus { StatusCode = "1613", StatusMessage = "This installation package can't be installed by the Windows Installer service. You must install a Windows service pack that contains a newer version of the Windows Installer service." },
            new InstallerStatus { StatusCode = "1614", StatusMessage = "The product is uninstalled." },
            new InstallerStatus { StatusCode = "1615", StatusMessage = "The SQL query syntax is invalid or unsupported." },
            new InstallerStatus { StatusCode = "1616", StatusMessage = "The record field does not exist." },
            new InstallerStatus { StatusCode = "1618", StatusMessage = "Another installation is already in progress. Complete that installation before proceeding with this install. For information about the mutex, see _MSIExecute Mutex." },
            new InstallerStatus { StatusCode = "1619", StatusMessage = "This installation package couldn't be opened. Verify that the package exists and is accessible, or contact the application vendor to verify that this is a valid Windows Installer package." },
            new InstallerStatus { StatusCode = "1620", StatusMessage = "This installation package couldn't be opened. Contact the application vendor to verify that this is a valid Windows Installer package." },
            new InstallerStatus { StatusCode = "1621", StatusMessage = "There was an error starting the Windows Installer service user interface. Contact your support personnel." },
            new InstallerStatus { StatusCode = "1622", StatusMessage = "There was an error opening installation log file. Verify that the specified log file location exists and is writable." },
            new InstallerStatus { StatusCode = "1623", StatusMessage = "This language of this installation package isn't supported by your system." },
            new InstallerStatus { StatusCode = "1624", StatusMessage = "There was an error applying transforms. Verify that the specified transform paths are valid." },
            new InstallerStatus { StatusCode = "1625", StatusMessage = "This installation is forbidden by system policy. Contact your system administrator." },
            new InstallerStatus { StatusCode = "1626", StatusMessage = "The function couldn't be executed." },
            new InstallerStatus { StatusCode = "1627", StatusMessage = "The function failed during execution." },
            new InstallerStatus { StatusCode = "1628", StatusMessage = "An invalid or unknown table was specified." },
            new InstallerStatus { StatusCode = "1629", StatusMessage = "The data supplied is the wrong type." },
            new InstallerStatus { StatusCode = "1630", StatusMessage = "Data of this type isn't supported." },
            new InstallerStatus { StatusCode = "1631", StatusMessage = "The Windows Installer service failed to start. Contact your support personnel." },
            new InstallerStatus { StatusCode = "1632", StatusMessage = "The Temp folder is either full or inaccessible. Verify that the Temp folder exists and that you can write to it." },
            new InstallerStatus { StatusCode = "1633", StatusMessage = "This installation package isn't supported on this platform. Contact your application vendor." },
            new InstallerStatus { StatusCode = "1634", StatusMessage = "Component isn't used on this machine." },
            new InstallerStatus { StatusCode = "1635", StatusMessage = "This patch package couldn't be opened. Verify that the patch package exists and is accessible, or contact the application vendor to verify that this is a valid Windows Installer patch package." },
            new InstallerStatus { StatusCode = "1636", StatusMessage = "This patch package couldn't be opened. Contact the application vendor to verify that this is a valid Windows Installer patch package." },
            new InstallerStatus { StatusCode = "1637", StatusMessage = "This patch package can't be processed by the Windows Installer service. You must install a Windows service pack that contains a newer version of the Windows Installer service." },
            new InstallerStatus { StatusCode = "1638", StatusMessage = "Another version of this product is already installed. Installation of this version can't continue. To configure or remove the existing version of this product, use Add/Remove Programs in Control Panel." },
            new InstallerStatus { StatusCode = "1639", StatusMessage = "Invalid command line argument. Consult the Windows Installer SDK for detailed command-line help." },
            new InstallerStatus { StatusCode = "1640", StatusMessage = "The current user isn't permitted to perform installations from a client session of a server running the Terminal Server role service." },
            new InstallerStatus { StatusCode = "1642", StatusMessage = "The installer can't install the upgrade patch because the program being upgraded may be missing or the upgrade patch updates a different version of the program. Verify that the program to be upgraded exists on your computer and that you have the correct upgrade patch." },
            new InstallerStatus { StatusCode = "1643", StatusMessage = "The patch package isn't permitted by system policy." },
            new InstallerStatus { StatusCode = "1644", StatusMessage = "One or more customizations aren't permitted by system policy." },
            new InstallerStatus { StatusCode = "1645", StatusMessage = "Windows Installer doesn't permit installation from a Remote Desktop Connection." },
            new InstallerStatus { StatusCode = "1646", StatusMessage = "The patch package isn't a removable patch package." },
            new InstallerStatus { StatusCode = "1647", StatusMessage = "The patch isn't applied to this product." },
            new InstallerStatus { StatusCode = "1648", StatusMessage = "No valid sequence could be found for the set of patches." },
            new InstallerStatus { StatusCode = "1649", StatusMessage = "Patch removal was disallowed by policy." },
            new InstallerStatus { StatusCode = "1650", StatusMessage = "The XML patch data is invalid." },
            new InstallerStatus { StatusCode = "1651", StatusMessage = "Administrative user failed to apply patch for a per-user managed or a per-machine application that'is in advertised state." },
            new InstallerStatus { StatusCode = "1652", StatusMessage = "Windows Installer isn't accessible when the computer is in Safe Mode. Exit Safe Mode and try again or try using system restore to return your computer to a previous state. Available beginning with Windows Installer version 4.0." },
            new InstallerStatus { StatusCode = "1653", StatusMessage = "Couldn't perform a multiple-package transaction because rollback has been disabled. Multiple-package installations can't run if rollback is disabled. Available beginning with Windows Installer version 4.5." },
            new InstallerStatus { StatusCode = "1654", StatusMessage = "The app that you're trying to run isn't supported on this version of Windows. A Windows Installer package, patch, or transform that has not been signed by Microsoft can't be installed on an ARM computer." },
            new InstallerStatus { StatusCode = "1", StatusMessage = "ErrorInvalidFunction error from DDVDriverRemoval.EXE." },
            new InstallerStatus { StatusCode = "2", StatusMessage = "File Not found" },
             new InstallerStatus { StatusCode = "3", StatusMessage = "Deployment key is not present." },
            new InstallerStatus { StatusCode = "4", StatusMessage = "Higher version installed." },
            new InstallerStatus { StatusCode = "5", StatusMessage = "Invalid deployment key." },
            new InstallerStatus { StatusCode = "6", StatusMessage = ".Net installation error occured." },
            new InstallerStatus { StatusCode = "7", StatusMessage = "DordeTor installation error happend." },
            new InstallerStatus { StatusCode = "8", StatusMessage = "Unknown error occured." },
            new InstallerStatus { StatusCode = "60001", StatusMessage = "ErrorDdvDevicesNotRemoved   error from DDVDriverRemoval.EXE."},
            new InstallerStatus { StatusCode = "60002", StatusMessage = "AllDdvDevicesRemoved, but System Reboot is pending from DDVDriverRemoval.EXE."},            
    
        };


    }
}
