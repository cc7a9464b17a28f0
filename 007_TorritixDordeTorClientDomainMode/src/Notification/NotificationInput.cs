/*
 * Extends ActionResult with success and failure caps, an expiry date, an execute-on-success flag
 * and a campaign type for a notification.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel.Notification
{
    /// <summary>
    /// Notification input parameter
    /// </summary>
    public class NotificationInput : ActionResult
    {
        public int MaxNumberOfSuccess { get; set; }
        
        public int MaxNumberOfFailure { get; set; }
        
        public DateTime ExpiryDate { get; set; }
        
        public bool ExecuteOnSuccess { get; set; }

        public CampaignType CampaignType { get; set; }
    }
}
