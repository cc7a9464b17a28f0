namespace Torritix.DordeTor.Client.DomainModel
{
    using System;
    using System.Collections.Generic;
    using System.Text.Json.Serialization;
    using Torritix.DordeTor.Client.DomainModel.Notification;

    /// <summary>
    /// Value-type members such as ID, Priority and Action are never null. They are marked Never,
    /// so they are always written.
    /// </summary>
    [Serializable]
    public class CardDetails : ActionResult
    {
        /// <summary>
        /// Gets or sets id
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public long ID { get; set; }

        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public long QueueId { get; set; }

        /// <summary>
        /// This attribute applies to NotificationTypeId despite the blank line between them.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]

        public string NotificationTypeId { get; set; }

        /// <summary>
        /// Gets or sets type
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string Name { get; set; }

        /// <summary>
        /// This dictionary is omitted from the JSON when null. Otherwise it is written as an object
        /// of string pairs.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public Dictionary<string, string> AdditionalData { get; set; }

        /// <summary>
        /// Gets or sets priority
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public int Priority { get; set; }

        /// <summary>
        /// Gets or sets action
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public EActionTaken Action { get; set; }

        /// <summary>
        /// Gets or sets last modified time
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public long LastModifiedTime { get; set; }

        /// <summary>
        /// Gets or sets notification type
        /// </summary>
        public NotificationType NotificationType { get; set; }
    }
}
