using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel.DataMigration
{
    /// <summary>
    /// Compatibility step result for one side of a migration job; NewPC tells which machine sent
    /// it.
    /// </summary>
    public class CompatibilityMigrationResponseCdm
    {
        public bool NewPC { get; set; }

        /// <summary>
        /// JobID
        /// </summary>
        public string JobID { get; set; }

        /// <summary>
        /// CompatibilityStatus
        /// </summary>
        public bool CompatibilityStatus { get; set; }

        /// <summary>
        /// Component Name
        /// </summary>
        public string Component { get; set; }

        /// <summary>
        /// ProfileCompatibility
        /// </summary>
        public ProfileCompatibility ProfileCompatibility { get; set; }

        /// <summary>
        /// LocaleCompatibility
        /// </summary>
        public LocaleCompatibility LocaleCompatibility { get; set; }
    }

    /// <summary>
    /// Compares user accounts on both PCs; either list may be null when not supplied.
    /// </summary>
    public class ProfileCompatibility : BaseCompatibility
    {
        /// <summary>
        /// ProfileCompatibility Status
        /// </summary>
        public bool ProfileCompatibilityStatus { get; set; }

        /// <summary>
        /// OldPCUserAccounts
        /// </summary>
        public List<UserAccounts> OldPCUserAccounts { get; set; }

        /// <summary>
        /// NewPCUserAccounts
        /// </summary>
        public List<UserAccounts> NewPCUserAccounts { get; set; }
    }

    /// <summary>
    /// Compares the locale strings of the old and new PC.
    /// </summary>
    public class LocaleCompatibility : BaseCompatibility
    {
        /// <summary>
        /// LocaleCompatibilityStatus
        /// </summary>
        public bool LocaleCompatibilityStatus { get; set; }

        /// <summary>
        /// OldPCLocale
        /// </summary>
        public string OldPCLocale { get; set; }

        /// <summary>
        /// NewPCLocale
        /// </summary>
        public string NewPCLocale { get; set; }
    }

    /// <summary>
    /// Shared failure fields; FailureCode is a string here, unlike the int codes used by
    /// pre-checks.
    /// </summary>
    public class BaseCompatibility
    {
        /// <summary>
        /// Details
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// FailureCode
        /// </summary>
        public string FailureCode { get; set; }
    }

    /// <summary>
    /// Raw compatibility response where both profiles are carried as JSON text, not parsed objects.
    /// </summary>
    public class CompatibilityMigrationResponseData : IResponseData
    {
        /// <summary>
        /// Error type
        /// </summary>
        public string ErrorType { get; set; }

        /// <summary>
        /// Gets or sets the error category.
        /// </summary>
        public string ErrorCategory { get; set; }

        /// <summary>
        /// Gets or sets the display error code.
        /// </summary>
        public string DisplayErrorCode { get; set; }

        /// <summary>
        /// Old PC profile JSON
        /// </summary>
        public string OldPCProfile { get; set; }

        /// <summary>
        /// Current profile JSON
        /// </summary>
        public string NewPCProfile { get; set; }
    }
}
