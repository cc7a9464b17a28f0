using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Migration info response. LoggedInUserInfo is created up front so it is never null. The lists
    /// and DriveSpaceInfo are not, and stay null unless assigned.
    /// </summary>
    public class MigrationInfoDetailsData : IResponseData
    {
        /// <summary>
        /// Gets or sets LoggedInUserInfoData
        /// </summary>
        public LoggedInUserInfoData LoggedInUserInfo { get; set; } = new LoggedInUserInfoData();

        /// <summary>
        /// Gets or sets User Settings
        /// </summary>
        public List<MigrationReportSummary.UserSettingsForDetails> UserSettings { get; set; }

        /// <summary>
        /// Gets or sets User Accounts
        /// </summary>
        public List<MigrationReportSummary.UserAccounts> UserAccounts { get; set; }

        /// <summary>
        /// Gets or sets Drive Mappings
        /// </summary>
        public List<MigrationReportSummary.DriveMapping> DriveMappings { get; set; }

        /// <summary>
        /// Gets or sets DriveSpaceInfo
        /// </summary>
        public MigrationReportSummary.DriveSpaceInfo DriveSpaceInfo { get; set; }
    }

    /// <summary>
    /// Profile of the logged-in user on the source PC: the account picture and the profile name.
    /// </summary>
    public class LoggedInUserInfoData
    {
        /// <summary>
		/// Gets or sets PC Profile Account Picture
		/// </summary>
        public string AccountPicture { get; set; }

        /// <summary>
        /// Gets or sets ProfileName in SourcePC
        /// </summary>
        public string ProfileName { get; set; }
    }
}
