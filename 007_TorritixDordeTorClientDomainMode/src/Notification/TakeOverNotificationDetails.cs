/*
 * Carries one notification with its category, contents, priority, action type, action taken, queue
 * id and timestamps, and adds these settable fields to ActionResult. Parameters holds object
 * values, while AdditionalData holds only strings.
 */
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel.Notification
{
    public class TakeOverNotificationDetails : ActionResult
    {
            public ETakeOverNotification Category { get; set; }

            public string FileContents { get; set; }

            public ExecuteActionType ActionType { get; set; }

            public int Priority { get; set; }

            public bool IsTakeOver { get; set; }

            public long LastModifiedTime { get; set; }

            public string NotificationId { get; set; }

            public EActionTaken ActionTaken { get; set; }

            public Dictionary<string, object> Parameters { get; set; }

            public long QueueId { get; set; }

            public Dictionary<string, string> AdditionalData { get; set; }

            public NotificationType NotificationType { get; set; }
    }
}
