/*
 * Records a title, a status string and an update time for one history entry.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel.Notification
{
    public class HistoryInfo
    {
        public string Title { get; set; }

        public string Status { get; set; }

        public DateTime UpdateDate { get; set; }
    }
}
