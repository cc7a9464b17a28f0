using System;

namespace Torritix.DordeTor.Client.DomainModel.Notification
{
    /// <summary>
    /// List of notifications class object.
    /// </summary>
    public class NotificationBehavior : ActionResult
    {
        /// <summary>
        /// Notification AddOn Type guid /!info
        /// </summary>
        public string NotificationTypeId { get; set; }

        /// <summary>
        /// Notification Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Notification Title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Notification Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Priorities of the notifications.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Notification persistent mode duration in hours.
        /// </summary>
        public double PersistentDuration { get; set; }

        /// <summary>
        /// Notification remind me later time in mins.
        /// </summary>
        public int SnoozingDuration { get; set; }

        /// <summary>
        /// Indicates whether the notification is a takeover.
        /// </summary>
        public bool IsTakeOver { get; set; }

        /// <summary>
        /// New UI card enabled
        /// </summary>
        public bool IsCard { get; set; }

        /// <summary>
        /// Notification in Toast Duration.
        /// </summary>
        public string ToastDuration { get; set; }

        /// <summary>
        /// Notification Reminder button id, in case of integrated reminder.
        /// </summary>
        public string ReminderButtonId { get; set; }

        /// <summary>
        /// Notification Description image name, in case of new UI.
        /// </summary>
        public string HeroicImageFileName { get; set; }

        /// <summary>
        /// Notification Appuri button id
        /// </summary>
        public string ButtonId { get; set; }

        /// <summary>
        /// Notification Description subtext id
        /// </summary>
        public string SubTextId { get; set; }

        /// <summary>
        /// Notification XML details 
        /// </summary>
        public NotificationType NotificationType { get; set; }

        /// <summary>
        /// Unique notification queued id
        /// </summary>
        public long QueueId { get; set; }

        /// <summary>
        /// Retrieves the message category id. Ids are fetched from remediation pack list
        /// </summary>
        public ETakeOverNotification Category { get; set; }

        /// <summary>
        /// True when notification is shown to user
        /// </summary>
        public bool IsShownToUser { get; set; }

        /// <summary>
        /// Indicates whether this addon can be by passed
        /// </summary>
        public bool ByPassDisable { get; set; }

        /// <summary>
        /// Sesssion ID value to be updated back to backend
        /// </summary>
        public string SessionId
        {
            get; set;
        }

        /// <summary>
        /// Gets the message modified date
        /// </summary>
        public DateTime ModifiedDate
        {
            get; set;
        }

        /// <summary>
        /// Gets the media ID only in case of media based addon
        /// </summary>
        public string AdditionalId
        {
            get; set;
        }

        /// <summary>
        /// Indicates the Notification state
        /// </summary>
        public int NotificationState
        {
            get; set;
        }

        /// <summary>
        /// Summary of Good details embeded in toast
        /// </summary>
        public SoGDetails SummaryOfGood
        {
            get; set;
        }

        /// <summary>
        /// Created time of the message
        /// </summary>
        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// Gets the card click status
        /// </summary>
        public ENotificationStatus Status { get; set; }

        /// <summary>
        /// Name of the group to which the notification belongs to.
        /// </summary>
        public NotificationGroup GroupName { get; set; }

        /// <summary>
        /// Gets or sets whether should allow to proceed if user idle info check fails during toast ui check.
        /// </summary>
        public bool CanSkipUserIdleAndStateCheck { get; set; }

        /// <summary>
        /// Gets or sets whether notification bypasses showUI check.
        /// </summary>
        public bool ShowUI { get; set; } = true;

        /// <summary>
        /// Specifies Whether wac attribute is set to true in the Notification xml.
        /// </summary>
        public bool IsWac { get; set; } = true;

        /// <summary>
        /// Specifies Whether the Remind me button action is required for the particular Addon.
        /// </summary>
        public bool IsRemBtnActionReqForAddon { get; set; }

        /// <summary>
        /// Specifies whether Push Notification is through WAC and whether takeover is required.
        /// </summary>
        public bool TakeoverRequiredOnWacClick { get; set; } = true;

        /// <summary>
        /// Specifies whether Defer logic is required for Addon.
        /// </summary>
        public bool IsDeferRetry { get; set; } = false;

        /// <summary>
        /// Return whether the push condition is matched.
        /// </summary>
        public bool WacPushConditionMatched { get; set; } = true;
    }
}
