using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities.Contracts;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Starts helper programs only after their file certificate has been checked. The service
    /// launcher runs the process; this class never starts it directly.
    /// </summary>
    public class ApplicationUtility : IApplicationUtility
    {
        #region Private Members

        private const string UIShowHelperExeName = "Torritix.DordeTor.Client.ShowUIHelper.exe";
        private const string UIHelperExeName = "Torritix.DordeTor.Client.UIHelper.exe";
        private const string DDVSummaryGenAppName = "ddvSummaryGen.exe";
        /// <summary>
        /// The leading space is part of the value and is passed as the whole argument string.
        /// </summary>
        private const string DDVSummaryGenCommandLineParameters = " -now";
        /// <summary>
        /// Starts and ends with a backslash so that it can be joined to the Program Files path by
        /// plain concatenation.
        /// </summary>
        private const string TorritixDataVaultInstallDirectory = "\\Torritix\\TorritixDataVault\\";

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        // Display logs from this class.
        private readonly ILogger _logger = LogManager.GetLogger(typeof(ApplicationUtility));

        // SSAscontracts proxy object.
        private readonly IServiceWindowLauncher _serviceWindowLauncher = null;

        // Certificate utility object.
        private readonly ICertificateUtility _certificateUtility;

        // Registry utility object.
        private readonly IRegistryUtility _registryUtility;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of ApplicationUtility. The utility has methods which launch the SA applications
        /// </summary>
        /// <param name="serviceWindowLauncher">Object of IServiceWindowLauncher</param>
        /// <param name="certificateUtility">Object of ICertificateUtility</param>
        /// <param name="registryUtility">Object of IRegistryUtility</param>
        public ApplicationUtility(IServiceWindowLauncher serviceWindowLauncher, ICertificateUtility certificateUtility, IRegistryUtility registryUtility)
        {
            _serviceWindowLauncher = serviceWindowLauncher;
            _certificateUtility = certificateUtility;
            _registryUtility = registryUtility;
        }
        #endregion

        #region Public Members      

        /// <summary>
        /// Launches show UI helper
        /// </summary>
        /// <param name="path">Path of the app</param>
        /// <param name="arguments">Arguments passed to the app</param>
        /// <param name="waitForExit">Indicates whether to wait for the application to exit</param>        
        public Tuple<string, bool> LaunchShowUIHelper(string path, string arguments, bool waitForExit = true)
        {
            return LaunchInternal(UIShowHelperExeName, path, arguments, waitForExit);
        }

        /// <summary>
        /// Launches UI helper
        /// </summary>
        /// <param name="path">Path of the app</param>
        /// <param name="arguments">Arguments passed to the app</param>
        /// <param name="waitForExit">Indicates whether to wait for the application to exit</param>        
        public Tuple<string, bool> LaunchUIHelper(string path, string arguments, bool waitForExit = true)
        {
            return LaunchInternal(UIHelperExeName, path, arguments, waitForExit);
        }

        #endregion


        #region Private Members

        /// <summary>
        /// Launches application through service
        /// </summary>
        /// <param name="exeName">Executable name</param>
        /// <param name="path">Path of the app</param>
        /// <param name="arguments">Arguments passed to the app</param>
        /// <param name="waitForExit">Indicates whether to wait for the application to exit</param>
        private Tuple<string, bool> LaunchInternal(string exeName, string path, string arguments, bool waitForExit)
        {
            try
            {
                _logger.Info("Launching " + exeName + " for " + arguments);

                var launchArguments = new LaunchProcessArguments()
                {
                    ExePath = Path.Combine(path, exeName),
                    NoWindow = true,
                    WaitForExit = waitForExit,
                    Arguments = arguments
                };

                // The certificate is checked on the combined path before anything is launched. A
                // file that fails the check is never handed to the service.
                if (_certificateUtility.ValidateFileCertificate(launchArguments.ExePath))
                {
                    bool isLaunchSuccesfull = false;
                    // With no launcher injected, nothing is started. Output is still returned,
                    // paired with false.
                    if (_serviceWindowLauncher != null)
                    {
                        //Launch the application with the appropriate arguments
                        isLaunchSuccesfull = _serviceWindowLauncher.LaunchProcessAndReadStdOutput(launchArguments);
                    }
                    _logger.Info($"Launched {exeName} and status is  - [{isLaunchSuccesfull}]");
                    // Output is whatever the launcher left in the arguments object, so it may be
                    // null even when the status is true.
                    return Tuple.Create(launchArguments.Output, isLaunchSuccesfull);
                }
                else
                {
                    _logger.Error("The " + exeName + " app certificate is not valid");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error occured while launching " + exeName + @": " + ex.Message);
                _logger.Debug($"Error occured while launching {exeName}: {Environment.NewLine}{ex.StackTrace}");
            }
            // Reached both on a failed certificate check and on any exception. Callers cannot tell
            // these apart; they only see "Error" and false.
            return Tuple.Create("Error", false);
        }
        #endregion

        /// <summary>
        /// GenerateDDVSummaryFileimmediately
        /// </summary>
        public void GenerateDDVSummaryFileimmediately()
        {
            try
            {
                string ddvSummaryGenPath = Path.Combine(GetDDVInstallDirectory(), DDVSummaryGenAppName);
                // This uses a new CertificateUtility rather than the injected one, so the injected
                // validator has no effect on this path.
                var certificateUtility = new CertificateUtility();
                if (certificateUtility.ValidateFileCertificate(ddvSummaryGenPath))
                {
                    // A null launcher throws here. The catch below turns that into a log entry,
                    // and the summary is not generated.
                    _serviceWindowLauncher.StartProcess(ddvSummaryGenPath, DDVSummaryGenCommandLineParameters, false);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged. The caller is never told whether the summary generator
                // ran.
                _logger.Error("Cannot generate DDV Summary File : " + ex.Message);
            }
        }

        /// <summary>
        /// Get DDV install directory from registry, if failed, assume default path.
        /// </summary>
        private string GetDDVInstallDirectory()
        {
            // The value is read from the 64-bit registry view. A missing or empty value falls
            // through to the default below.
            string path = _registryUtility.GetPropertyValue(ERegistryKey.LocalMachine64.ToString(), "SOFTWARE\\Torritix Inc.\\TorritixDataVault");
            _logger.Debug("Install Path got from DDV registry is " + path);
            if (string.IsNullOrEmpty(path))
            {
                // For example, "C:\Program Files" + "\Torritix\TorritixDataVault\" gives
                // "C:\Program Files\Torritix\TorritixDataVault\". If the variable is undefined,
                // the "%ProgramW6432%" text is left unexpanded in the path.
                path = Environment.ExpandEnvironmentVariables("%ProgramW6432%") + TorritixDataVaultInstallDirectory;
            }
            return path;

        }

    }
}
