/*
 * Settable bag describing how a client process was launched: language and locale, version data,
 * session signature, port, paths and several state flags. No member is validated here.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class LaunchArgs
    {
        /// <summary>
        /// Gets or sets language
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Defaults to true, so a LaunchArgs built without setting it allows the user interface,
        /// while every other bool flag starts false.
        /// </summary>
        public bool CanShowUserInterface { get; set; } = true;

        public string Version { get; set; }

        public string SessionSignature { get; set; }

        public string Platform { get; set; }

        public string VersionMismatch { get; set; }

        public bool PrivacySetting { get; set; }

        public bool IsConsumer { get; set; }

        public string WSPort { get; set; }

        public bool IsUIRunning { get; set; }

        public string RequiredAppxVersion { get; set; }

        public string OSLocale { get; set; }

        public string CertificatePath { get; set; }

        public string CommonAppDataPath { get; set; }

        public string InstallDir { get; set; }

        public bool IsScanInProgress { get; set; }

        public EClientSource ClientSource { get; set; }

        public bool IsScheduleScanInProgress { get; set; }

        public bool IsRegistrationComplete { get; set; }

        public string ProjectType { get; set; }

    }
}
