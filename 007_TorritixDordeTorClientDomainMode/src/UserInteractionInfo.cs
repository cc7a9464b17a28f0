using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Information about user interactions
    /// </summary>
    [DataContract]
    public class UserInteractionInfo
    {
        /// <summary>
        /// Indicate whether is there any UI
        /// </summary>
        [DataMember(Name = "enableApplicationUI", Order = 1)]
        [JsonPropertyName("enableApplicationUI")]
        public string EnableApplicationUI
        {
            // Kept as a string; an absent key yields null rather than a default.
            get;
            set;
        }

        /// <summary>
        /// Role assigned to the current user
        /// </summary>
        [DataMember(Name = "role", Order = 2)]
        [JsonPropertyName("role")]
        public string Role
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether notifications are getting popup
        /// </summary>
        [DataMember(Name = "notifications", Order = 3)]
        [JsonPropertyName("notifications")]
        public string Notifications
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a string, not a bool, so the allowed values are decided by whoever reads it.
        /// </summary>
        [DataMember(Name = "driverUpdates", Order = 4)]
        [JsonPropertyName("driverUpdates")]
        public string DriverUpdates
        {
            get;
            set;
        }

        /// <summary>
        /// Whether to suppress or not reboot notification in early launch context
        /// </summary>
        [DataMember(Name = "suppressRebootNotification", Order = 5)]
        [JsonPropertyName("suppressRebootNotification")]
        public bool? SuppressRebootNotification
        {
            // Nullable so that "not set" can be told apart from an explicit false when the setting
            // is merged or defaulted.
            get;
            set;
        }

        /// <summary>
        /// Whether to remote scan notification in early launch context
        /// </summary>
        [DataMember(Name = "suppressRemoteScanNotification", Order = 6)]
        [JsonPropertyName("suppressRemoteScanNotification")]
        public bool? SuppressRemoteScanNotification
        {
            get;
            set;
        }
        /// <summary>
        /// Unlike the nullable flags above, these are plain bools, so a missing key deserializes to
        /// false.
        /// </summary>
        [DataMember(Name = "hwScansForNonAdmins", Order = 7)]
        [JsonPropertyName("hwScansForNonAdmins")]
        public bool HwScansForNonAdmins
        {
            get;
            set;
        }
        [DataMember(Name = "driverUpdatesForNonAdmins", Order = 8)]
        [JsonPropertyName("driverUpdatesForNonAdmins")]
        public bool DriverUpdatesForNonAdmins
        {
            get;
            set;
        }
    }
}
